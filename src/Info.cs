/*
 * Shows a small fixed-size info dialog whose labels are filled in when the form loads, using one
 * of three text sets chosen by the language index passed to the constructor. Any other index
 * leaves the placeholder texts set in InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorusFree {
  public class Info : Form {
    private int _language;
    private IContainer components;
    private Label labelSoftwareManufr;
    private Label label1;
    private Label labelInfo;

    /// <summary>
    /// Only stores the index; Info_Load first reads it when the form is shown, after the controls
    /// already exist.
    /// </summary>
    public Info(int language) { this.InitializeComponent(); this._language = language; }

    private void Info_Load(object sender, System.EventArgs e) {
      string m_Netway_Data_Software = "Sample_Vendor_Software";
      label1.Text = "Sample Vendor, Example Street 1, D-00000 Sampletown\nwww.vendor.example";
      // Indexes 0, 1 and 2 each pick a text set; any other value changes no label.
      if(_language == 0) {
        labelSoftwareManufr.Text = "Software manufacturer:";
        labelInfo.Text = "Last readout data files will be saved in folder\n [documents]/"
          + m_Netway_Data_Software;
      } else if(_language == 1) {
        labelSoftwareManufr.Text = "Hersteller der Software:";
        labelInfo.Text = "Ergebnisse der letzen Auslesung werden in dem Ordner\n [documents]/"
          + m_Netway_Data_Software + " gespeichert.";
      } else if(_language == 2) {
        labelSoftwareManufr.Text = "Producent oprogramowania:";
        labelInfo.Text = "Last readout data files will be saved in folder\n [documents]/"
          + m_Netway_Data_Software;
      }
    }

    protected override void Dispose(bool disposing) {
      if(disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.labelSoftwareManufr = new Label();
      this.label1 = new Label();
      this.labelInfo = new Label();
      this.SuspendLayout();
      // 
      // labelSoftwareManufr
      // 
      this.labelSoftwareManufr.AutoSize = true;
      this.labelSoftwareManufr.Location = new Point(16, 19);
      this.labelSoftwareManufr.Name = "labelSoftwareManufr";
      this.labelSoftwareManufr.Size = new Size(125, 13);
      this.labelSoftwareManufr.TabIndex = 0;
      this.labelSoftwareManufr.Text = "Hersteller von LorusFree:";
      // 
      // label1
      // 
      this.label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point,
          ((byte)(0)));
      this.label1.ForeColor = Color.DarkOliveGreen;
      this.label1.Location = new Point(8, 49);
      this.label1.Name = "label1";
      this.label1.Size = new Size(201, 41);
      this.label1.TabIndex = 1;
      this.label1.Text = "00000 Sampletown www.vendor.example";
      // 
      // labelInfo
      // 
      this.labelInfo.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
          | AnchorStyles.Right)));
      this.labelInfo.BackColor = Color.Wheat;
      this.labelInfo.Location = new Point(5, 100);
      this.labelInfo.Name = "labelInfo";
      this.labelInfo.Size = new Size(436, 158);
      this.labelInfo.TabIndex = 4;
      this.labelInfo.Text = "label3";
      // 
      // Info
      // 
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.White;
      this.ClientSize = new Size(453, 267);
      this.Controls.Add(this.labelInfo);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.labelSoftwareManufr);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Info";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Info";
      this.Load += new System.EventHandler(this.Info_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}

/*
 * Defines two Windows Forms dialogs whose visible text is chosen by a language number: 0 for
 * English, 1 for German, and otherwise Polish or the designer text. SpeichernInfos is a fixed tool
 * window that only sets its title on Load. Einstellungen fills four text boxes from
 * Properties.Settings.Default when it loads, and writes the trimmed text back into those settings
 * whenever it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace LorusFree
{
    /// <summary>
    /// The language is given to the constructor, but the title is set in the Load handler, after
    /// the constructor has stored it.
    /// </summary>
    public class SpeichernInfos : Form
    {
        //------ F E L D E R  -------------------------------------------------
        private int _language;   // 0 -- englsich, 1 -- deutsch, 2 -- polnisch
        private IContainer components;

        public SpeichernInfos(int lang)
        {
            InitializeComponent();
            _language = lang;
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //----------------------------------------------------------------------
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(474, 160);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "SpeichernInfos";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Speichern";
            TopMost = true;
            Load += SpeichernInfos_Load;
            ResumeLayout(false);
        }

        /// <summary>
        /// Language 0 gives "Save", 1 gives "Speichern", and any other value gives the Polish
        /// title.
        /// </summary>
        private void SpeichernInfos_Load(object sender, EventArgs e)
        {
            if (_language == 0)
            {
                this.Text = "Save";
            }
            else if (_language == 1)
            {
                this.Text = "Speichern";
            }
            else
            {
                this.Text = "Zapisz plik";
            }
        }

    }


    /// <summary>
    /// The settings round-trip is Load reading four settings into text boxes, then FormClosing
    /// writing them back.
    /// </summary>
    public class Einstellungen : Form
    {
        //------ F E L D E R  -------------------------------------------------
        public int _language;         // 0 -- englsich, 1 -- deutsch, 2 -- polnisch
        private IContainer components;
        //Designerfelder
        private Label labelFirma;
        private TextBox textBoxFirma;
        private TextBox textBoxStrasse;
        private Label labelStrasse;
        private TextBox textBoxStadt;
        private Label labelStadt;
        private TextBox textBoxBenutzer;
        private Label labelBenutzer;
        private TextBox textBoxCodePremiumVersion;
        private Label labelCodePremiumVersion;

        /// <summary>
        /// The constructor does not set _language, so unless the caller assigns the public field
        /// before the form loads, it stays 0 and the labels are English.
        /// </summary>
        public Einstellungen()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //----------------------------------------------------------------------
        private void InitializeComponent()
        {
            labelFirma = new Label();
            textBoxFirma = new TextBox();
            textBoxStrasse = new TextBox();
            labelStrasse = new Label();
            textBoxStadt = new TextBox();
            labelStadt = new Label();
            textBoxBenutzer = new TextBox();
            labelBenutzer = new Label();
            textBoxCodePremiumVersion = new TextBox();
            labelCodePremiumVersion = new Label();
            SuspendLayout();
            // 
            // labelFirma
            // 
            labelFirma.AutoSize = true;
            labelFirma.Location = new System.Drawing.Point(13, 13);
            labelFirma.Name = "labelFirma";
            labelFirma.Size = new System.Drawing.Size(32, 13);
            labelFirma.TabIndex = 0;
            labelFirma.Text = "Firma";
            // 
            // textBoxFirma
            // 
            textBoxFirma.Location = new System.Drawing.Point(16, 29);
            textBoxFirma.MaxLength = 64;
            textBoxFirma.Name = "textBoxFirma";
            textBoxFirma.Size = new System.Drawing.Size(376, 20);
            textBoxFirma.TabIndex = 1;
            // 
            // textBoxStrasse
            // 
            textBoxStrasse.Location = new System.Drawing.Point(16, 79);
            textBoxStrasse.MaxLength = 64;
            textBoxStrasse.Name = "textBoxStrasse";
            textBoxStrasse.Size = new System.Drawing.Size(376, 20);
            textBoxStrasse.TabIndex = 3;
            // 
            // labelStrasse
            // 
            labelStrasse.AutoSize = true;
            labelStrasse.Location = new System.Drawing.Point(13, 63);
            labelStrasse.Name = "labelStrasse";
            labelStrasse.Size = new System.Drawing.Size(128, 13);
            labelStrasse.TabIndex = 2;
            labelStrasse.Text = "Strasse und Hausnummer";
            // 
            // textBoxStadt
            // 
            textBoxStadt.Location = new System.Drawing.Point(16, 127);
            textBoxStadt.MaxLength = 64;
            textBoxStadt.Name = "textBoxStadt";
            textBoxStadt.Size = new System.Drawing.Size(376, 20);
            textBoxStadt.TabIndex = 5;
            // 
            // labelStadt
            // 
            labelStadt.AutoSize = true;
            labelStadt.Location = new System.Drawing.Point(13, 111);
            labelStadt.Name = "labelStadt";
            labelStadt.Size = new System.Drawing.Size(58, 13);
            labelStadt.TabIndex = 4;
            labelStadt.Text = "PLZ, Stadt";
            // 
            // textBoxBenutzer
            // 
            textBoxBenutzer.Location = new System.Drawing.Point(16, 177);
            textBoxBenutzer.MaxLength = 64;
            textBoxBenutzer.Name = "textBoxBenutzer";
            textBoxBenutzer.Size = new System.Drawing.Size(376, 20);
            textBoxBenutzer.TabIndex = 7;
            // 
            // labelBenutzer
            // 
            labelBenutzer.AutoSize = true;
            labelBenutzer.Location = new System.Drawing.Point(13, 161);
            labelBenutzer.Name = "labelBenutzer";
            labelBenutzer.Size = new System.Drawing.Size(49, 13);
            labelBenutzer.TabIndex = 6;
            labelBenutzer.Text = "Benutzer";
            // 
            // textBoxCodePremiumVersion
            // 
            textBoxCodePremiumVersion.Location = new System.Drawing.Point(16, 235);
            textBoxCodePremiumVersion.MaxLength = 64;
            textBoxCodePremiumVersion.Name = "textBoxCodePremiumVersion";
            textBoxCodePremiumVersion.Size = new System.Drawing.Size(376, 20);
            textBoxCodePremiumVersion.TabIndex = 9;
            // 
            // labelCodePremiumVersion
            // 
            labelCodePremiumVersion.AutoSize = true;
            labelCodePremiumVersion.Location = new System.Drawing.Point(13, 219);
            labelCodePremiumVersion.Name = "labelCodePremiumVersion";
            labelCodePremiumVersion.Size = new System.Drawing.Size(172, 13);
            labelCodePremiumVersion.TabIndex = 8;
            labelCodePremiumVersion.Text = "Freischaltcode für Premium-Version";
            // 
            // Einstellungen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(445, 414);
            Controls.Add(textBoxCodePremiumVersion);
            Controls.Add(labelCodePremiumVersion);
            Controls.Add(textBoxBenutzer);
            Controls.Add(labelBenutzer);
            Controls.Add(textBoxStadt);
            Controls.Add(labelStadt);
            Controls.Add(textBoxStrasse);
            Controls.Add(labelStrasse);
            Controls.Add(textBoxFirma);
            Controls.Add(labelFirma);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Einstellungen";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = " ";
            TopMost = true;
            FormClosing += Einstellungen_FormClosing;
            Load += Einstellungen_Load;
            ResumeLayout(false);
            PerformLayout();

        }

        /// <summary>
        /// A language outside 0 to 2 keeps the German designer labels.
        /// </summary>
        private void Einstellungen_Load(object sender, EventArgs e)
        {
            if (_language == 0)
            {
                this.labelBenutzer.Text = "User";
                this.labelStadt.Text = "City";
                this.labelStrasse.Text = "Street";
                this.labelFirma.Text = "Firm";
            }
            else if (_language == 1)
            {
                this.labelBenutzer.Text = "Benutzer";
                this.labelStadt.Text = "PLZ und Stadt";
                this.labelStrasse.Text = "Strasse und Hausnr.";
                this.labelFirma.Text = "Firma";
            }
            else if (_language == 2)
            {
                this.labelBenutzer.Text = "User";
                this.labelStadt.Text = "Adres";
                this.labelStrasse.Text = "Adres";
                this.labelFirma.Text = "Firma";
            }

            this.textBoxBenutzer.Text = Properties.Settings.Default.Benutzer;
            this.textBoxFirma.Text = Properties.Settings.Default.Firma;
            this.textBoxStadt.Text = Properties.Settings.Default.Stadt;
            this.textBoxStrasse.Text = Properties.Settings.Default.Strasse;
        }

        /// <summary>
        /// Runs on every close, whatever the reason, so edits are always copied into the settings
        /// object, trimmed of surrounding whitespace.
        /// </summary>
        private void Einstellungen_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.Benutzer = this.textBoxBenutzer.Text.Trim();
            Properties.Settings.Default.Firma = this.textBoxFirma.Text.Trim();
            Properties.Settings.Default.Stadt = this.textBoxStadt.Text.Trim();
            Properties.Settings.Default.Strasse = this.textBoxStrasse.Text.Trim();
        }
    }

}

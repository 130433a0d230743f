using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LorusFree.Tests
{
    public class PrintLogTests
    {
        /// <summary>The printer's part: each page is drawn into a bitmap.</summary>
        private class PagesController : PrintController
        {
            public readonly List<Bitmap> Pages = new List<Bitmap>();

            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                var page = new Bitmap(e.PageBounds.Width, e.PageBounds.Height);
                Pages.Add(page);
                Graphics graphics = Graphics.FromImage(page);
                graphics.Clear(Color.White);
                return graphics;
            }
        }

        [Fact]
        public void PrintingTheReadoutGivesTheNeededPagesWithItsFirstLineOnPageOne()
        {
            Form1 form = Ui.Start();
            RichTextBox box = Ui.Get<RichTextBox>(form, "richTextBox2");
            Ui.Run(() => box.Text = string.Join("\n", Enumerable.Range(1, 150).Select(i => "Zeile " + i)));
            PrintDocument document = Ui.Get<PrintDocument>(form, "printDocument1");
            var controller = new PagesController();
            Ui.Run(() =>
            {
                document.PrintController = controller;
                document.Print();
            });
            Assert.Equal(3, controller.Pages.Count);
            Bitmap page = controller.Pages[0];
            int firstLine = document.DefaultPageSettings.Margins.Top + 5;
            Assert.Contains(Enumerable.Range(0, page.Width), x => page.GetPixel(x, firstLine).GetBrightness() < 0.5f);
            Ui.Close(form);
        }

        [Fact]
        public void LoggingWritesTheFramesSentAndReceived()
        {
            Form1 form = Ui.Start();
            Ui.Set(form, "_PremiumVersion", true);
            Ui.Click(form, "kommunikationLoggenToolStripMenuItem_Click");
            Ui.OpenPort(form);
            Ui.ReadOut(form, 1);
            Ui.Click(form, "buttonOpenCOM_Click");
            Ui.OpenPort(form);
            Ui.ReadOut(form, 1);
            Ui.Close(form);
            string log = File.ReadAllText(Path.Combine(Ui.Folder, "mbus_log.log"));
            Assert.Matches("TX 10 [57]B 01 [57]C 16", log);
            Assert.Matches("RX 68 .. .. 68 08 01 72 71 56 34 12", log);
        }

        [Fact]
        public void SettingsWindowShowsTheStoredCompanyAndKeepsAChangedOne()
        {
            Form1 form = Ui.Start();
            Ui.Settings["Firma"] = "Alt GmbH";
            Ui.Post(() => Ui.Click(form, "einstellungenToolStripMenuItem_Click"));
            Einstellungen window = Ui.OpenForm<Einstellungen>();
            Assert.Equal("Alt GmbH", Ui.Text(window, "textBoxFirma"));
            Ui.Run(() => Ui.Get<TextBox>(window, "textBoxFirma").Text = "Neu GmbH");
            Ui.Close(window);
            Assert.Equal("Neu GmbH", Ui.Settings["Firma"]);
            Ui.Close(form);
        }
    }
}

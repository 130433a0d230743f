/*
 * Drives Form1 through printing, communication logging and the settings window, and checks what
 * each leaves behind: the printed page images, the log file and the stored company setting.
 */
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
        [Fact]
        public void PrintingTheReadoutGivesTheNeededPagesWithItsFirstLineOnPageOne()
        {
            Form1 form = Ui.Start();
            RichTextBox box = Ui.Get<RichTextBox>(form, "richTextBox2");
            // 150 short lines are more than one page holds in a 900-unit-high margin area, so the
            // text must be split over pages.
            Ui.Run(() => box.Text = string.Join("\n", Enumerable.Range(1, 150).Select(i => "Zeile " + i)));
            PrintDocument document = Ui.Get<PrintDocument>(form, "printDocument1");
            // The printer's part (Mono prints only to an installed printer): each page is a bitmap.
            var pages = new List<Bitmap>();
            Ui.Run(() =>
            {
                // BeginPrint is called once before the first PrintPage, in the order
                // PrintDocument.Print uses.
                Ui.Call(form, "printDocument1_BeginPrint", document, new PrintEventArgs());
                PrintPageEventArgs page;
                do
                {
                    pages.Add(new Bitmap(850, 1100));
                    Graphics graphics = Graphics.FromImage(pages.Last());
                    graphics.Clear(Color.White);
                    // The margin bounds of 650 by 900 start at 100,100 inside an 850 by 1100 page,
                    // which is a letter page in hundredths of an inch; no page settings are
                    // passed.
                    page = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                    Ui.Call(form, "printDocument1_PrintPage", document, page);
                }
                while (page.HasMorePages && pages.Count < 10);
            });
            Assert.Equal(3, pages.Count);
            // Row 105 lies just below the top margin at y 100. A dark pixel there between x 100
            // and 199 shows that the first line was drawn at the top of page one.
            Assert.Contains(Enumerable.Range(100, 100), x => pages[0].GetPixel(x, 105).GetBrightness() < 0.5f);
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
            // The log is read only after the form has closed, and it must hold at least one
            // request and one answer.
            string log = File.ReadAllText(Path.Combine(Ui.Folder, "mbus_log.log"));
            // A REQ_UD2 short frame to address 01 is 10, C, 01, checksum, 16. [57] accepts both
            // states of the frame count bit, 5B with checksum 5C and 7B with 7C, because the
            // control byte changes with every request.
            Assert.Matches("TX 10 [57]B 01 [57]C 16", log);
            // A long frame with any length bytes, C 08, address 01, CI 72 and then identification
            // number 12345671 stored least significant byte first.
            Assert.Matches("RX 68 .. .. 68 08 01 72 71 56 34 12", log);
        }

        [Fact]
        public void SettingsWindowShowsTheStoredCompanyAndKeepsAChangedOne()
        {
            Form1 form = Ui.Start();
            Ui.Settings["Firma"] = "Alt GmbH";
            Ui.Post(() => Ui.Click(form, "einstellungenToolStripMenuItem_Click"));
            Einstellungen window = Ui.OpenForm<Einstellungen>();
            // The window is expected to show the value stored before it opened.
            Assert.Equal("Alt GmbH", Ui.Text(window, "textBoxFirma"));
            Ui.Run(() => Ui.Get<TextBox>(window, "textBoxFirma").Text = "Neu GmbH");
            Ui.Close(window);
            // Closing the window is expected to store the changed text without any further step.
            Assert.Equal("Neu GmbH", Ui.Settings["Firma"]);
            Ui.Close(form);
        }
    }
}

/*
 * Exercises the SMLoptokopf window: live reception on COM2, decoding into listViewInfo rows,
 * saving to a text file and reading it back, the built-in test telegram and the start-at-once
 * setting. Open closes all forms and shows a fresh window on the UI thread, and Rows flattens each
 * row into "code value" text for comparison. Handlers that show a modal dialog are started with
 * Ui.Post and the dialog is then handled with Ui.Answer, because a direct click would not return
 * while the dialog is open.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LorusFree.Tests
{
    public class SmlTests
    {
        /// <summary>
        /// CloseAll first, so each test begins with this window as the only one open.
        /// </summary>
        private static SMLoptokopf Open() => Ui.Run(() =>
        {
            Ui.CloseAll();
            var window = new SMLoptokopf(1);
            window.Show();
            return window;
        });

        /// <summary>
        /// A row without a second column yields "code " with a trailing space, so expected strings
        /// must match that exactly.
        /// </summary>
        private static string[] Rows(SMLoptokopf window) => Ui.Run(() =>
            Ui.Get<ListView>(window, "listViewInfo").Items.Cast<ListViewItem>().Select(x => x.Text + " " + (x.SubItems.Count > 1 ? x.SubItems[1].Text : "")).ToArray());

        /// <summary>"Datei öffnen" with the file picked in its dialog.</summary>
        private static void OpenFile(SMLoptokopf window, string file)
        {
            // Posted, because the handler blocks in the file dialog; Answer then types the path
            // into the dialog's name box and presses its open button.
            Ui.Post(() => Ui.Click(window, "DateiEinlesenStripMenuItem1_Click"));
            OpenFileDialog open = Ui.Get<OpenFileDialog>(window, "openFileDialog1");
            Ui.Answer(dialog =>
            {
                Ui.Get<ComboBox>(open, "fileNameComboBox").Text = file;
                Ui.Get<Button>(open, "openSaveButton").PerformClick();
            });
        }

        /// <summary>A new window with reception started on COM2, the line of the SML meter stand-in.</summary>
        private static SMLoptokopf StartReception()
        {
            SMLoptokopf window = Open();
            Ui.Run(() =>
            {
                ListBox ports = Ui.Get<ListBox>(window, "listBoxCOM");
                // The port entry is added and selected by hand, so buttonCOMopen opens COM2
                // whatever ports the list was filled with.
                ports.Items.Add("COM2 - SML meter");
                ports.SelectedItem = "COM2 - SML meter";
            });
            Ui.Click(window, "buttonCOMopen_Click");
            return window;
        }

        [Fact]
        public void LiveTelegramIsDecodedSavedAndReadBack()
        {
            Ui.Close(Ui.Start());
            SMLoptokopf window = StartReception();
            // Closing the window during reception must release the port, which leaves _port1 null.
            Ui.Close(window);
            Assert.Null(Ui.Get<System.IO.Ports.SerialPort>(window, "_port1"));

            window = StartReception();
            // Waits, with a limit of 30, until the energy register row has been decoded, which
            // marks a full telegram.
            Ui.WaitUntil(() => Rows(window).Contains("1.8.0 12345.6789 kWh"), 30);
            string[] rows = Rows(window);
            Assert.Contains("2.8.0 456.7890 kWh", rows);
            Assert.Contains("16.7.0 523 W", rows);
            Assert.Contains("36.7.0 -500 W", rows);
            Assert.Contains("56.7.0 2000 W", rows);
            // The expected value is 48 bytes counting up from 10 to 3F in two-digit hex, with one
            // more space before it and one after it.
            Assert.Contains("199.130.5  " + string.Join(" ", Enumerable.Range(0x10, 48).Select(x => x.ToString("X2"))) + " ", rows);
            // After one telegram reception has already released the port and enabled saving.
            Assert.Null(Ui.Get<System.IO.Ports.SerialPort>(window, "_port1"));
            Assert.True(Ui.Run(() => Ui.Get<Button>(window, "buttonSave").Enabled));

            Ui.Post(() => Ui.Click(window, "buttonSave_Click"));
            // Saving shows a message box, which is closed here so the posted click can finish.
            Ui.Answer(message => message.Close());
            // Single requires exactly one SML_*.txt file in the SML folder beside the program's
            // folder.
            string file = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Ui.Folder), "Selvavan_Software", "SML"), "SML_*.txt").Single();
            // The rows are cleared first, so equality afterwards proves the file restored them.
            Ui.Run(() => Ui.Get<ListView>(window, "listViewInfo").Items.Clear());
            OpenFile(window, file);
            Assert.Equal(rows, Rows(window));
            Ui.Close(window);
        }

        [Fact]
        public void TestTelegramIsListedAndAFileWithoutTelegramChangesNothing()
        {
            SMLoptokopf window = Open();
            Ui.Click(window, "tESTToolStripMenuItem_Click");
            string[] rows = Rows(window);
            Assert.Contains("1.8.0 vorhanden", rows);
            Assert.Contains(rows, x => x.StartsWith("1.8.0 ") && x.EndsWith(" kWh"));

            string file = Path.GetTempFileName();
            // Only a time line and a block with the two bytes 1B 1B, which is no complete
            // telegram, so reading it must leave the rows as they were.
            File.WriteAllText(file, "2026-12-14 10:00:00\n##\n1B 1B\n##\n");
            OpenFile(window, file);
            Assert.Equal(rows, Rows(window));
            Ui.Close(window);
        }

        [Fact]
        public void StartAtOnceOpensTheWindowOnTheNextStartAndClosingItEndsTheProgram()
        {
            Form1 form = Ui.Start();
            Ui.Post(() => Ui.Click(form, "sMLOptokopfToolStripMenuItem_Click"));
            SMLoptokopf window = Ui.OpenForm<SMLoptokopf>();
            Ui.Run(() => Ui.Get<CheckBox>(window, "checkBoxStartAtOnce").Checked = true);
            // With start-at-once checked, closing the window also closes Form1, which the next
            // line waits for.
            Ui.Close(window);
            Ui.WaitUntil(() => !Application.OpenForms.OfType<Form1>().Any());

            // Reload makes the next start read the checkbox value that closing stored.
            Ui.Settings.Reload();
            // Posted, because this start opens the SML window by itself, which OpenForm then picks
            // up.
            Ui.Post(() => Ui.Start(false));
            window = Ui.OpenForm<SMLoptokopf>();
            Form1 form2 = Ui.Run(() => Application.OpenForms.OfType<Form1>().Single());
            Ui.Close(window);
            // Closing the window must hide the main form as well.
            Ui.WaitUntil(() => !form2.Visible);
        }
    }
}

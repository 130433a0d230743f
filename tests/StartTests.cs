/*
 * Checks start-up folders and the empty list, the device table file format, opening and closing
 * the serial port, and that closing saves settings and the table for the next start. Form tests go
 * through the Ui helpers on the UI thread, while the table test uses LorusTask.Property directly
 * in a temporary folder without any form.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LorusFree.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartMakesFoldersAndEmptyTableAndShowsVersion()
        {
            Form1 form = Ui.Start();
            Assert.True(Directory.Exists(Path.Combine(Ui.Folder, "data")));
            Assert.True(Directory.Exists(Path.Combine(Ui.Folder, "rtf")));
            Assert.Empty(Ui.Run(() => Ui.Get<ListView>(form, "listViewDevices").Items));
            Assert.Contains("V2024-07-13", Ui.Run(() => form.Text));
            Ui.Close(form);
        }

        [Fact]
        public void DeviceTableSavedAndLoadedHoldsSameMeters()
        {
            // A fresh random folder keeps this table apart from the program's data folder.
            string folder = Path.GetTempPath() + Path.GetRandomFileName();
            Directory.CreateDirectory(folder);
            // Number and Mappe make Save write "LORUSFREE 1.dat", the file loaded below.
            var table = new LorusTask.Property("DE", folder) { Number = "LORUSFREE", Mappe = 1 };
            // Only slot 7 is filled, so slot 1 must load as inactive.
            table._listActive[7] = true;
            table._listPrimAdr[7] = 12;
            table._listIdento[7] = 1234567;
            table._listMbusMAN[7] = "ABC";
            table._listDescription[7] = "Keller links";
            table._listSecondaryAddressingMode[7] = true;
            table.Save();

            var loaded = new LorusTask.Property(folder + @"\LORUSFREE 1.dat", false, "DE", folder, false);
            Assert.True(loaded.IsFileOK);
            Assert.True(loaded._listActive[7]);
            Assert.False(loaded._listActive[1]);
            Assert.Equal(12, loaded._listPrimAdr[7]);
            Assert.Equal(1234567, loaded._listIdento[7]);
            Assert.Equal("ABC", loaded._listMbusMAN[7]);
            Assert.Equal("Keller links", loaded._listDescription[7]);
            Assert.True(loaded._listSecondaryAddressingMode[7]);

            // Written with "/" but loaded with "\"; Windows treats both as the same file, so the
            // garbage replaces the table and IsFileOK must be false.
            File.WriteAllText(folder + "/LORUSFREE 1.dat", "not a table");
            Assert.False(new LorusTask.Property(folder + @"\LORUSFREE 1.dat", false, "DE", folder, false).IsFileOK);
        }

        [Fact]
        public void OpenPortFailsOnMissingPortAndOpensAndClosesTheLine()
        {
            Form1 form = Ui.Start();
            // COM 7 has to fail: the status label, the error provider on numericUpDownCOM and
            // richTextBox2 all report it.
            Ui.OpenPort(form, 7);
            Assert.Equal("COM 7 FEHLER", Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCOMInfo").Text));
            Assert.NotEmpty(Ui.Run(() => Ui.Get<ErrorProvider>(form, "errorProvider1").GetError(Ui.Get<Control>(form, "numericUpDownCOM"))));
            Assert.Contains("COM", Ui.Text(form, "richTextBox2"));

            Ui.OpenPort(form, 1);
            Assert.Equal("COM 1 geöffnet", Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCOMInfo").Text));
            Assert.True(Ui.Run(() => Ui.Get<Button>(form, "buttonReadout").Enabled));
            // The same button closes an open port, so the second click switches COM 1 back to
            // closed.
            Ui.Click(form, "buttonOpenCOM_Click");
            Assert.Equal("COM 1 geschlossen", Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCOMInfo").Text));
            Ui.Close(form);
        }

        [Fact]
        public void ClosingSavesSettingsAndTableAndNextStartRestoresThem()
        {
            Form1 form = Ui.Start();
            Ui.Run(() =>
            {
                // The table _P is only changed in memory, so the meter reappears after restart
                // only if closing saved it.
                Ui.Get<NumericUpDown>(form, "numericUpDownCOM").Value = 3;
                Ui.Get<NumericUpDown>(form, "numericUpDownPrimAdr").Value = 5;
                LorusTask.Property table = Ui.Get<LorusTask.Property>(form, "_P");
                table._listActive[1] = true;
                table._listPrimAdr[1] = 5;
                table._listIdento[1] = 87654322;
            });
            Ui.Click(form, "buttonEnglish_Click");
            Ui.Close(form);

            Ui.Settings.Reload();
            form = Ui.Start(false);
            Assert.Equal(3, Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDownCOM").Value));
            Assert.Equal(5, Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDownPrimAdr").Value));
            // The button caption shows that the English choice survived the restart.
            Assert.Equal("Readout", Ui.Text(form, "buttonReadout"));
            ListView list = Ui.Get<ListView>(form, "listViewDevices");
            Assert.Equal("87 654 322", Ui.Run(() => list.Items[0].SubItems[2].Text));
            Ui.Close(form);
        }
    }
}

/*
 * Drives the main form's search, readout-all and context-menu handlers through the Ui helpers and
 * checks the device list, the saved table file and the status bar. WriteTable writes a table file
 * before a form is started, so the form started afterwards with Ui.Start(false) loads it. Search
 * clicks the search button and blocks until the search flag clears, and Ids reads the identity
 * column sorted, so results compare regardless of row order.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LorusFree.Tests
{
    /// <summary>Premium jobs: the tests call the handlers that the premium check makes visible.</summary>
    public class SearchTests
    {
        /// <summary>
        /// Takes the third column of every row and sorts it, so the order in which the search added
        /// meters does not matter.
        /// </summary>
        private static string[] Ids(Form1 form) =>
            Ui.Run(() => Ui.Get<ListView>(form, "listViewDevices").Items.Cast<ListViewItem>().Select(x => x.SubItems[2].Text).OrderBy(x => x).ToArray());

        private static void Search(Form1 form)
        {
            Ui.Click(form, "buttonSearch_Click");
            // Waits until _SucheGestartet is false again, so callers only read results after the
            // search has ended.
            Ui.WaitUntil(() => !Ui.Get<bool>(form, "_SucheGestartet"), 120);
        }

        /// <summary>A table file as the program keeps it, with meters at the given addresses.</summary>
        private static void WriteTable(params int[] addresses)
        {
            // Starting a form creates the data folder, as the start-up test checks, so one start
            // and close comes before the table is written there.
            Ui.Close(Ui.Start());
            var table = new LorusTask.Property("DE", Path.Combine(Ui.Folder, "data")) { Number = "LORUSFREE", Mappe = 1 };
            for (int i = 0; i < addresses.Length; i++)
            {
                // Address i goes to slot i + 1, so slot 0 is never filled; identities count up
                // from 1000, and WriteTable(1, 2, 5) gives 1000, 1001 and 1002, listed as "00 001
                // 000" to "00 001 002".
                table._listActive[i + 1] = true;
                table._listPrimAdr[i + 1] = addresses[i];
                table._listIdento[i + 1] = 1000 + i;
            }
            table.Save();
        }

        [Fact]
        public void PrimarySearchFindsAllMetersAndRunsAgainAfterAStop()
        {
            Form1 form = Ui.Start();
            Ui.OpenPort(form);
            // This click starts a search, and the click inside Search hits the same button while
            // it runs, which the test name calls a stop; after the list is cleared, a second full
            // Search must still find every meter.
            Ui.Click(form, "buttonSearch_Click");
            Search(form);
            Ui.Click(form, "buttonDeleteDeviceList_Click");
            Search(form);
            Assert.Equal(new[] { "01 234 561", "12 345 671", "87 654 322" }, Ids(form));
            // The saved table has one line per meter, so three meters give three lines.
            Assert.Equal(3, File.ReadAllLines(Path.Combine(Ui.Folder, "data", "LORUSFREE 1.dat")).Length);
            int found = Ui.Get<int>(form, "_anzahlGefundeneGeräte");
            // The counter only has to reach three, but the status label must show exactly the same
            // number.
            Assert.True(found >= 3);
            Assert.Equal(found.ToString(), Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelDevicesCounter").Text));
            // Selecting a row fills richTextBox2 with that meter's identity, written without the
            // spaces used in the list.
            Ui.Run(() => Ui.Get<ListView>(form, "listViewDevices").Items[1].Selected = true);
            Assert.Contains("Identnummer: 01234561", Ui.Text(form, "richTextBox2"));
            Ui.Close(form);
        }

        /// <summary>The listed device at address 1 stays beside the meter found there.</summary>
        [Fact]
        public void SecondarySearchSplitsTheMaskOfTwoMetersWithTheSameLastDigit()
        {
            WriteTable(1);
            Form1 form = Ui.Start(false);
            Ui.OpenPort(form);
            // Turns on secondary-address search, so the listed entry at address 1 (identity 1000)
            // and the three found meters must all appear.
            Ui.Run(() => Ui.Get<CheckBox>(form, "checkBoxSearchSecAdr").Checked = true);
            Search(form);
            Assert.Equal(new[] { "00 001 000", "01 234 561", "12 345 671", "87 654 322" }, Ids(form));
            Ui.Close(form);
        }

        [Fact]
        public void ReadoutOfAllMarksReachableMetersGreenAndSilentOnesPink()
        {
            // Two entries: the one at address 1 answers and turns LawnGreen, and the one at
            // address 9 gets no reply and turns LightPink.
            WriteTable(1, 9);
            Form1 form = Ui.Start(false);
            Ui.OpenPort(form);
            Ui.Click(form, "buttonReadoutAll_Click");
            Ui.WaitUntil(() => !Ui.Get<bool>(form, "_AuslesungAlleGestartet"));
            ListView list = Ui.Get<ListView>(form, "listViewDevices");
            Assert.Equal(Color.LawnGreen, Ui.Run(() => list.Items[0].BackColor));
            Assert.Equal(Color.LightPink, Ui.Run(() => list.Items[1].BackColor));
            Ui.Close(form);
        }

        [Fact]
        public void ContextMenuRemoveAndDeleteSurviveARestart()
        {
            WriteTable(1, 2, 5);
            Form1 form = Ui.Start(false);
            ListView list = Ui.Get<ListView>(form, "listViewDevices");
            // Deleting the second row (identity 1001) leaves 1000 and 1002, and they only survive
            // the restart if the deletion was saved.
            Ui.Run(() => list.Items[1].Selected = true);
            Ui.Click(form, "toolStripMenuItem1_Delete_Click");
            Ui.Close(form);

            form = Ui.Start(false);
            Assert.Equal(new[] { "00 001 000", "00 001 002" }, Ids(form));
            // After DeleteAll the restarted form must load an empty list.
            Ui.Click(form, "toolStripMenuItem_DeleteAll_Click");
            Ui.Close(form);
            form = Ui.Start(false);
            Assert.Empty(Ids(form));
            Ui.Close(form);
        }
    }
}

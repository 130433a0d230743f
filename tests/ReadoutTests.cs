/*
 * Checks readouts through Form1 and the frame decoding of LorusAX. For the decoding test,
 * MeterLine uses socat to pair a pseudo-terminal linked as COM9 with one linked as COM9.dev, and
 * it answers whatever arrives on COM9 with the bytes in Reply. Frame builds those replies as long
 * frames with a correct or deliberately shifted checksum. The Form1 tests assert only on what the
 * form shows and saves: the text, the status label, the RTF files, the device list and the primary
 * address.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LorusFree.Tests
{
    public class ReadoutTests
    {
        [Fact]
        public void ReadoutShowsSavesAndListsTheMeter()
        {
            Form1 form = Ui.Start();
            Ui.OpenPort(form);
            Ui.ReadOut(form, 1);
            string text = Ui.Text(form, "richTextBox2");
            // With no language chosen, the readout text is expected in German.
            Assert.Contains("Identnummer: 12345671", text);
            Assert.Contains("Hersteller: ABC", text);
            Assert.Contains("Energie: 123456 kWh", text);
            Assert.Equal("Auslesung erfolgreich", Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelInfo").Text));
            // The readout is saved as RTF under a name made of the language and the identification
            // number.
            Assert.True(File.Exists(Path.Combine(Ui.Folder, "rtf", "DE 12345671.rtf")));
            ListView list = Ui.Get<ListView>(form, "listViewDevices");
            // The list shows the identification number in groups of three digits from the right:
            // 12345671 becomes "12 345 671".
            Assert.Equal("12 345 671", Ui.Run(() => list.Items[0].SubItems[2].Text));
            Ui.Close(form);
        }

        [Fact]
        public void ReadoutWithoutMeterFailsAndAddsNothing()
        {
            Form1 form = Ui.Start();
            Ui.OpenPort(form);
            Ui.ReadOut(form, 9);
            Assert.Equal("Fehler bei der Auslesung", Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelInfo").Text));
            // A failed readout must leave the device list empty.
            Assert.Empty(Ui.Run(() => Ui.Get<ListView>(form, "listViewDevices").Items));
            Ui.Close(form);
        }

        [Fact]
        public void LanguageButtonShowsTheReadoutAgainInThatLanguage()
        {
            Form1 form = Ui.Start();
            Ui.OpenPort(form);
            Ui.ReadOut(form, 5);
            Ui.Click(form, "buttonEnglish_Click");
            string text = Ui.Text(form, "richTextBox2");
            Assert.Contains("Manufacturer: ABC", text);
            // After the language switch the same readout is shown again in English, with the
            // medium name translated and a negative power value kept.
            Assert.Contains("Medium: Electricity", text);
            Assert.Contains("Power: -1000 W", text);
            // The English text is also saved, under an EN name.
            Assert.True(File.Exists(Path.Combine(Ui.Folder, "rtf", "EN 87654322.rtf")));
            Ui.Close(form);
        }

        [Fact]
        public void SelectingAMeterShowsItsSavedReadout()
        {
            Form1 form = Ui.Start();
            Ui.OpenPort(form);
            Ui.ReadOut(form, 2);
            Ui.ReadOut(form, 5);
            // The first list item is expected to be the earlier meter, so selecting it must bring
            // back that meter's text and primary address even though a later readout replaced the
            // text.
            Ui.Run(() => Ui.Get<ListView>(form, "listViewDevices").Items[0].Selected = true);
            Assert.Contains("Identnummer: 01234561", Ui.Text(form, "richTextBox2"));
            Assert.Equal(2, Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDownPrimAdr").Value));
            Ui.Close(form);
        }

        /// <summary>Answers every request on its own line COM9 with the bytes set in Reply.</summary>
        private sealed class MeterLine : IDisposable
        {
            private readonly Process _socat;
            public byte[] Reply = new byte[0];

            public MeterLine()
            {
                // A stale COM9.dev link from an earlier run would end the wait below before socat
                // has made the new one.
                File.Delete("COM9.dev");
                _socat = Process.Start("socat", "pty,raw,echo=0,link=COM9 pty,raw,echo=0,link=COM9.dev");
                // socat creates its links after the process has started, so the device is opened
                // only once the link exists.
                while (!File.Exists("COM9.dev"))
                {
                    Thread.Sleep(50);
                }
                // A buffer size of 1 leaves the FileStream unbuffered, so bytes are not held back
                // in a stream buffer.
                var device = new FileStream("COM9.dev", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                new Thread(() =>
                {
                    var request = new byte[64];
                    try
                    {
                        // Every read that returns bytes gets one full Reply. The loop ends when
                        // Read returns 0 or throws an IOException, which happens once socat is
                        // killed.
                        while (device.Read(request, 0, request.Length) > 0)
                        {
                            device.Write(Reply, 0, Reply.Length);
                            device.Flush();
                        }
                    }
                    catch (IOException)
                    {
                    }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Killing socat closes both pseudo-terminals, which also ends the answering thread.
            /// </summary>
            public void Dispose() => _socat.Kill();
        }

        /// <summary>
        /// Builds 68 L L 68, then the body, the checksum and 16. Example: a 20-byte body gives a
        /// 26-byte frame with L = 0x14.
        /// </summary>
        private static byte[] Frame(string userData, int checksumError = 0)
        {
            // "0807" puts C field 08 and address 07 in front of the user data, which is why
            // GetAddress gives 7.
            string hex = "0807" + userData.Replace(" ", "");
            var body = new byte[hex.Length / 2];
            int sum = 0;
            for (int i = 0; i < body.Length; i++)
            {
                body[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                sum += body[i];
            }
            var frame = new byte[body.Length + 6];
            frame[0] = frame[3] = 0x68;
            frame[1] = frame[2] = (byte)body.Length;
            body.CopyTo(frame, 4);
            // The checksum is the low byte of the sum of all body bytes. checksumError shifts it
            // by that amount, so the frame must be rejected.
            frame[frame.Length - 2] = (byte)(sum + checksumError);
            frame[frame.Length - 1] = 0x16;
            return frame;
        }

        [Fact]
        public void DecodingOfHeaderAndRecords()
        {
            using (var line = new MeterLine())
            {
                var bus = new LORUSA64Lib.LorusAX();
                // Port 9 opens the name "COM9", which is the link socat created in the working
                // directory.
                Assert.True(bus.InitSerialPort(9));
                // ID 00004321, manufacturer XYZ, medium water; BCD energy of 10^3 Wh, binary
                // volume of 10^-3 m³, negative BCD temperature of 10^-1 °C, negative binary power,
                // volume of storage 3 (DIF storage bit and DIFE), energy of tariff 1 (DIFE)
                line.Reply = Frame("72 21430000 3A63 05 07 01 00 0000 0B06 563412 0413 39300000 0A5A 05F7 022B 18FC C40113 01000000 8C1006 11220000");
                // Header after CI 72: ident 21 43 00 00 is BCD, least significant byte first,
                // giving 00004321. Manufacturer 3A 63 is 0x633A, whose three 5-bit groups are 24,
                // 25 and 26; adding 64 gives X, Y, Z. Then come version 05, medium 07, access
                // number 01, status 00 and signature 0000.
                Assert.True(bus.ReqUd2(7));
                Assert.Equal(0, bus.GetLastErrorCode());
                Assert.Equal("00004321", bus.GetIdentnrAsString());
                Assert.Equal(4321, bus.GetIdentnrAsLong());
                Assert.Equal("XYZ", bus.GetManufrAsString());
                Assert.Equal(7, bus.GetAddress());
                Assert.Equal(6, bus.GetCountersNumber());
                // Record 0B 06 56 34 12 is 6-digit BCD 123456. VIF 06 is energy with exponent -3 +
                // 6 = 3, which becomes the prefix k, leaving exponent 0 and no decimals.
                Assert.Equal("123456 kWh", bus.GetCounterValueAsString(1) + " " + bus.GetCounterUnit(1));
                // Record 04 13 is binary 0x00003039 = 12345 with volume exponent -6 + 3 = -3,
                // giving 12.345.
                Assert.Equal("12.345 m³", bus.GetCounterValueAsString(2) + " " + bus.GetCounterUnit(2));
                // Record 0A 5A 05 F7 has an F in the top nibble of its last byte, so it is
                // negative: digits 0705 give -705, and flow temperature exponent -3 + 2 = -1 gives
                // -70.5.
                Assert.Equal("-70.5", bus.GetCounterValueAsString(3));
                // Record 02 2B 18 FC is 0xFC18, which as a signed 16-bit value is -1000. The power
                // exponent is -3 + 3 = 0.
                Assert.Equal(-1000, bus.GetCounterValueAsLong(4));
                // DIF C4 sets the storage bit (1), and DIFE 01 adds 1 shifted left by one (2), so
                // storage is 3.
                Assert.Equal("Volume storage 3", bus.GetCounterDescriptionComplete(5));
                // DIFE 10 carries tariff bits 01, so tariff is 1.
                Assert.Equal("Energy tariff 1", bus.GetCounterDescriptionComplete(6));
                // Index 500 picks the first energy record of device unit 0, which is record 1
                // here.
                Assert.Equal("123456", bus.GetCounterValueAsString(500));

                // The same header with a checksum one too high must make ReqUd2 fail with a
                // nonzero error code.
                line.Reply = Frame("72 21430000 3A63 05 07 01 00 0000 0B06 563412", 1);
                Assert.False(bus.ReqUd2(7));
                Assert.NotEqual(0, bus.GetLastErrorCode());
                bus.ReleaseSerialPort();
            }
        }
    }
}

// Replacement of the M-Bus library LORUSA64Lib.LorusAX, written from the calls in Form1.cs and the
// M-Bus standard (EN 13757-2/-3): the serial port, REQ_UD2 and secondary selection, decoding of
// the RSP_UD answer, its text as RTF, and a log of the frames. It has no licence of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace LORUSA64Lib
{
    public class LorusAX
    {
        public const int ErrorNone = 0, ErrorPortClosed = 1, ErrorNoAnswer = 2, ErrorBadFrame = 3, ErrorAborted = 4;

        /// <summary>Raised at least once for every telegram sent; a handler may set Abort.</summary>
        public event Action<int, int> GlobalStatus;
        public volatile bool Abort;
        public int Language;
        public string DocsPath = "";
        public string AppPath = "";
        public int DeviceUnit;

        private string _licenceCode = "";
        private readonly int[] _dataFileConfig = new int[3];
        private SerialPort _port;
        private int _baudrate = 2400;
        private bool _fcb;
        private byte[] _received = new byte[0];
        private int _error;
        private string _logFile;
        private bool _logging;

        private int _ident = -1, _address, _version, _medium, _accessNo, _status;
        private string _manufr = "";
        private readonly List<Counter> _counters = new List<Counter>();

        private class Counter
        {
            public int Quantity = -1; // index into the VIF table, -1 unknown
            public string Unit = "";
            public decimal Value;
            public string Text;
            public int Storage, Tariff, SubUnit, Function;
            public int Vif;
        }

        // Primary VIF table: first VIF, number of VIFs, unit, exponent of the first, English, German.
        private static readonly object[][] _vifTable =
        {
            new object[] { 0x00, 8, "Wh", -3, "Energy", "Energie" },
            new object[] { 0x08, 8, "J", 0, "Energy", "Energie" },
            new object[] { 0x10, 8, "m³", -6, "Volume", "Volumen" },
            new object[] { 0x18, 8, "kg", -3, "Mass", "Masse" },
            new object[] { 0x20, 4, "", 0, "On time", "Laufzeit" },
            new object[] { 0x24, 4, "", 0, "Operating time", "Betriebszeit" },
            new object[] { 0x28, 8, "W", -3, "Power", "Leistung" },
            new object[] { 0x38, 8, "m³/h", -6, "Volume flow", "Durchfluss" },
            new object[] { 0x50, 8, "kg/h", -3, "Mass flow", "Massestrom" },
            new object[] { 0x58, 4, "°C", -3, "Flow temperature", "Vorlauftemperatur" },
            new object[] { 0x5C, 4, "°C", -3, "Return temperature", "Rücklauftemperatur" },
            new object[] { 0x60, 4, "K", -3, "Temperature difference", "Temperaturdifferenz" },
            new object[] { 0x64, 4, "°C", -3, "External temperature", "Außentemperatur" },
            new object[] { 0x68, 4, "bar", -3, "Pressure", "Druck" },
            new object[] { 0x6C, 1, "", 0, "Date", "Datum" },
            new object[] { 0x6D, 1, "", 0, "Date and time", "Datum und Uhrzeit" },
            new object[] { 0x78, 1, "", 0, "Fabrication number", "Fabriknummer" },
            new object[] { 0x7A, 1, "", 0, "Bus address", "Busadresse" },
        };
        private static readonly string[] _timeUnits = { "s", "min", "h", "d" };
        private static readonly string[][] _media =
        {
            new[] { "Other", "Sonstiges" }, new[] { "Oil", "Öl" }, new[] { "Electricity", "Elektrizität" },
            new[] { "Gas", "Gas" }, new[] { "Heat", "Wärme" }, new[] { "Steam", "Dampf" },
            new[] { "Warm water", "Warmwasser" }, new[] { "Water", "Wasser" },
            new[] { "Heat cost allocator", "Heizkostenverteiler" }, new[] { "Compressed air", "Druckluft" },
            new[] { "Cooling (outlet)", "Kälte (Rücklauf)" }, new[] { "Cooling (inlet)", "Kälte (Vorlauf)" },
            new[] { "Heat (inlet)", "Wärme (Vorlauf)" }, new[] { "Heat / cooling", "Wärme / Kälte" },
            new[] { "Bus / system", "Bus / System" },
        };

        public void LicenceCode(string code)
        {
            _licenceCode = code;
        }

        public string GetLibraryVersion()
        {
            return "V2024-07-13 LorusAX replacement";
        }

        public void ConfigDataFiles(int standardABBits, int faultPlausibility, int logPlausiFaultReset)
        {
            _dataFileConfig[0] = standardABBits;
            _dataFileConfig[1] = faultPlausibility;
            _dataFileConfig[2] = logPlausiFaultReset;
        }

        public bool InitSerialPort(int port)
        {
            ReleaseSerialPort();
            try
            {
                _port = new SerialPort("COM" + port, _baudrate, Parity.Even, 8, StopBits.One);
                _port.Open();
                _error = ErrorNone;
                return true;
            }
            catch (Exception)
            {
                _port = null;
                _error = ErrorPortClosed;
                return false;
            }
        }

        public void ReleaseSerialPort()
        {
            if (_port != null)
            {
                _port.Close();
                _port = null;
            }
        }

        public void SetBaudrate(int baudrate)
        {
            _baudrate = baudrate;
            if (_port != null)
            {
                _port.BaudRate = baudrate;
            }
        }

        public void SetLogFile(string name, int flags)
        {
            _logFile = DocsPath + name + ".log";
        }

        public void StartLogFile(int mode)
        {
            _logging = _logFile != null;
        }

        public void StopLogFile()
        {
            _logging = false;
        }

        /// <summary>Asks the meter at the address for its data (253 the selected one, 254 any).</summary>
        public bool ReqUd2(int address)
        {
            byte c = (byte)(_fcb ? 0x7B : 0x5B);
            if (!Send(new byte[] { 0x10, c, (byte)address, (byte)(c + address), 0x16 }, true))
            {
                return false;
            }
            _fcb = !_fcb;
            if (_received.Length == 0)
            {
                _error = ErrorNoAnswer;
                return false;
            }
            bool valid;
            try
            {
                valid = Decode(_received);
            }
            catch (IndexOutOfRangeException)
            {
                valid = false;
            }
            if (!valid)
            {
                _error = ErrorBadFrame;
                return false;
            }
            _error = ErrorNone;
            return true;
        }

        /// <summary>
        /// Selects meters by secondary address; F digits are wildcards. True only when exactly one
        /// acknowledgement came back.
        /// </summary>
        public bool SelectSecAdr(int mode, string ident, string manufr, string version, string medium)
        {
            byte c = (byte)(_fcb ? 0x73 : 0x53);
            byte[] frame = { 0x68, 0x0B, 0x0B, 0x68, c, 0xFD, 0x52,
                Hex(ident, 6), Hex(ident, 4), Hex(ident, 2), Hex(ident, 0),
                Hex(manufr, 2), Hex(manufr, 0), Hex(version, 0), Hex(medium, 0), 0, 0x16 };
            frame[15] = Checksum(frame, 4, 11);
            if (!Send(frame, false))
            {
                return false;
            }
            _fcb = !_fcb;
            _error = _received.Length == 0 ? ErrorNoAnswer : ErrorNone;
            return _received.Length == 1 && _received[0] == 0xE5;
        }

        public string GetReceiveBuffer(int start, int mode)
        {
            StringBuilder text = new StringBuilder();
            for (int i = start; i < _received.Length; i++)
            {
                text.Append(_received[i].ToString("X2"));
                if (mode != 1 && i < _received.Length - 1)
                {
                    text.Append(' ');
                }
            }
            return text.ToString();
        }

        public int GetLastErrorCode() => _error;

        public string GetIdentnrAsString() => _ident < 0 ? "" : _ident.ToString("00000000");

        public int GetIdentnrAsLong() => _ident;

        public int GetAddress() => _address;

        public string GetManufrAsString() => _manufr;

        public int GetVersion() => _version;

        public int GetMediumAsLong() => _medium;

        public string GetMediumAsString()
        {
            string[] names = _medium < _media.Length ? _media[_medium] : new[] { "Unknown", "Unbekannt" };
            return names[Language == 1 ? 1 : 0];
        }

        public int GetFabricnoAsLong()
        {
            Counter counter = _counters.Find(x => x.Vif == 0x78);
            return counter == null ? 0 : (int)counter.Value;
        }

        public int GetCountersNumber() => _counters.Count;

        public string GetCounterDescriptionComplete(int index)
        {
            Counter counter = GetCounter(index);
            if (counter == null)
            {
                return "";
            }
            bool de = Language == 1;
            string text = counter.Quantity < 0 ? "VIF " + counter.Vif.ToString("X2") : (string)_vifTable[counter.Quantity][de ? 5 : 4];
            string[] functions = de ? new[] { "", " Maximum", " Minimum", " Fehlerwert" } : new[] { "", " maximum", " minimum", " error value" };
            text += functions[counter.Function];
            if (counter.Storage > 0)
            {
                text += (de ? " Speicher " : " storage ") + counter.Storage;
            }
            if (counter.Tariff > 0)
            {
                text += (de ? " Tarif " : " tariff ") + counter.Tariff;
            }
            if (counter.SubUnit > 0)
            {
                text += (de ? " Einheit " : " unit ") + counter.SubUnit;
            }
            return text;
        }

        public string GetCounterValueAsString(int index) => GetCounter(index)?.Text ?? "";

        public string GetCounterUnit(int index) => GetCounter(index)?.Unit ?? "";

        public int GetCounterValueAsLong(int index)
        {
            Counter counter = GetCounter(index);
            return counter == null ? 0 : (int)Math.Truncate(counter.Value);
        }

        /// <summary>The last readout as RTF: kind 1 all of it, kind 8 the meter reading alone.</summary>
        public string GetText(int kind)
        {
            if (_ident < 0)
            {
                return "";
            }
            bool de = Language == 1;
            List<string> lines = new List<string>();
            if (kind == 8)
            {
                lines.Add(GetCounterDescriptionComplete(500) + ": " + GetCounterValueAsString(500) + " " + GetCounterUnit(500));
            }
            else
            {
                lines.Add((de ? "Identnummer: " : "ID: ") + GetIdentnrAsString());
                lines.Add((de ? "Hersteller: " : "Manufacturer: ") + _manufr);
                lines.Add("Version: " + _version);
                lines.Add("Medium: " + GetMediumAsString());
                lines.Add((de ? "Adresse: " : "Address: ") + _address);
                lines.Add((de ? "Zugriffsnummer: " : "Access number: ") + _accessNo);
                lines.Add("Status: " + _status.ToString("X2"));
                for (int i = 1; i <= _counters.Count; i++)
                {
                    lines.Add(i + " " + GetCounterDescriptionComplete(i) + ": " + GetCounterValueAsString(i) + " " + GetCounterUnit(i));
                }
            }
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Courier New;}}\f0\fs20 ");
            foreach (string line in lines)
            {
                foreach (char ch in line.TrimEnd())
                {
                    if (ch == '\\' || ch == '{' || ch == '}')
                    {
                        rtf.Append('\\').Append(ch);
                    }
                    else if (ch > 127)
                    {
                        rtf.Append(@"\u" + (int)ch + "?");
                    }
                    else
                    {
                        rtf.Append(ch);
                    }
                }
                rtf.Append(@"\par ");
            }
            return rtf.Append('}').ToString();
        }

        /// <summary>Index 500 is the meter reading: the first energy, else volume, record of DeviceUnit.</summary>
        private Counter GetCounter(int index)
        {
            if (index == 500)
            {
                return _counters.Find(x => x.Quantity <= 1 && x.Quantity >= 0 && x.SubUnit == DeviceUnit)
                    ?? _counters.Find(x => x.Quantity == 2 && x.SubUnit == DeviceUnit);
            }
            return index >= 1 && index <= _counters.Count ? _counters[index - 1] : null;
        }

        private static byte Hex(string text, int start) => Convert.ToByte(text.Substring(start, 2), 16);

        private static byte Checksum(byte[] frame, int start, int count)
        {
            int sum = 0;
            for (int i = start; i < start + count; i++)
            {
                sum += frame[i];
            }
            return (byte)sum;
        }

        /// <summary>
        /// Sends one frame and keeps what came back in _received: up to a complete long frame when
        /// stopAtFrame, else until the line stays silent (so that several answers show).
        /// </summary>
        private bool Send(byte[] frame, bool stopAtFrame)
        {
            _received = new byte[0];
            GlobalStatus?.Invoke(_error, 0);
            if (Abort)
            {
                _error = ErrorAborted;
                return false;
            }
            if (_port == null || !_port.IsOpen)
            {
                _error = ErrorPortClosed;
                return false;
            }
            List<byte> answer = new List<byte>();
            try
            {
                _port.DiscardInBuffer();
                _port.Write(frame, 0, frame.Length);
                Log("TX", frame);
                _port.ReadTimeout = 330 * 1000 / _baudrate + 50;
                byte[] buffer = new byte[300];
                while (!(stopAtFrame && answer.Count > 3 && answer[0] == 0x68 && answer.Count >= answer[1] + 6))
                {
                    int count = _port.Read(buffer, 0, buffer.Length);
                    for (int i = 0; i < count; i++)
                    {
                        answer.Add(buffer[i]);
                    }
                }
            }
            catch (TimeoutException)
            {
            }
            catch (IOException)
            {
                _error = ErrorPortClosed;
                return false;
            }
            _received = answer.ToArray();
            if (_received.Length > 0)
            {
                Log("RX", _received);
            }
            return true;
        }

        private void Log(string direction, byte[] frame)
        {
            if (_logging)
            {
                File.AppendAllText(_logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + direction + " " + BitConverter.ToString(frame).Replace('-', ' ') + Environment.NewLine);
            }
        }

        /// <summary>Checks an RSP_UD long frame (C 08, CI 72) and decodes its header and data records.</summary>
        private bool Decode(byte[] f)
        {
            int length = f.Length > 3 ? f[1] : 0;
            if (f.Length != length + 6 || f[0] != 0x68 || f[3] != 0x68 || f[2] != length || f[f.Length - 1] != 0x16
                || Checksum(f, 4, length) != f[length + 4] || length < 15 || (f[4] & 0xCF) != 0x08 || f[6] != 0x72)
            {
                return false;
            }
            _counters.Clear();
            _address = f[5];
            _ident = (int)Bcd(f, 7, 4);
            int man = f[11] | f[12] << 8;
            _manufr = new string(new[] { (char)((man >> 10 & 0x1F) + 64), (char)((man >> 5 & 0x1F) + 64), (char)((man & 0x1F) + 64) });
            _version = f[13];
            _medium = f[14];
            _accessNo = f[15];
            _status = f[16];
            int end = length + 4;
            for (int i = 19; i < end;)
            {
                int dif = f[i++];
                if (dif == 0x0F || dif == 0x1F)
                {
                    break;
                }
                if (dif == 0x2F)
                {
                    continue;
                }
                Counter counter = new Counter { Function = dif >> 4 & 3, Storage = dif >> 6 & 1 };
                for (int n = 0; (f[i - 1] & 0x80) != 0 && n < 10; n++)
                {
                    int dife = f[i++];
                    counter.Storage |= (dife & 0x0F) << (1 + 4 * n);
                    counter.Tariff |= (dife >> 4 & 3) << (2 * n);
                    counter.SubUnit |= (dife >> 6 & 1) << n;
                }
                counter.Vif = f[i++];
                while ((f[i - 1] & 0x80) != 0)
                {
                    i++;
                }
                int field = dif & 0x0F;
                int size = new[] { 0, 1, 2, 3, 4, 4, 6, 8, 0, 1, 2, 3, 4, 0, 6, 0 }[field];
                bool text = false;
                if (field == 0x0D)
                {
                    int lvar = f[i++];
                    text = lvar < 0xC0;
                    size = text ? lvar : lvar & 0x0F;
                }
                if (i + size > end)
                {
                    return false;
                }
                Describe(counter, f, i, size, field, text);
                _counters.Add(counter);
                i += size;
            }
            return true;
        }

        private void Describe(Counter counter, byte[] f, int start, int size, int field, bool text)
        {
            int vif = counter.Vif & 0x7F;
            int exponent = 0;
            for (int q = 0; q < _vifTable.Length; q++)
            {
                int first = (int)_vifTable[q][0];
                if (vif >= first && vif < first + (int)_vifTable[q][1])
                {
                    counter.Quantity = q;
                    counter.Unit = (string)_vifTable[q][2];
                    exponent = (int)_vifTable[q][3] + vif - first;
                }
            }
            counter.Vif = vif;
            if (text)
            {
                char[] chars = new char[size];
                for (int k = 0; k < size; k++)
                {
                    chars[k] = (char)f[start + size - 1 - k];
                }
                counter.Text = new string(chars);
                return;
            }
            if (vif == 0x6C || vif == 0x6D)
            {
                int b = vif == 0x6C ? start : start + 2;
                int year = (f[b] & 0xE0) >> 5 | (f[b + 1] & 0xF0) >> 1;
                counter.Text = string.Format("{0:00}.{1:00}.{2}", f[b] & 0x1F, f[b + 1] & 0x0F, 2000 + year);
                if (vif == 0x6D)
                {
                    counter.Text += string.Format(" {0:00}:{1:00}", f[start + 1] & 0x1F, f[start] & 0x3F);
                }
                return;
            }
            if (field == 5)
            {
                counter.Value = (decimal)BitConverter.ToSingle(f, start);
            }
            else if (field >= 9 && field <= 0x0E)
            {
                counter.Value = Bcd(f, start, size);
            }
            else
            {
                long raw = 0;
                for (int k = size - 1; k >= 0; k--)
                {
                    raw = raw << 8 | f[start + k];
                }
                if (size > 0 && size < 8 && (f[start + size - 1] & 0x80) != 0)
                {
                    raw -= 1L << (8 * size);
                }
                counter.Value = raw;
            }
            if (counter.Quantity == 4 || counter.Quantity == 5)
            {
                counter.Unit = _timeUnits[vif & 3];
            }
            else if (counter.Quantity == 0 || counter.Quantity == 1 || counter.Quantity == 6)
            {
                // Energy and power get a prefix of thousands: 10^3 Wh is kWh.
                string[] prefixes = { "", "k", "M", "G" };
                int p = 0;
                while (exponent >= 3 && p < 3)
                {
                    exponent -= 3;
                    p++;
                }
                counter.Unit = prefixes[p] + counter.Unit;
            }
            counter.Value *= (decimal)Math.Pow(10, exponent);
            counter.Text = counter.Value.ToString("F" + Math.Max(0, -exponent), CultureInfo.InvariantCulture);
        }

        /// <summary>BCD digits, least significant byte first; an F in the top nibble makes it negative.</summary>
        private static long Bcd(byte[] f, int start, int size)
        {
            long value = 0;
            bool negative = false;
            for (int k = size - 1; k >= 0; k--)
            {
                int high = f[start + k] >> 4, low = f[start + k] & 0x0F;
                if (k == size - 1 && high == 0x0F)
                {
                    negative = true;
                    high = 0;
                }
                value = value * 100 + high * 10 + low;
            }
            return negative ? -value : value;
        }
    }
}

/*
 * Reads SML telegrams from an optical head on a serial port, decodes them into SMLitem records and
 * lists the OBIS entries it finds. Starting opens the selected COM port at 9600 baud, 8N1, and
 * starts timer1. Each tick moves waiting bytes into a 1024-byte buffer, cuts out a frame between
 * the start escape 1B 1B 1B 1B 01 01 01 01 and an end escape beginning 1B 1B 1B 1B 1A, and passes
 * the body to ParseSmlBuffer. Polling stops once a parse yields at least one OBIS entry; otherwise
 * the timer restarts and waits for the next read. Results can be saved to a text file in an SML
 * folder under the user's Documents and read back later, which runs the parser on the stored hex
 * without a port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;

namespace LorusFree
{
    public partial class SMLoptokopf : Form
    {
        /// <summary>
        /// Port number parsed from the selected list entry. It stays 0 until a selection parses and
        /// becomes -1 when parsing fails; only a value above 0 lets a start create a port.
        /// </summary>
        private int _port1COMnumber;
        /// <summary>
        /// Created on each start and set to null by COMclose, so a null or closed port means no
        /// reception is running.
        /// </summary>
        private SerialPort _port1;
        /// <summary>
        /// Set by SerialDataReceived once a read returned bytes. It stays set until a tick consumes
        /// a complete frame or a new start clears it, so it can report data from an earlier read.
        /// </summary>
        private bool _isData1;
        /// <summary>
        /// Bytes waiting at the last poll, taken before the read is capped to the buffer size.
        /// </summary>
        private int _byteCounter1;
        /// <summary>
        /// Incremented on each read that returned bytes, so it counts reads rather than decoded
        /// telegrams; reset to 0 when reception starts.
        /// </summary>
        private int _TelegramCounter;
        /// <summary>
        /// Tick count; the progress bar advances on every second tick.
        /// </summary>
        private int _timer1counter;
        private string _outputFolder;
        private string _outputSmlFolder;
        private int _loopCounter;
        private int _receiveBufferOld1Count;
        /// <summary>
        /// Number of valid bytes at the start of _receiveBufferNew1; reset to 0 after a frame is
        /// consumed and on each start.
        /// </summary>
        private int _receiveBufferNew1Count;
        /// <summary>
        /// Two uppercase hex digits per byte. The OBIS search patterns below depend on exactly this
        /// form.
        /// </summary>
        private const string _formatX2 = "{0:X2}";
        private const string _formatX4 = "{0:X4}";
        public const string _formatDate = "yyyy-MM-dd";
        public const string _formatDateTime = "yyyy-MM-dd HH:mm";
        public const string _formatDateTimeWithSec = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Used in save file names; unlike the other formats it has no colons, which Windows does
        /// not allow in file names.
        /// </summary>
        public const string _formatDateTimeFileName = "yyyy-MM-dd-HHmmss";
        /// <summary>
        /// 0 English, 1 German, 2 Polish, as tested in Load and in the other language branches.
        /// </summary>
        private int _language;
        /// <summary>
        /// Localised texts, filled in Load. The start button's state is read by comparing its
        /// caption with _STOP, so _START and _STOP must differ in every language.
        /// </summary>
        private string _START;
        private string _STOP;
        private string _ERROR;
        private string _DataReceptionHasEnded;
        private string _DataReceptionStarted;
        private string _ANZAHL_TELEGRAMME;
        private string _SML_AUSGABE_GESPEICHERT;
        private string _SAVE;
        private string _ErrorAtComPort;
        private string _vorhanden;
        private string _keinPassenderObis;
        private string _Energie;
        private string _EnergieT1;
        private string _EnergieT2;
        private string _EnergieNegativ;
        private string _EnergieGesamt;
        private string _StartAtOnce;

        private List<string> _listCOMports = new List<string>(2);
        private readonly Stopwatch _stopper = new Stopwatch();
        private readonly StringBuilder _textBuffer = new StringBuilder(512);
        /// <summary>
        /// All 100 entries are zeroed at the start of every parse.
        /// </summary>
        private int[] _loopListLen = new int[100];
        private List<string> _listSmlLines = new List<string>(200);
        /// <summary>
        /// OBIS entries of the last parse. A non-empty list is what makes ParseSmlBuffer return
        /// true and end reception.
        /// </summary>
        private List<SMLitemOBIS> _listSMLitemsOBIS = new List<SMLitemOBIS>(10);
        private byte[] _receiveBufferOld1 = new byte[1024];
        /// <summary>
        /// Receive buffer. Each read writes from index 0, so bytes from an earlier read that were
        /// not framed are replaced. Its 1024 bytes cap a single read.
        /// </summary>
        private byte[] _receiveBufferNew1 = new byte[1024];
        /// <summary>
        /// Row colours: _back_info1 for blank separator rows, _back_ok1 for decoded value rows,
        /// _back_ok2 for presence rows, _back_error1 for the no-match row.
        /// </summary>
        private Color _back_info1 = Color.WhiteSmoke;
        private Color _back_ok1 = Color.Beige;
        private Color _back_ok2 = Color.LightGreen;
        private Color _back_error1 = Color.Salmon;
        /// <summary>
        /// Hex text parsed by the TEST menu item. All spaces are removed before conversion, so some
        /// digit pairs running together does not matter.
        /// </summary>
        private string _testDaten = "1B 1B 1B 1B 1A 04 20 91 1B 1B 1B 1B01 01 01 01 76 05 A1 BD 8E 06 62 00 62 00 72 63 01 01 76 01 01 02 31 0B 0A 01 44 5A 47 00 02 82F6 98 72 62 01 65 0A 9C D2 17 62 02 63 49 18 00 76 05 A2 BD 8E 06 62 00 62 00 72 63 07 01 77 010B 0A 01 44 5A 47 00 02 82 F6 98 07 01 00 62 0A FF FF 72 62 01 65 0A 9C D2 17 73 77 07 01 00 6032 01 01 01 72 62 01 62 00 62 00 52 00 04 44 5A 47 01 77 07 01 00 60 01 00 FF 01 72 62 01 62 0062 00 52 00 0B 0A 01 44 5A 47 00 02 82 F6 98 01 77 07 01 00 01 08 00 FF 64 1C 81 04 72 62 01 6200 62 1E 52 03 64 01 1C 0B 01 01 01 63 D2 38 00 76 05 A3 BD 8E 06";
        /// <summary>
        /// Hex text searched for in the parsed body; ParseSmlBuffer labels a hit 1.8.0. Spacing and
        /// case must match BufferToString with type 0, so changing either breaks every match.
        /// </summary>
        private string _item180 = "77 07 01 00 01 08 00 FF";
        private string _item181 = "77 07 01 00 01 08 01 FF";
        private string _item182 = "77 07 01 00 01 08 02 FF";
        private string _item280 = "77 07 01 00 02 08 00 FF";
        private string _item1680 = "77 07 01 00 10 08 00 FF";

        /// <summary>
        /// Guards the receive buffer, its count and _isData1. The field is static, so every
        /// instance of this form shares one lock.
        /// </summary>
        private static readonly object _lockObject1 = new object();

        /// <summary>
        /// Only stores the language. All localised texts and the output folders are set up in Load,
        /// so nothing may use them before the form loads.
        /// </summary>
        public SMLoptokopf(int lang)
        {
            InitializeComponent();
            _language = lang;
        }

        private void SMLoptokopf_Load(object sender, EventArgs e)
        {
            // The title follows the language; any value other than 0 or 1 gets the Polish title.
            if (_language == 0) // EN: ENGLISH
            {
                Text = "SML with optical head";
            }
            else if (_language == 1) // DE: DEUTSCH
            {
                Text = "SML über Optokopf";
            }
            else // PL: polnisch
            {
                Text = "SML z głowicą optyczną";
            }

            textBoxDecoded.Dock = DockStyle.Fill;

            // Directory to store output files
            _outputFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Selvavan_Software";
            toolStripLabelTrash.Text = "";

            // The output folder sits under the user's Documents folder. If it cannot be created,
            // the error is shown, the form is closed and Load returns, so nothing further is set
            // up.
            if (!Directory.Exists(_outputFolder))
            {
                try
                {
                    Directory.CreateDirectory(_outputFolder);
                }
                catch (IOException exception)
                {
                    MessageBox.Show(exception.Message);
                    Close();
                    return;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                    Close();
                    return;
                }
            }

            // CreateDirectory does nothing when the folder already exists, so no Exists check is
            // needed here. A failure closes the form, as above.
            _outputSmlFolder = _outputFolder + "\\SML";

            try
            {
                Directory.CreateDirectory(_outputSmlFolder);
            }
            catch (IOException exception)
            {
                MessageBox.Show(exception.Message);
                Close();
                return;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                Close();
                return;
            }

            // Entries are expected to start with "COM" and the port number, since
            // listBoxCOM_SelectedIndexChanged parses them in that form.
            _listCOMports = Form1.GetSerialPortA(1);

            foreach (var port in _listCOMports)
            {
                listBoxCOM.Items.Add(port);
            }

            // Selecting the saved entry fires SelectedIndexChanged when the selection changes.
            // That handler parses the port number and enables the start button.
            if (Properties.Settings.Default.LastSelectedComPort.Length > 0)
            {
                listBoxCOM.SelectedItem = Properties.Settings.Default.LastSelectedComPort;
            }

            toolStripStatusLabel1.Text = "";
            toolStripStatusLabel2.Text = "";
            toolStripStatusLabel3.Text = "";

            // Only the values 0, 1 and 2 fill these texts.
            if (_language == 0) // EN: ENGLISH
            {
                _START = "S T A R T [F2]";
                _STOP = "S T O P [F2]";
                _ERROR = "ERROR";
                _DataReceptionHasEnded = "Data reception has ended";
                _ANZAHL_TELEGRAMME = "Number of telegrams:";
                _SAVE = "Save [F3]";
                _SML_AUSGABE_GESPEICHERT = "Received from the opto head SML data was saved in a file";
                _DataReceptionStarted = "Data reception started";
                _ErrorAtComPort = "ERROR at COM port ";
                dateiToolStripMenuItem.Text = "File";
                beendenToolStripMenuItem.Text = "Exit";
                DateiEinlesenStripMenuItem1.Text = "Open file";
                _vorhanden = "available";
                _keinPassenderObis = "no matching value found";
                _Energie = "Energy";
                _EnergieT1 = "Energy T1";
                _EnergieT2 = "Energy T2";
                _EnergieNegativ = "Energy negativ";
                _EnergieGesamt = "Energy total";
                _StartAtOnce = "Start this function at once";
            }
            else if (_language == 1) // DE: DEUTSCH
            {
                _START = "S T A R T [F2]";
                _STOP = "S T O P P [F2]";
                _ERROR = "FEHLER";
                _SAVE = "Speichern [F3]";
                _SML_AUSGABE_GESPEICHERT = "Empfangene vom Optokopf SML-Daten wurden in einer Datei gespeichert";
                _DataReceptionHasEnded = "Datenempfang wurde beendet";
                _ANZAHL_TELEGRAMME = "Anzahl der Telegramme:";
                _DataReceptionStarted = "Datenempfang gestartet";
                _ErrorAtComPort = "Fehler am COM-Port ";
                dateiToolStripMenuItem.Text = "Datei";
                beendenToolStripMenuItem.Text = "Beenden";
                DateiEinlesenStripMenuItem1.Text = "Datei öffnen";
                _vorhanden = "vorhanden";
                _keinPassenderObis = "kein passender Wert gefunden";
                _Energie = "Energie";
                _EnergieT1 = "Energie T1";
                _EnergieT2 = "Energie T2";
                _EnergieNegativ = "Energie negativ";
                _EnergieGesamt = "Energie gesamt";
                _StartAtOnce = "Diese Funktion sofort starten"; 
            }
            else if (_language == 2) // PL: polnisch
            {
                _START = "S T A R T [F2]";
                _STOP = "S T O P [F2]";
                _ERROR = "Błąd";
                _SAVE = "Zapisz plik [F3]";
                _SML_AUSGABE_GESPEICHERT = "Dane SML otrzymane z głowicy opto zostały zapisane do pliku";
                _DataReceptionHasEnded = "Odbiór danych został zakończony";
                _ANZAHL_TELEGRAMME = "Liczba telegramów:";
                _DataReceptionStarted = "Rozpoczęto odbiór danych";
                _ErrorAtComPort = "Błąd na porcie COM ";
                dateiToolStripMenuItem.Text = "Plik";
                beendenToolStripMenuItem.Text = "Exit";
                DateiEinlesenStripMenuItem1.Text = "Otwórz plik";
                _vorhanden = "dostępny";
                _keinPassenderObis = "nie znaleziono pasującej wartości";
                _Energie = "Energia";
                _EnergieT1 = "Energia T1";
                _EnergieT2 = "Energia T2";
                _EnergieNegativ = "Energia negatywna";
                _EnergieGesamt = "Energia całkowita";
                _StartAtOnce = "Uruchom tę funkcję natychmiast";
            }

            // Captions are applied after the language branches. The checkbox state restored here
            // is written back in FormClosing.
            buttonSave.Text = _SAVE;
            buttonCOMopen.Text = _START;
            speichernToolStripMenuItem.Text = _SAVE;
            checkBoxStartAtOnce.Text = _StartAtOnce;
            checkBoxStartAtOnce.Checked = Properties.Settings.Default.StartSMLfunctionAtOnce;
        }

        /// <summary>
        /// Moves bytes waiting at the port into _receiveBufferNew1 and returns _isData1. Without an
        /// open port nothing is read, and the earlier flag value is returned unchanged.
        /// </summary>
        private bool SerialDataReceived()
        {
            if (_port1 != null && _port1.IsOpen)
            {
                // The read, the count and the flag are updated together under the lock the tick
                // also takes around the buffer.
                lock (_lockObject1)
                {
                    // Check number of Received Bytes in Buffer
                    _byteCounter1 = _port1.BytesToRead;

                    if (_byteCounter1 > 0) // anything received in Serial Port
                    {
                        // A read never exceeds the buffer. For example, with 300 bytes waiting all
                        // 300 are read and the count is 300. With 1500 waiting, 1024 are read and
                        // the other 476 stay in the port for the next tick.
                        if (_byteCounter1 < _receiveBufferNew1.Length)
                        {
                            _port1.Read(_receiveBufferNew1, 0, _byteCounter1);
                            _receiveBufferNew1Count = _byteCounter1;
                        }
                        else
                        {
                            _port1.Read(_receiveBufferNew1, 0, _receiveBufferNew1.Length);
                            _receiveBufferNew1Count = _receiveBufferNew1.Length;
                        }

                        _isData1 = true;
                        // Counts this read, whether or not it holds a whole telegram.
                        _TelegramCounter++;
                    }
                }
            }
            return _isData1;
        }

        /// <summary>
        /// Formats the first len bytes of buffer as hex pairs, each followed by a space. A type
        /// below 1 keeps everything on one line. Otherwise a line break follows every type bytes:
        /// 10 bytes with type 8 give 8 pairs, a break, then 2 pairs. The pair before a break keeps
        /// its trailing space. len must not exceed the buffer length.
        /// </summary>
        public string BufferToString(byte[] buffer, int len, int type)
        {
            // The capacity is three characters per byte, two digits and a space; line breaks grow
            // it beyond that.
            var text = new StringBuilder(len * 3);

            if (type < 1) // TYPE = 0 etc: all on one line
            {
                for (var x = 0; x < len; x++)
                {
                    text.Append(string.Format(_formatX2, buffer[x]) + " ");
                }
            }
            else // break after type bytes
            {
                var newlineCount = 0;

                for (var x = 0; x < len; x++)
                {
                    text.Append(string.Format(_formatX2, buffer[x]) + " ");
                    newlineCount++;

                    if (newlineCount < type)
                    {
                        continue;
                    }

                    newlineCount = 0;
                    text.Append(Environment.NewLine);
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// Polls the port, cuts the first complete frame out of the receive buffer and parses its
        /// body. The timer is stopped at once and restarted on every path except a successful
        /// parse, so ticks never overlap. After a successful parse with closeCom set,
        /// ParseSmlBuffer has also closed the port and polling ends.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            _timer1counter++;

            // The bar steps on even ticks and wraps to 0 once it reaches its maximum.
            if (_timer1counter % 2 == 0)
            {
                if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                {
                    toolStripProgressBar1.PerformStep();
                }
                else
                {
                    toolStripProgressBar1.Value = 0;
                }
            }

            timer1.Stop();

            SerialDataReceived();

            // b receives the whole frame for display. frame collects escapes and content, while
            // body collects only the bytes between the escapes.
            var b = new byte[0];
            var frame = new List<byte>(_receiveBufferNew1Count);
            var body = new List<byte>(_receiveBufferNew1Count);

            lock (_lockObject1)
            {
                // 20 bytes or fewer are not examined; the timer is restarted to keep waiting.
                if (_isData1 && _receiveBufferNew1Count > 20) // Anything received on Serial port
                {
                    var isDataFull = false;

                    // The start escape is matched only where all eight of its bytes lie inside the
                    // count, hence i + 7 < count.
                    for (var i = 0; i + 7 < _receiveBufferNew1Count; i++)
                    {
                        if ((_receiveBufferNew1[i] == 0x1B) &&
                            (_receiveBufferNew1[i + 1] == 0x1B) &&
                            (_receiveBufferNew1[i + 2] == 0x1B) &&
                            (_receiveBufferNew1[i + 3] == 0x1B) &&
                            (_receiveBufferNew1[i + 4] == 0x01) &&
                            (_receiveBufferNew1[i + 5] == 0x01) &&
                            (_receiveBufferNew1[i + 6] == 0x01) &&
                            (_receiveBufferNew1[i + 7] == 0x01))
                        {
                            frame.Add(_receiveBufferNew1[i]);
                            frame.Add(_receiveBufferNew1[i + 1]);
                            frame.Add(_receiveBufferNew1[i + 2]);
                            frame.Add(_receiveBufferNew1[i + 3]);
                            frame.Add(_receiveBufferNew1[i + 4]);
                            frame.Add(_receiveBufferNew1[i + 5]);
                            frame.Add(_receiveBufferNew1[i + 6]);
                            frame.Add(_receiveBufferNew1[i + 7]);

                            // Skips the eight escape bytes, so body starts with the first byte
                            // after them.
                            i = i + 8;

                            // The same bound applies while searching for the end. The last seven
                            // bytes in the buffer never reach body, and without an end escape in
                            // range isDataFull stays false. For example, with a count of 100 and
                            // the start at 0, body begins at index 8 and the search stops before
                            // index 93.
                            for (; i + 7 < _receiveBufferNew1Count; i++)
                            {
                                // The end escape is 1B 1B 1B 1B 1A. Its last three bytes are
                                // copied to frame unchecked.
                                if ((_receiveBufferNew1[i] == 0x1B) &&
                                    (_receiveBufferNew1[i + 1] == 0x1B) &&
                                    (_receiveBufferNew1[i + 2] == 0x1B) &&
                                    (_receiveBufferNew1[i + 3] == 0x1B) &&
                                    (_receiveBufferNew1[i + 4] == 0x1A))
                                {
                                    // telegramm end
                                    frame.Add(_receiveBufferNew1[i]);
                                    frame.Add(_receiveBufferNew1[i + 1]);
                                    frame.Add(_receiveBufferNew1[i + 2]);
                                    frame.Add(_receiveBufferNew1[i + 3]);
                                    frame.Add(_receiveBufferNew1[i + 4]);
                                    frame.Add(_receiveBufferNew1[i + 5]);
                                    frame.Add(_receiveBufferNew1[i + 6]);
                                    frame.Add(_receiveBufferNew1[i + 7]);
                                    // Moves past the eight copied bytes of the end sequence before
                                    // leaving the inner loop.
                                    i = i + 8;
                                    isDataFull = true;
                                    break;
                                }
                                // The whole frame is kept for display, and the body between
                                // the escapes, which is what the parser receives.
                                frame.Add(_receiveBufferNew1[i]);
                                body.Add(_receiveBufferNew1[i]);

                                if (isDataFull)
                                {
                                    break;
                                }
                            }
                        }
                    }


                    // Only a frame whose end escape was found is used. Otherwise the collected
                    // bytes are discarded and the timer restarted to wait for the next read.
                    if ((frame.Count > 0) & isDataFull)
                    {
                        b = new byte[frame.Count];

                        var bb = 0;
                        foreach (var bt in frame)
                        {
                            b[bb++] = bt;
                        }

                        var bodyBuffer = new byte[body.Count];

                        bb = 0;
                        foreach (var bt in body)
                        {
                            bodyBuffer[bb++] = bt;
                        }

                        // The raw frame is shown with 8 bytes per line. This text is what Save
                        // writes, and what Open file reads back and parses again.
                        textBoxReceived.Text = BufferToString(b, b.Length, 8);

                        // Buffer state is reset before parsing, so the next read starts fresh
                        // whether or not the parse finds OBIS entries.
                        _receiveBufferNew1[0] = 0;
                        _receiveBufferNew1Count = 0;
                        _textBuffer.Clear();
                        _byteCounter1 = 0;
                        _isData1 = false;
                        // true means at least one OBIS entry was found; the port is already closed
                        // then and the timer is not restarted.
                        if (ParseSmlBuffer(bodyBuffer, true))
                        {
                            // !! STOP !!
                        }
                        else
                        {
                            // byte will not be found, try again
                            timer1.Start();
                        }
                    }
                    else
                    {
                        // start again, go on waiting
                        timer1.Start();
                    }
                }
                else
                {
                    timer1.Start(); // go on waiting for data to read on serial port input
                }
            }

            // Elapsed time since start. Minutes and hours are not padded: 65 s shows "1:05", and 1
            // h 2 min 30 s shows "1:2:30". COMclose uses the same format.
            var elapsed = _stopper.Elapsed;

            if (elapsed.Hours == 0)
            {
                if (elapsed.Seconds < 10)
                {
                    toolStripStatusLabel3.Text = elapsed.Minutes + ":0" + elapsed.Seconds;
                }
                else
                {
                    toolStripStatusLabel3.Text = elapsed.Minutes + ":" + elapsed.Seconds;
                }                
            }
            else
            {
                if (elapsed.Seconds < 10)
                {
                    toolStripStatusLabel3.Text = elapsed.Hours + ":" + elapsed.Minutes + ":0" + elapsed.Seconds;
                }
                else
                {
                    toolStripStatusLabel3.Text = elapsed.Hours + ":" + elapsed.Minutes + ":" + elapsed.Seconds;
                }                
            }
        }

        /// <summary>
        /// Decodes an SML body into a flat list of SMLitem records, shows them as text, builds OBIS
        /// entries and fills the list view. It returns true only when at least one OBIS entry was
        /// built; with closeCom set, that also closes the port. Input of 8 bytes or fewer returns
        /// false at once. Input with no OBIS entry still updates the decoded text but returns
        /// false.
        /// </summary>
        private bool ParseSmlBuffer(in byte[] b, bool closeCom)
        {
            // byte[] b has SML data from Optical Head

            if (b != null && b.Length > 8)
            {
                var decoded = new StringBuilder();

                // The list view is cleared only past 1000 rows; below that, each parse appends its
                // rows under earlier ones.
                if (listViewInfo.Items.Count > 1000)
                {
                    listViewInfo.Items.Clear();
                }

                toolStripStatusLabel2.Text = "Bytes Counter: " + b.Length;

                _listSmlLines.Clear();
                _listSMLitemsOBIS.Clear();

                // _loopCounter numbers the lists in the order they appear; the root list has
                // number 0.
                _loopCounter = 0;

                for (var k = 0; k < _loopListLen.Length; k++)
                {
                    _loopListLen[k] = 0;
                }

                // loopsStack holds the lists whose elements are still being counted.
                // loopIndexStack holds the position each nested list takes in its parent.
                var loopsStack = new Stack<SMLitem>(20);
                var loopIndexStack = new Stack<int>(20);
                var smlRecords = new List<SMLitem>(20);

                SMLitem loopItem = null;
                var itemBytes = new byte[1];
                itemBytes[0] = 0xFF;

                // Root list with a nominal length of 500 and a single 0xFF byte. Top-level records
                // hang under it, and the pop test needs a non-empty stack, so the root is never
                // left.
                var parentList = new SMLitem(7/*List Type*/, itemBytes, ref loopItem, _language)
                {
                    Length = 500,
                    ListPosition = 0,
                    LoopName = _loopCounter,
                    LoopDeep = 0
                };

                var index = 0;
                var parsing = true;
                var posList = -1;

                do
                {
                    // TL byte: bit 7 marks a second length byte, bits 4 to 6 give the type and
                    // bits 0 to 3 the length. For example, 0x76 is type 7 with length 6, and 0x62
                    // is type 6 with length 2.
                    var TL_compressed = (b[index] & 0x80) == 0x80;
                    const int type_mask = 0x70;
                    const int len_mask = 0x0F;
                    var type_tmp = (byte)((b[index] & type_mask) >> 4);
                    var len_tmp = (byte)(b[index] & len_mask);

                    if (TL_compressed)
                    {
                        // With a second byte, the length becomes the first nibble times 16 plus
                        // that whole byte: 0x83 0x02 gives 3 * 16 + 2 = 50.
                        len_tmp = (byte)(len_tmp * 16 + b[index + 1]);
                    }
                    
                    // For a list the length counts elements, not bytes. Only its TL byte or bytes
                    // are consumed, and the elements follow as separate records.
                    if (type_tmp == 7) //new Loop starts
                    {
                        // The list takes the next position in its current parent. That position is
                        // saved so counting in the parent can resume from it when the list is
                        // popped.
                        posList++;

                        loopsStack.Push(parentList);
                        loopIndexStack.Push(posList);

                        _loopCounter++;

                        if (TL_compressed)
                        {
                            itemBytes = new[] { b[index++], b[index++] };
                        }
                        else
                        {
                            itemBytes = new[] { b[index++] };
                        }

                        loopItem = new SMLitem(type_tmp, itemBytes, ref parentList, _language)
                        {
                            ListPosition = posList,
                            Length = len_tmp,
                            LoopName = _loopCounter,
                            LoopDeep = loopsStack.Count
                        };

                        // Following records become children of the new list, counted again from
                        // position 0.
                        parentList = loopItem;

                        smlRecords.Add(loopItem);

                        posList = -1;

                        if (index >= b.Length)
                        {
                            parsing = false;
                        }
                    }
                    else
                    {
                        // A length of 0 is treated as 1, so the TL byte is still consumed and
                        // index always advances.
                        if (len_tmp == 0)
                        {
                            len_tmp = 1;
                        }

                        posList++;

                        // For other types the length includes the TL byte, so itemBytes starts
                        // with it: 0x62 0x05 gives the two bytes 62 05. If the buffer ends early,
                        // the remaining bytes stay 0 and parsing stops.
                        itemBytes = new byte[len_tmp];
                        for (var j = 0; j < len_tmp; j++)
                        {
                            if (index >= b.Length)
                            {
                                parsing = false;
                                break;
                            }

                            itemBytes[j] = b[index++];
                        }

                        loopItem = new SMLitem(type_tmp, itemBytes, ref parentList, _language) { Length = len_tmp };

                        loopItem.ListPosition = posList;

                        loopItem.LoopDeep = loopsStack.Count;

                        // Every element carries its list's number; the OBIS collection below
                        // compares these numbers.
                        loopItem.LoopName = parentList.LoopName;

                        smlRecords.Add(loopItem);

                        // The element at position Length - 1 is the last of its list, so one level
                        // is popped and the position in the parent restored. For example, in a
                        // list opened by 0x72 the second element has position 1, which returns to
                        // the enclosing list.
                        if (posList >= parentList.Length - 1 && loopsStack.Count > 0)
                        {
                            parentList = loopsStack.Pop();
                            posList = loopIndexStack.Pop();
                        }

                        if (index >= b.Length)
                        {
                            parsing = false;
                        }
                    }
                } while (parsing);

                // The text holds one line per record and ends with a dashes line. The dashes line
                // is also the end marker Open file looks for.
                decoded.Clear();

                var skipNext = false;

                foreach (var record in smlRecords)
                {
                    if (skipNext)
                    {
                        skipNext = false;
                    }
                    else
                    {
                        decoded.AppendLine(record.ToString());
                    }
                }

                decoded.AppendLine("------------------");

                textBoxDecoded.Text = decoded.ToString();

                var subRecord = new List<SMLitem>(10);

                //# Search values of message body and build OBIS_Item list
                //09 01 4D 4D 44 00 01 00 00
                //07 01 00 01 08 00 FF
                //07 01 00 01 08 01 FF
                //07 01 00 01 08 02 FF
                //07 01 00 02 08 00 FF
                //07 01 00 10 08 00 FF

                var l = 0;

                while (l < smlRecords.Count)
                {
                    var record = smlRecords[l];

                    // An OBIS entry starts with a record that is the first element of a 7-element
                    // list, is of type 0, and has a length of 7, the TL byte plus six bytes. Its
                    // six bytes B[1] to B[6] must not all be 0xFF.
                    if (record.Parent.Type == 7 && record.Parent.Length == 7)
                    {
                        if (record.Type == 0 && record.Length == 7 && record.ListPosition == 0)
                        {
                            if ((record.B[1] != 0xFF) || (record.B[2] != 0xFF) || (record.B[3] != 0xFF) ||
                                (record.B[4] != 0xFF) || (record.B[5] != 0xFF) || (record.B[6] != 0xFF))
                            {
                                // Collects the records that share this parent. Records of nested
                                // lists are passed over because their parent differs. Collection
                                // stops after seven records in all, after six further siblings (j
                                // reaches Length - 1), or at a record of a list numbered before
                                // this one.
                                var thisParent = record.Parent;
                                var thisLoopID = record.LoopName;
                                var counter = 0;
                                subRecord.Add(record);
                                l++;
                                counter++;
                                var j = 0;
                                for (; l < smlRecords.Count; l++)
                                {
                                    record = smlRecords[l];

                                    if (record.Parent == thisParent)
                                    {
                                        subRecord.Add(record);
                                        j++;
                                        counter++;
                                    }

                                    if (counter > 6 || j >= thisParent.Length - 1 || record.LoopName < thisLoopID)
                                    {
                                        break;
                                    }
                                }
                                if (subRecord.Count > 0)
                                {
                                    // subRecord is reused for the next entry, so it is cleared
                                    // once the entry has been built from it.
                                    _listSMLitemsOBIS.Add(new SMLitemOBIS(subRecord, _language));
                                    subRecord.Clear();
                                }

                                // continue skips the l++ below, so the record where collection
                                // stopped is tested again at the top rather than passed over.
                                continue;
                            }
                        }
                    }
                    l++;

                }

                if (_listSMLitemsOBIS.Count > 0)
                {
                    // COMclose also disables the timer, so no further tick polls the port after
                    // this parse.
                    if (closeCom)
                    {
                        SystemSounds.Question.Play();
                        COMclose();
                    }

                    var item = new ListViewItem("");
                    item.BackColor = _back_info1;
                    listViewInfo.Items.Add(item);

                    // The presence checks search the whole body as one line of hex text. Each hit
                    // adds a green row and raises count.
                    var bufferAsHexString = BufferToString(b, b.Length, 0);
                    var count = 0;
                    
                    if (bufferAsHexString.IndexOf(_item180) > -1)
                    {
                        item = new ListViewItem("1.8.0");
                        item.SubItems.Add(_vorhanden);
                        item.SubItems.Add(_Energie);
                        item.BackColor = _back_ok2;
                        listViewInfo.Items.Add(item);
                        count++;
                    }

                    if (bufferAsHexString.IndexOf(_item181) > -1)
                    {
                        item = new ListViewItem("1.8.1")
                        {
                            BackColor = _back_ok2
                        };
                        item.SubItems.Add(_vorhanden);
                        item.SubItems.Add(_EnergieT1);
                        listViewInfo.Items.Add(item);
                        count++;
                    }

                    if (bufferAsHexString.IndexOf(_item182) > -1)
                    {
                        item = new ListViewItem("1.8.2")
                        {
                            BackColor = _back_ok2
                        };
                        item.SubItems.Add(_vorhanden);
                        item.SubItems.Add(_EnergieT2);
                        listViewInfo.Items.Add(item);
                        count++;
                    }

                    if (bufferAsHexString.IndexOf(_item280) > -1)
                    {
                        item = new ListViewItem("2.8.0")
                        {
                            BackColor = _back_ok2
                        };
                        item.SubItems.Add(_vorhanden);
                        item.SubItems.Add(_EnergieNegativ);
                        listViewInfo.Items.Add(item);
                        count++;
                    }

                    if (bufferAsHexString.IndexOf(_item1680) > -1)
                    {
                        item = new ListViewItem("16.8.0")
                        {
                            BackColor = _back_ok2
                        };
                        item.SubItems.Add(_vorhanden);
                        item.SubItems.Add(_EnergieGesamt);
                        listViewInfo.Items.Add(item);
                        count++;
                    }

                    // None of the five patterns occurs, so one red row says no matching value was
                    // found.
                    if (count == 0)
                    {
                        item = new ListViewItem("OBIS")
                        {
                            BackColor = _back_error1
                        };
                        item.SubItems.Add("");
                        item.SubItems.Add(_keinPassenderObis);
                        listViewInfo.Items.Add(item);
                    }

                    item = new ListViewItem("")
                    {
                        BackColor = _back_info1
                    };
                    listViewInfo.Items.Add(item);

                    // Only entries whose IsOK is set get a row, showing the OBIS code, value with
                    // unit, and comment.
                    foreach (var smlItem in _listSMLitemsOBIS)
                    {
                        if (smlItem.IsOK)
                        {
                            item = new ListViewItem(smlItem.Obis)
                            {
                                BackColor = _back_ok1
                            };
                            item.SubItems.Add(smlItem.WertAsText + " " + smlItem.Einheit);
                            item.SubItems.Add(smlItem.Kommentar);

                            listViewInfo.Items.Add(item);
                        }
                    }

                    // Saving becomes possible after a successful parse and is disabled again on
                    // each start.
                    buttonSave.Enabled = true;
                    speichernToolStripMenuItem.Enabled = true;
                    
                    // Focus moves to the comment box, whose text Save writes at the top of the
                    // file.
                    if (closeCom)
                    {
                        SystemSounds.Beep.Play();
                        textBoxKommentar.Focus();
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Parses the port number from the selected entry. For "COM3 (x)" the first space is at
        /// index 4, giving Substring(3, 1) = "3". For "COM12", with no space, it gives "12".
        /// </summary>
        private void listBoxCOM_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxCOM.SelectedIndex > -1)
            {
                var s = (string)listBoxCOM.SelectedItem;

                if (s.StartsWith("COM") && s.Length > 3)
                {
                    var l = s.IndexOf(" ", 1);
                    string a;

                    if (l > -1)
                    {
                        a = s.Substring(3, l - 3);
                    }
                    else
                    {
                        a = s.Substring(3);
                    }

                    // On failure the number becomes -1 and start is disabled, so the status label
                    // then shows "COM-1". An entry not starting with "COM" leaves the previous
                    // number in place.
                    if (!int.TryParse(a, out _port1COMnumber))
                    {
                        buttonCOMopen.Enabled = false;
                        _port1COMnumber = -1;
                    }
                    else
                    {
                        groupBoxCOMport.Text = "COM Port " + _port1COMnumber;
                        buttonCOMopen.Enabled = true;
                        // The full entry text is stored so Load and the refresh button can select
                        // it again.
                        Properties.Settings.Default.LastSelectedComPort = s;
                    }
                }
            }
            toolStripStatusLabel1.Text = "COM" + _port1COMnumber;
        }

        /// <summary>
        /// Starts or stops reception. The button, F2 and the Starten menu item all lead here. The
        /// caption tells which state applies: _STOP means reception is running and this call closes
        /// it.
        /// </summary>
        private void buttonCOMopen_Click(object sender, EventArgs e)
        {
            var s = "";

            if (buttonCOMopen.Text == _STOP)
            {
                COMclose();
                return;
            }

            // A second start while the port is open does nothing.
            if (_port1 != null && _port1.IsOpen)
            {
                return;
            }

            // A new SerialPort is created for each start: 9600 baud, no parity, 8 data bits, one
            // stop bit.
            if (_port1COMnumber > 0)
            {
                s = "COM" + _port1COMnumber;
                _port1 = new SerialPort(s  /*port name*/,
                    9600                   /*baud rate*/,
                    Parity.None            /*parity*/,
                    8                      /*data bits*/,
                    StopBits.One           /*stop bits*/);
            }

            // _port1 stays null when no valid number was selected, and the error only goes to the
            // status bar.
            if (_port1 == null)
            {
                if (_language == 1) // DE: DEUTSCH
                {
                    s = "FEHLER: COM Port nicht gefunden";
                }
                else if (_language == 0) // EN: ENGLISH
                {
                    s = "ERROR: COM port not found";
                }
                else // PL: polnisch
                {
                    s = "BŁĄD: Nie znaleziono portu COM";
                }

                toolStripStatusLabel1.Text = s;
                return;
            }

            try
            {
                // Receive state is cleared before opening, so no data from an earlier session
                // reaches the first tick.
                _receiveBufferNew1[0] = 0;
                _receiveBufferNew1Count = 0;
                _textBuffer.Clear();
                _byteCounter1 = 0;
                _listSMLitemsOBIS.Clear();

                _isData1 = false;
                _port1.Open();
                _port1.RtsEnable = true;
                _port1.DtrEnable = true;

                // Bytes already waiting right after opening are reported as trash and thrown away,
                // so the first tick sees only new data.
                if (_port1.BytesToRead > 0)
                {
                    toolStripLabelTrash.Text = _port1.BytesToRead + " Bytes Trash";
                    _port1.ReadExisting();
                    _port1.DiscardInBuffer();
                }
                else
                {
                    toolStripLabelTrash.Text = "";
                }

                _port1.DiscardInBuffer();
                _port1.DiscardOutBuffer();
            }
            catch (IOException exception)
            {
                s = _ERROR + ": " + exception.Message;
                toolStripStatusLabel1.Text = s;
                return;
            }
            catch (Exception exception)
            {
                s = _ERROR + ": " + exception.Message;
                toolStripStatusLabel1.Text = s;
                return;
            }

            // The stop state, cleared views and stopwatch restart apply only when the port really
            // opened.
            if (_port1.IsOpen)
            {
                buttonCOMopen.Text = _STOP;
                listViewInfo.Items.Clear();
                textBoxDecoded.Clear();
                textBoxReceived.Clear();
                toolStripStatusLabel1.Text = _DataReceptionStarted;
                toolStripStatusLabel2.Text = "";
                toolStripStatusLabel3.Text = "";
                _stopper.Restart();
                buttonCOMopen.BackColor = Color.Red;
                buttonSave.Enabled = false;
                speichernToolStripMenuItem.Enabled = false;
            }
            else
            {
                toolStripStatusLabel1.Text = _ErrorAtComPort + _port1.PortName;
            }

            // A stored period outside 21 to 1999 ms is replaced by 200.
            if (Properties.Settings.Default.TimerPeriod > 20 && Properties.Settings.Default.TimerPeriod < 2000)
            {
                timer1.Interval = Properties.Settings.Default.TimerPeriod;
            }
            else
            {
                Properties.Settings.Default.TimerPeriod = 200;
                timer1.Interval = Properties.Settings.Default.TimerPeriod;
            }

            timer1.Interval = 2000;

            // The telegram counter is reset and polling begins.
            _TelegramCounter = 0;
            timer1.Enabled = true;
            timer1.Start();
        }

        /// <summary>
        /// Stops polling and releases the port, then shows the final elapsed time and resets the
        /// start button. With no open port, as when FormClosing calls it before any start, only the
        /// timer, labels and button are reset.
        /// </summary>
        private void COMclose()
        {
            timer1.Enabled = false;

            if (_port1 != null && _port1.IsOpen)
            {
                _port1.DiscardInBuffer();
                _port1.DiscardOutBuffer();

                if (_port1.BytesToRead > 0)
                {
                    _port1.ReadExisting();
                    _port1.DiscardInBuffer();
                }

                // The port is disposed and set to null, so the next start creates a new
                // SerialPort.
                _port1.Close();
                _port1.Dispose();
                _port1 = null;
            }

            // The final elapsed time is shown before the stopwatch stops, in the same format as
            // the tick.
            var elapsed = _stopper.Elapsed;

            if (elapsed.Hours == 0)
            {
                if (elapsed.Seconds < 10)
                {
                    toolStripStatusLabel3.Text = elapsed.Minutes + ":0" + elapsed.Seconds;
                }
                else
                {
                    toolStripStatusLabel3.Text = elapsed.Minutes + ":" + elapsed.Seconds;
                }
            }
            else
            {
                if (elapsed.Seconds < 10)
                {
                    toolStripStatusLabel3.Text = elapsed.Hours + ":" + elapsed.Minutes + ":0" + elapsed.Seconds;
                }
                else
                {
                    toolStripStatusLabel3.Text = elapsed.Hours + ":" + elapsed.Minutes + ":" + elapsed.Seconds;
                }
            }

            _stopper.Stop();
            toolStripStatusLabel1.Text = _DataReceptionHasEnded;
            toolStripProgressBar1.Value = 0;
            buttonCOMopen.Text = _START;
            buttonCOMopen.BackColor = Color.Lime;
            buttonCOMopen.Enabled = true;
        }

        /// <summary>
        /// Writes one UTF-16 file per call, named SML_ plus the current time in
        /// _formatDateTimeFileName. The layout is an optional comment framed by "#" lines, a
        /// timestamp, a blank line, the list rows, "##", the received hex, "##" and the decoded
        /// text. Open file reads this layout back.
        /// </summary>
        private void speichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var fileName = _outputSmlFolder + "\\SML_" + DateTime.Now.ToString(_formatDateTimeFileName) + ".txt";

            using (var sw = new StreamWriter(fileName, false, Encoding.Unicode))
            {
                var txt = textBoxKommentar.Text.Trim();

                if (txt.Length > 0)
                {
                    sw.WriteLine("#");
                    sw.WriteLine(txt);
                    sw.WriteLine("#");
                }

                sw.WriteLine(DateTime.Now.ToString(_formatDateTimeWithSec));
                sw.WriteLine("");

                // Only rows with a value and a comment column are written. Blank separator rows
                // carry only their text and are skipped.
                foreach (ListViewItem item in listViewInfo.Items)
                {
                    if (item.SubItems.Count > 2)
                    {
                        sw.WriteLine(item.Text + " " + item.SubItems[1].Text + "     " + item.SubItems[2].Text);
                    }
                }

                sw.WriteLine("##");
                // The trimmed decoded text ends with the dashes line, so the file ends with it.
                sw.WriteLine(textBoxReceived.Text.Trim());
                sw.WriteLine("##");
                sw.WriteLine(textBoxDecoded.Text.Trim());
            }

            MessageBox.Show(this, fileName, _SML_AUSGABE_GESPEICHERT);
        }

        /// <summary>
        /// Stops polling and releases the port before closing the form. FormClosing then runs
        /// COMclose, which finds no port left.
        /// </summary>
        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;

            if (_port1 != null && _port1.IsOpen)
            {
                _port1.Close();
                _port1.Dispose();
                _port1 = null;
            }

            Close();
        }

        private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Both the button and F3 save through the menu handler.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            speichernToolStripMenuItem_Click(sender, e);
        }

        private void startenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buttonCOMopen_Click(sender, e);
        }

        /// <summary>
        /// Converts hex text to bytes two digits at a time, so "1b1a" gives 0x1B and 0x1A. The text
        /// must hold an even number of hex digits with nothing else: with an odd length the last
        /// Substring call throws, and other characters make Convert.ToByte throw.
        /// </summary>
        private byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                    .Where(x => x % 2 == 0)
                    .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                    .ToArray();
        }

        /// <summary>
        /// Parses the built-in data with closeCom false, so no port is touched. The whole text,
        /// escapes included, goes to the parser.
        /// </summary>
        private void tESTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tmp = _testDaten.Replace(" ", "");
            tmp = tmp.Replace("\r", "");
            tmp = tmp.Replace("\n", "");
            tmp = tmp.ToLower();
            var databytes = StringToByteArray(tmp);

            ParseSmlBuffer(databytes, false);
            return;
        }

        /// <summary>
        /// Lets the user pick a saved SML file, restores its comment and received hex, and parses
        /// the hex again. An image named in the file is shown beside the result.
        /// </summary>
        private void DateiEinlesenStripMenuItem1_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = _outputSmlFolder;

            if (_language == 0) // EN: ENGLISH
            {
                openFileDialog1.Filter = "SML files|SML*.TXT";
            }
            else if (_language == 1) // DE: DEUTSCH
            {
                openFileDialog1.Filter = "SML Dateien|SML*.TXT";
            }
            else // PL: polnisch
            {
                openFileDialog1.Filter = "SML pliki|SML*.TXT";
            }

            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                var kommentar = "";
                var imagefile = "";
                var endString = "------------------";
                // Flags mark sections already read. isElements counts lines, and reading ends
                // after 2000.
                var isKommentar = false;
                var receivedAsString = new StringBuilder(200);
                var isHex = false;
                var isDecoded = false;
                var isImage2 = false;
                var isElements = 0;
                var sectionLines = 0;

                using (var sr = new StreamReader(openFileDialog1.FileName))
                {
                    do
                    {
                        var line = sr.ReadLine();
                        isElements++;

                        if (line == null)
                        {
                            break;
                        }
                        
                        // The first "#" line is followed by the comment. isKommentar keeps the
                        // closing "#" from being taken as another opener.
                        if (line == "#" && !isKommentar)
                        {
                            line = sr.ReadLine();

                            if (line == null)
                            {
                                break;
                            }

                            kommentar = line;
                            isKommentar = true;
                            sectionLines = 0;
                        }

                        // The first "##" opens the hex section. Its lines are joined without
                        // separators up to the next "##", for at most about 400 lines.
                        if (line == "##" && !isHex)
                        {
                            do
                            {
                                line = sr.ReadLine();

                                if (line == null)
                                {
                                    break;
                                }

                                if (line == "##")
                                {
                                    isHex = true;
                                    sectionLines = 0;
                                    break;
                                }

                                receivedAsString.Append(line);

                                isElements++;
                                sectionLines++;

                            } while (sectionLines <= 400); // max 400 lines
                        }

                        // The "##" that ends the hex section opens the decoded section at once.
                        // Its lines are only counted, since the parse rebuilds the decoded text.
                        if (line == "##" && !isDecoded)
                        {
                            do
                            {
                                line = sr.ReadLine();

                                if (line == null)
                                {
                                    break;
                                }

                                if (line == "##")
                                {
                                    isDecoded = true;
                                    sectionLines = 0;
                                    break;
                                }

                                isElements++;
                                sectionLines++;

                            } while (sectionLines <= 400); // max 400 lines
                        }

                        // A further "##" after the decoded section opens an image section. Lines
                        // up to the dashes line are read, and the last one is kept as an image
                        // file name beside the opened file. A file written by Save has no such
                        // "##", so its decoded section runs to the end of the file and no image is
                        // named.
                        if (line == "##" && !isImage2)
                        {
                            do
                            {
                                line = sr.ReadLine();

                                if (line == null)
                                {
                                    break;
                                }

                                if (line == endString)
                                {
                                    isImage2 = true;
                                    sectionLines = 0;
                                    break;
                                }

                                imagefile = line;
                                isElements++;
                                sectionLines++;

                            } while (sectionLines <= 20); // max 20 lines
                        }

                        // Meeting the dashes line outside a section ends reading.
                        if (line != null && line == endString)
                        {
                            break;
                        }

                        if (isElements > 2000)
                        {
                            break;
                        }
                    } while (!isImage2);
                }

                textBoxReceived.Text = receivedAsString.ToString();

                textBoxKommentar.Text = kommentar;

                // The hex text is parsed only when it holds more than 10 characters.
                if (receivedAsString.Length > 10)
                {
                    listViewInfo.Items.Clear();

                    var tmp = receivedAsString.ToString().Replace(" ", "");
                    tmp = tmp.Replace("\r", "");
                    tmp = tmp.Replace("\n", "");
                    tmp = tmp.ToLower();
                    // The saved frame starts with the escape sequence; the parser takes the body
                    // that follows it, as in live reception.
                    var bodyStart = tmp.IndexOf("1b1b1b1b01010101");
                    tmp = bodyStart > -1 ? tmp.Substring(bodyStart + 16) : tmp;
                    var databytes = StringToByteArray(tmp);
                    ParseSmlBuffer(databytes, false);

                    // The image name must be longer than 5 characters and is taken relative to the
                    // opened file's folder.
                    if (imagefile != null && imagefile.Length > 5)
                    {
                        var image = System.Drawing.Image.FromFile(Path.GetDirectoryName(openFileDialog1.FileName) + "\\" + imagefile);

                        // The photo shown before is released, and with it its file.
                        pictureBox1.Image?.Dispose();
                        pictureBox1.Image = image;

                        // The EXIF orientation values 1, 3, 6 and 8 are turned upright; any other
                        // value leaves the image as loaded.
                        foreach (var prop in image.PropertyItems)
                        {
                            if (prop.Id == 0x0112) // Orientation
                            {
                                switch (BitConverter.ToInt16(prop.Value, 0))
                                {
                                    case 1:
                                        pictureBox1.Image.RotateFlip(RotateFlipType.RotateNoneFlipNone);
                                        break;
                                    case 3:
                                        pictureBox1.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                        break;
                                    case 6:
                                        pictureBox1.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        break;
                                    case 8:
                                        pictureBox1.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the checkbox state into the settings before the form closes.
        /// </summary>
        private void SMLoptokopf_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.StartSMLfunctionAtOnce = checkBoxStartAtOnce.Checked;
            // A running reception stops and its port is released.
            COMclose();
        }

        /// <summary>
        /// Rebuilds the port list and selects the last used entry again, which parses its number as
        /// in Load.
        /// </summary>
        private void buttonComRefresh_Click(object sender, EventArgs e)
        {
            listBoxCOM.Items.Clear();
            _listCOMports = Form1.GetSerialPortA(1);

            foreach (var port in _listCOMports)
            {
                listBoxCOM.Items.Add(port);
            }

            if (Properties.Settings.Default.LastSelectedComPort.Length > 0)
            {
                listBoxCOM.SelectedItem = Properties.Settings.Default.LastSelectedComPort;
            }
        }
    }
}

/*
 * Main window of a meter readout tool that drives the LorusAX library (axLorusAX1) over a serial
 * port. It opens and closes the port, reads one bus address, searches the bus by primary or by
 * secondary address, and reads out every address in the device list. These jobs run on
 * backgroundWorker1, and the flags _SucheGestartet, _SucheSecondary and _AuslesungAlleGestartet
 * pick which one runs. Results travel as SearchDevicesProgress objects through ReportProgress to
 * the UI thread, which fills listViewDevices, shows the readout as RTF and saves it as a file.
 * Found devices are kept in the slot arrays of _P, slots 1 to 250, which are saved after each job
 * and read back into the list at start. A stop request reaches the library as _Abort, which
 * AxLorusAX1_GlobalStatus copies on each library event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Management;
using LorusTask;
using System.IO;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Linq;



namespace LorusFree
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// COM port number handed to InitSerialPort. It follows numericUpDownCOM (1 to 256), is
        /// restored from the settings at load and saved on close.
        /// </summary>
        protected int _port = 1;
        /// <summary>
        /// Bus baud rate. It is set from comboBoxBaudrate and sent to the library when the port
        /// opens, or at once if the port is already open. It is also stored with each device found
        /// by a primary search.
        /// </summary>
        protected int _baudrate = 2400;
        /// <summary>
        /// Target address of the single readout. It follows numericUpDownPrimAdr (0 to 254).
        /// Starting a search or a readout-all sets it to 254 without moving the control.
        /// </summary>
        protected int _primAdr = 254;
        protected int _optoLen = 2000;
        /// <summary>
        /// Baud rate read from comboBoxBaudrateOpto; choosing the item "-1" gives -1.
        /// </summary>
        protected int _optoBaudrate = 2400;
        protected bool _COMOpened = false;
        protected bool _opto = false;
        /// <summary>
        /// Option bits built by GetOptoParameter and unpacked by SetOptoParameter: 1 PurgeCom, 2
        /// ReadCom, 4 IgnoreSendError, 8 the "00" box, 16 the 7-bit box.
        /// </summary>
        protected int _optoFlags = 0;
        /// <summary>
        /// UI language: 0 English, 1 German, 2 Polish. The library only receives 0 or 1; Polish is
        /// passed to it as 0.
        /// </summary>
        protected int _language = 0;
        /// <summary>
        /// True when the marker file exists in the output folder. It shows the search group and
        /// enables printing and the log file.
        /// </summary>
        protected bool _PremiumVersion = false;
        protected bool _LorusTaskVersion = false;
        /// <summary>
        /// Together with _SucheSecondary and _AuslesungAlleGestartet this decides which branch of
        /// backgroundWorker1_DoWork runs. RunWorkerCompleted clears the flag of the job that ran.
        /// With none set, DoWork does a single readout.
        /// </summary>
        protected bool _SucheGestartet = false;
        protected bool _SucheSecondary = false;
        /// <summary>
        /// Number of devices found by searches. It is raised on the worker thread and shown by
        /// ProgressChanged in the status bar.
        /// </summary>
        private int _anzahlGefundeneGeräte = 0;
        private readonly System.Diagnostics.Stopwatch _stopwatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// The bus library. Its fields are read right after a ReqUd2 or SelectSecAdr call to get
        /// that answer's identity number, medium, manufacturer and text. It is called from both the
        /// UI thread and the worker thread.
        /// </summary>
        public LORUSA64Lib.LorusAX axLorusAX1 = new LORUSA64Lib.LorusAX();
        private readonly System.Diagnostics.Process _myProcess = System.Diagnostics.Process.GetCurrentProcess();
        /// <summary>
        /// Root output folder, the SyvoDor_Software folder under the user's documents. The "data"
        /// and "rtf" subfolders below it are set in Form1_Load.
        /// </summary>
        private string _outputFolder = "";
        private string _outputDataFolder = "";
        private string _outputRtbFolder = "";
        public const string _appReset = "68 LL LL 68 73 PP 50 00 XX";
        private const string _sWAIT = "wait...";
        private const string _EigeneBefehleFile = "Eigene Befehle.ini";
        private const string _sFF = "FF";
        private const string _sFFFF = "FFFF";
        /// <summary>
        /// Distinct primary addresses taken from the list rows by buttonReadoutAll_Click and read
        /// one by one by the readout-all branch of DoWork.
        /// </summary>
        private readonly List<int> _listPrimAdrToReadout = new List<int>(64);
        protected bool _AuslesungAlleGestartet = false;
        private readonly Color _backColorReadoutDisabled = Color.LightGray;
        private readonly Color _backColorReadoutOK = Color.LawnGreen;
        private readonly Color _backColorReadoutFALSE = Color.LightPink;
        /// <summary>
        /// Stop request. It is set on the UI thread and read by AxLorusAX1_GlobalStatus during
        /// library calls on the worker thread. It is volatile so that the other thread sees the
        /// change.
        /// </summary>
        protected volatile bool _Abort = false;
        /// <summary>
        /// Which text buttonToggleOutput_Click showed last: true after GetText(8), false after
        /// GetText(1).
        /// </summary>
        private bool _RtfAnzeige500 = false;
        /// <summary>
        /// Start time of the running search. timer1_Tick and RunWorkerCompleted turn it into the
        /// mm:ss shown in labelTimer.
        /// </summary>
        private DateTime _dtStart;
        /// <summary>
        /// Language prefix of RTF file names: "EN ", "DE " or "PL ", set by ChangeLanguage. A
        /// readout of ID 12345678 in English is saved as "EN 12345678.rtf".
        /// </summary>
        private string FILE_PREFIX = "";
        /// <summary>
        /// Device table. Parallel arrays indexed by slot; slots 1 to 250 are used, and _listActive
        /// marks the occupied ones. It is written by the searches, read by LoadDeviceList and
        /// GetSlot, and saved with _P.Save().
        /// </summary>
        public LorusTask.Property _P;
        /// <summary>
        /// Character index in richTextBox2 where the next printed page starts. BeginPrint resets it
        /// and each PrintPage moves it on.
        /// </summary>
        private int _checkPrint;
        private readonly SecSearch ss = new SecSearch();
        /// <summary>
        /// Settings and state of the secondary search as used here: Counter of masks tried,
        /// Baudrate, MediumFilter and OnlyWithPrimAdr0.
        /// </summary>
        private readonly _Sscannen Sscannen = new _Sscannen();
        /// <summary>
        /// Result of the single readout. The worker writes it and RunWorkerCompleted reads it after
        /// the job has ended.
        /// </summary>
        protected bool _readoutOK = false;
        private List<string> _listComPorts = new List<string>(2);
        /// <summary>
        /// Count of library GlobalStatus events. timer1_Tick shows it in the status bar.
        /// </summary>
        protected int _lorusAeventCounter = 0;
        /// <summary>
        /// Whether the library writes a communication log. Only premium users can turn it on. It is
        /// taken from checkBoxEnableLogFile when a job starts and is used when the port is opened
        /// or closed.
        /// </summary>
        protected bool _LogfileEnabled = false;

        /// <summary>
        /// One poll result carried from the worker thread to ProgressChanged. Two objects count as
        /// equal, and sort, by their formatted address and ID, as ToString produces them.
        /// </summary>
        private class SearchDevicesProgress : IEquatable<SearchDevicesProgress>, IComparable<SearchDevicesProgress>
        {
            /// <summary>
            /// Defaults stand for "no answer". ProgressChanged adds a row only when ID is above -1,
            /// so a report with the default ID only updates the labels and the progress bar.
            /// </summary>
            public int PrimAdr = -1;
            public int ID = -1;
            public byte DeviceType = 0;
            public byte Generation = 0;
            public string MAN = "";
            public string Medium = "";
            public string Description = "";
            public int Baudrate = 2400;
            /// <summary>
            /// RTF text of the readout. When it is empty, ProgressChanged neither shows nor saves
            /// anything.
            /// </summary>
            public string Rtf = "";
            /// <summary>
            /// Filled only by the secondary search: InfoSecAdr holds the current mask and try,
            /// shown in labelInfo2, and Info holds the number of masks still open, shown in
            /// labelSearchSecInfo.
            /// </summary>
            public string InfoSecAdr = "";
            public string Info = "";

            public SearchDevicesProgress(int primAdr, int iD, byte deviceType, byte generation, string mAN, string medium, int baudrate, string rtf)
            {
                PrimAdr = primAdr;
                ID = iD;
                DeviceType = deviceType;
                Generation = generation;
                MAN = mAN;
                Medium = medium;
                Baudrate = baudrate;
                Rtf = rtf;
            }

            /// <summary>
            /// Used for progress reports that only name the polled address; ID stays -1.
            /// </summary>
            public SearchDevicesProgress(int primAdr)
            {
                PrimAdr = primAdr;
            }

            /// <summary>
            /// Fixed-width key: address 5 and ID 1234 give "005 00001234".
            /// </summary>
            public override string ToString()
            {
                return string.Format(_formatPrimAdr, PrimAdr) + " " + string.Format(_formatIdentno, ID);
            }

            /// <summary>
            /// Anything that is null or not a SearchDevicesProgress is unequal; otherwise the
            /// strongly typed Equals compares the ToString keys.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                SearchDevicesProgress other = obj as SearchDevicesProgress;
                if (other == null)
                {
                    return false;
                }
                return Equals(other);
            }

            /// <summary>
            /// Compares the two strings passed in, not the fields of this object.
            /// </summary>
            public int SortByNameAscending(string name1, string name2)
            {
                return name1.CompareTo(name2);
            }

            // Default comparer.
            public int CompareTo(SearchDevicesProgress comparePart)
            {
                // Because both parts of the key have fixed width, this orders by address first and
                // then by ID: "005 00001234" sorts before "012 00000001".
                return string.Compare(ToString(), comparePart.ToString());
            }

            public override int GetHashCode()
            {
                // Hashes the same key that Equals compares, so equal objects get equal hashes.
                return ToString().GetHashCode();
            }

            public bool Equals(SearchDevicesProgress other)
            {
                if (other == null)
                {
                    return false;
                }
                return (ToString().Equals(other.ToString()));
            }
        }

        /// <summary>
        /// 1234 gives "00001234". This 8-digit form is the one used in RTF file names.
        /// </summary>
        public const string _formatIdentno = "{0:#00000000}";
        /// <summary>
        /// 12345678 gives "12 345 678" and 1234 gives "00 001 234". This is the form of the ID
        /// column, so comparisons against that column must format the ID the same way.
        /// </summary>
        public const string _formatIdentnoWithBlanks = "{0:#00 000 000}";
        /// <summary>
        /// 5 gives "005". The address column holds this form, and rows are matched on it.
        /// </summary>
        public const string _formatPrimAdr = "{0:#000}";
        public const string _formatMappeAbre = "{0:#00}";
        public const string _formatCOMport = "{0:#00}";
        /// <summary>
        /// With 5 and 12 this gives "005-&gt;012".
        /// </summary>
        public const string _formatPrimAdrAltNeu = "{0:#000}->{1:#000}";
        /// <summary>
        /// Two uppercase hex digits: 10 gives "0A", 17 gives "11".
        /// </summary>
        public const string _formatHEX = "{0:X2}";
        public const string _formatDateTime = "yyyy-MM-dd HH:mm";
        public const string _formatDateTimeFileName = "yyyy-MM-dd-HHmm";
        public const string _formatDateTimeWithSec = "yyyy-MM-dd HH:mm:ss";
        public const string _formatFloat = "{0:F}";
        /// <summary>
        /// Each prefix ends in a blank, which separates it from the ID in RTF file names.
        /// </summary>
        private const string DE = "DE ";
        private const string EN = "EN ";
        private const string PL = "PL ";

        /// <summary>
        /// UI texts come in German, English and Polish triples. ChangeLanguage and the job buttons
        /// choose one according to _language.
        /// </summary>
        private const string DE_START_SEARCH = "Gerätesuche starten";
        private const string EN_START_SEARCH = "Start search for devices";
        private const string PL_START_SEARCH = "Rozpocznij wyszukiwanie urządzeń";

        private const string DE_START_SEARCH_SEC = "Gerätesuche nach sek. Adressen";
        private const string EN_START_SEARCH_SEC = "Search for devices within sec. addresses";
        private const string PL_START_SEARCH_SEC = "Wyszukiwanie urządzeń za pomoca sek. adresach";

        private const string DE_STOP_SEARCH = "Gerätesuche stoppen";
        private const string EN_STOP_SEARCH = "Stop search for devices";
        private const string PL_STOP_SEARCH = "Zatrzymaj wyszukiwanie urządzeń";

        private const string DE_WAIT = "warte...";
        private const string EN_WAIT = "wait...";
        private const string PL_WAIT = "poczekaj....";

        private const string DE_DELETE_DEVICE_LIST = "Geräteliste löschen";
        private const string EN_DELETE_DEVICE_LIST = "Delete device list";
        private const string PL_DELETE_DEVICE_LIST = "Liste skasować";

        private const string DE_START_READOUT_ALL = "Alle Geräte auslesen";
        private const string EN_START_READOUT_ALL = "Start readout from all devices";
        private const string PL_START_READOUT_ALL = "Rozpocznij wyczytanie wszystkich urządzeń";

        private const string DE_STOP_READOUT_ALL = "Auslesung stoppen";
        private const string EN_STOP_READOUT_ALL = "Stop readout";
        private const string PL_STOP_READOUT_ALL = "Zatrzymaj wyczytanie urządzeń";

        private const string DE_ENABLE_LOGFILE = "Kommunikation in Log-Datei aufzeichnen";
        private const string EN_ENABLE_LOGFILE = "Record communication in log file";
        private const string PL_ENABLE_LOGFILE = "Zapisz komunikację w pliku dziennika";

        private const string DE_ = "DE_";
        private const string EN_ = "EN_";
        private const string PL_ = "PL_";

        // context menu
        private const string DE_DELETE_SELECTED_ITEM = "Ausgewählten Eintrag entfernen";
        private const string EN_DELETE_SELECTED_ITEM = "Remove selected item";
        private const string PL_DELETE_SELECTED_ITEM = "Usuń wybrany wpis";

        private const string DE_LIST_RESET = "Farbmakierungen zurücksetzen";
        private const string EN_LIST_RESET = "Reset color markings";
        private const string PL_LIST_RESET = "Zresetuj kolorowe selekcje";

        private const string DE_EDIT_SELECTED_ITEM = "Ausgewählten Eintrag ändern";
        private const string EN_EDIT_SELECTED_ITEM = "Change the selected item";
        private const string PL_EDIT_SELECTED_ITEM = "Zmień wybrany wpis";

        // columns names
        private const string DE_500 = "Zählerstand";
        private const string EN_500 = "Meter reading";
        private const string PL_500 = "Odczyt licznika";

        private const string DE_501 = "Energie";
        private const string EN_501 = "Energy";
        private const string PL_501 = "Energia";

        private const string DE_502 = "Volumen";
        private const string EN_502 = "Volume";
        private const string PL_502 = "Objętość";

        private const string DE_503 = "Laufzeit";
        private const string EN_503 = "On time";
        private const string PL_503 = "Czas pracy";

        private const string DE_504 = "Betriebszeit";
        private const string EN_504 = "Operating time";
        private const string PL_504 = "Czas operacyjny";

        private const string DE_505 = "Leistung";
        private const string EN_505 = "Power";
        private const string PL_505 = "Moc";

        private const string DE_506 = "Durchfluss";
        private const string EN_506 = "Flow";
        private const string PL_506 = "Przepływ";

        private const string DE_507 = "Vorlauftemp.";
        private const string EN_507 = "Flow temp.";
        private const string PL_507 = "Temperatura zasilania";

        private const string DE_508 = "Rücklauftemp.";
        private const string EN_508 = "Return temp.";
        private const string PL_508 = "Temperatura powrotu";

        private const string DE_509 = "Temperaturdifferenz";
        private const string EN_509 = "Temp. difference";
        private const string PL_509 = "Różnica temperatur";

        private const string DE_510 = "Geräteuhrzeit";
        private const string EN_510 = "Device time";
        private const string PL_510 = "Czas urządzenia";

        private const string DE_511 = "Fehlercode";
        private const string EN_511 = "Error code";
        private const string PL_511 = "Kod błędu";

        private const string DE_512 = "Energie T1";
        private const string EN_512 = "Energy T1";
        private const string PL_512 = "Energia T1";

        private const string DE_513 = "Volumen T1";
        private const string EN_513 = "Volume T1";
        private const string PL_513 = "Objętość T1";

        private const string DE_514 = "Energie T2";
        private const string EN_514 = "Energy T2";
        private const string PL_514 = "Energia T2";

        private const string DE_515 = "Volumen T2";
        private const string EN_515 = "Volume T2";
        private const string PL_515 = "Objętość T2";

        private const string DE_516 = "Energie 1";
        private const string EN_516 = "Energy 1";
        private const string PL_516 = "Energia 1";

        private const string DE_517 = "Volumen 1";
        private const string EN_517 = "Volume 1";
        private const string PL_517 = "Objętość 1";

        private const string DE_518 = "Energie 2";
        private const string EN_518 = "Energy 2";
        private const string PL_518 = "Energia 2";

        private const string DE_519 = "Volumen 2";
        private const string EN_519 = "Volume 2";
        private const string PL_519 = "Objętość 2";

        private const string DE_520 = "Digitaler Eingang";
        private const string EN_520 = "Digital input";
        private const string PL_520 = "Wejście cyfrowe";

        private const string DE_521 = "Digitaler Ausgang";
        private const string EN_521 = "Digital output";
        private const string PL_521 = "Wyjście cyfrowe";

        private const string DE_522 = "Datum 1";
        private const string EN_522 = "Date 1";
        private const string PL_522 = "Data 1";

        private const string DE_523 = "Fehlermaske";
        private const string EN_523 = "Error mask";
        private const string PL_523 = "Maska błędu";

        private const string DE_DEVICE_TYPE = "Gerätetyp";
        private const string EN_DEVICE_TYPE = "Device type";
        private const string PL_DEVICE_TYPE = "Rodzaj urządzenia";
        private const string DE_TIMEPOINT = "Zeitpunkt";
        private const string EN_TIMEPOINT = "Timepoint";
        private const string PL_TIMEPOINT = "Punkt czasowy";

        private const string DE_NO = "Nr.";
        private const string EN_NO = "No.";
        private const string PL_NO = "Nr.";

        private const string DE_ADDRESS = "Adresse";
        private const string EN_ADDRESS = "Address";
        private const string PL_ADDRESS = "Adres";

        private const string DE_ID = "ID";
        private const string EN_ID = "ID";
        private const string PL_ID = "ID";

        private const string DE_STATUS = "Status";
        private const string EN_STATUS = "Status";
        private const string PL_STATUS = "Status";

        private const string DE_MAN = "MAN";
        private const string EN_MAN = "MAN";
        private const string PL_MAN = "MAN";

        private const string DE_GENERATION = "Version";
        private const string EN_GENERATION = "Generation";
        private const string PL_GENERATION = "Wersja";

        private const string DE_TYP = "Typ";
        private const string EN_TYP = "Type";
        private const string PL_TYP = "Rodzaj";

        private const string DE_DESCRIPTION = "Bezeichnung";
        private const string EN_DESCRIPTION = "Description";
        private const string PL_DESCRIPTION = "Opis";

        /// <summary>
        /// Sub-item indexes of listViewDevices. They must match the column order set in the
        /// designer and the order in which rows are built here (number, address, ID, MAN,
        /// generation, type, medium, description, baud rate).
        /// </summary>
        private const int _posNr = 0;
        private const int _posAddress = 1;
        private const int _posID = 2;
        private const int _posMAN = 3;
        private const int _posGeneration = 4;
        private const int _posDeviceType = 5;
        private const int _posDeviceTypeString = 6;
        private const int _posDescription = 7;
        private const int _posBaudrate = 8;

        /// <summary>
        /// True when mwh.dat exists next to the program. buttonOpenCOM_Click then sets bits 0x10
        /// and 0x08 in the value passed to ConfigDataFiles.
        /// </summary>
        private bool _MWhDatFile;

        /// <summary>
        /// InitializeComponent builds the controls and wires the handlers; all further setup
        /// happens in Form1_Load.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the output folders, loads the device table and checks the library version. If
        /// any folder cannot be created, or the library version does not start with
        /// Program._Version, the form closes before any control is set up.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //License aktivieren:
            axLorusAX1.LicenceCode("Unicode");
            // Each library status event passes the current _Abort to the library, which is how a
            // stop request reaches a running bus call.
            axLorusAX1.GlobalStatus += AxLorusAX1_GlobalStatus;

            // Environment.SpecialFolder.Personal is the user's documents folder.
            _outputFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SyvoDor_Software";
            // Both catch branches show the message, close the form and return, so the rest of the
            // setup never runs on a failed folder.
            if (!Directory.Exists(_outputFolder))
            {
                try
                {
                    Directory.CreateDirectory(_outputFolder);
                }
                catch (IOException exp)
                {
                    MessageBox.Show(exp.Message);
                    Close();
                    return;
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                    Close();
                    return;
                }
            }

            // Directory.CreateDirectory does nothing when the folder already exists, so no
            // existence check is needed here.
            _outputDataFolder = _outputFolder + @"\data";
            try
            {
                Directory.CreateDirectory(_outputDataFolder);
            }
            catch (IOException exp)
            {
                MessageBox.Show(exp.Message);
                Close();
                return;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Close();
                return;
            }

            // The table is read from "LORUSFREE 1.dat". If the file is missing, or it is present
            // but IsFileOK reports it unusable, an empty table named LORUSFREE, Mappe 1, is used
            // instead.
            string path = _outputDataFolder + @"\LORUSFREE 1.dat";
            if (File.Exists(path))
            {
                _P = new LorusTask.Property(path, false, "DE", _outputDataFolder, false);
                if (!_P.IsFileOK)
                {
                    _P = new LorusTask.Property("DE", _outputDataFolder);
                    _P.Number = "LORUSFREE";
                    _P.Mappe = 1;
                }
            }
            else
            {
                _P = new LorusTask.Property("DE", _outputDataFolder);
                _P.Number = "LORUSFREE";
                _P.Mappe = 1;
            }

            _outputRtbFolder = _outputFolder + @"\rtf";
            try
            {
                Directory.CreateDirectory(_outputRtbFolder);
            }
            catch (IOException exp)
            {
                MessageBox.Show(exp.Message);
                Close();
                return;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Close();
                return;
            }

            // Only the presence of the marker file decides premium mode; its contents are not
            // read.
            _PremiumVersion = File.Exists(_outputFolder + @"\p189645xa.dat");

            path = System.Windows.Forms.Application.StartupPath + @"\LorusTask.exe";
            _LorusTaskVersion = File.Exists(path);
            // The variable path is reused here to hold the library's expected location.
            _MWhDatFile = File.Exists(System.Windows.Forms.Application.StartupPath + @"\mwh.dat");

            // The language is read before the version check so that the error message can be shown
            // in German when _language is 1.
            _language = Properties.Settings.Default.Language;
            // The library version must start with Program._Version; any other version closes the
            // form.
            if (!axLorusAX1.GetLibraryVersion().StartsWith(Program._Version))
            {
                if (_language == 1)
                {
                    path = "LorusA64.dll FEHLER\r\n" + "Falsche Version: \"" + axLorusAX1.GetLibraryVersion().Substring(0, 11) + "\"\r\n" + "Erwartete Version: \"" + Program._Version + "\"\r\n" + "Bitte installieren Sie die Software erneut.";
                }
                else
                {
                    path = "LorusA64.dll ERROR\r\n" + "wrong version: \"" + axLorusAX1.GetLibraryVersion().Substring(0, 11) + "\"\r\n" + "expected version: \"" + Program._Version + "\"\r\n" + "Please reinstall the software.";
                }
                MessageBox.Show(path);
                Close();
                return;
            }

            //Optokopf über Premium-Version.
            groupBoxOpto.Visible = false;
            // The opto controls stay hidden, so the opto settings only travel between the settings
            // file and the hidden controls.
            checkBoxOpto.Visible = false;
            pREMIUMToolStripMenuItem.Visible = true;

            checkBoxOpto.Enabled = false;
            _opto = false;
            checkBoxOpto.Checked = _opto;
            // Both library paths point at the output folder, with a trailing backslash.
            path = _outputFolder + @"\";
            axLorusAX1.DocsPath = path;
            axLorusAX1.AppPath = path;

            toolStripStatusLabelCOMInfo.Text = "Open COM port first";           

            // _COMOpened is false at load, so the readout, address and search controls start
            // disabled and the COM selector starts enabled.
            EnableControls(_COMOpened);
            //Einstellungen im Optokopf.
            comboBoxBaudrate.SelectedItem = "2400";
            toolStripStatusLabelInfo.Text = "(c) " + DateTime.Today.Year.ToString() + " Ingenieurbüro Selvavan";
            Text = Text + "                           LorusA64.dll version " + axLorusAX1.GetLibraryVersion();

            numericUpDownOptoLen.Enabled = true;
            // Saved opto settings are pushed back into the hidden controls by SetOptoParameter.
            // GetOptoParameter reads them back when a job starts.
            _opto = Properties.Settings.Default.Opto;
            _optoBaudrate = Properties.Settings.Default.OptoBaudrate;
            _optoFlags = Properties.Settings.Default.OptoFlags;
            SetOptoParameter(_optoBaudrate, _optoFlags);

            _port = Properties.Settings.Default.Port;
            _primAdr = Properties.Settings.Default.BusAddress;
            _baudrate = Properties.Settings.Default.Baudrate;
            _optoLen = Properties.Settings.Default.OptoLen;
            _LogfileEnabled = Properties.Settings.Default.LogfileEnabled;

            groupBoxSearch.Visible = true;
            groupBoxSearch.Enabled = true;
            // The maximum telegram count is forced to 6 on every start and its control is hidden,
            // so the jobs always store 6.
            Properties.Settings.Default.MaxTelegrams = 6;
            numericUpDownMaxTelegrams.Value = Properties.Settings.Default.MaxTelegrams;
            numericUpDownMaxTelegrams.Visible = false;
            labelMaxTelegramms.Visible = false;

            // Without premium, logging is switched off both in the field and in the checkbox, and
            // FormClosing saves that off state.
            if (_PremiumVersion)
            {
                groupBoxSearch.Visible = true;
                buttonPrint.Enabled = true;
                printToolStripMenuItem.Enabled = true;
                checkBoxEnableLogFile.Enabled = true;
                kommunikationLoggenToolStripMenuItem.Enabled = true;
                checkBoxEnableLogFile.Checked = _LogfileEnabled;
            }
            else
            {
                groupBoxSearch.Visible = false;
                buttonPrint.Enabled = false;
                printToolStripMenuItem.Enabled = false;
                checkBoxEnableLogFile.Enabled = false;
                kommunikationLoggenToolStripMenuItem.Enabled = false;
                _LogfileEnabled = false;
                checkBoxEnableLogFile.Checked = false;
            }

            // Setting these controls raises their change handlers, which copy the values back into
            // _primAdr, _port and _baudrate. The port is still closed, so the baud-rate handler
            // sends nothing to the library.
            numericUpDownPrimAdr.Value = _primAdr;
            numericUpDownCOM.Value = _port;
            comboBoxBaudrate.SelectedItem = _baudrate.ToString();
            labelStatus.Text = "";

            // Polish (2) is not passed to the library; it gets 0 instead, while ChangeLanguage
            // still shows the form's own Polish texts.
            if (_language != 2)
            {
                axLorusAX1.Language = _language;
            }
            else
            {
                axLorusAX1.Language = 0;
            }
            ChangeLanguage(_language);
            // The start counter is only held in memory here and is written to disk by
            // Settings.Save in Form1_FormClosing.
            Properties.Settings.Default.Counter++;
            // This replaces the title set a few lines above, so the library version stays visible
            // only in the status bar.
            this.Text = "LorusFree " + Program._Version;

            // GetSerialPortA(1) yields entries such as "COM3 - USB-Serial Controller (COM3)",
            // listed in richTextBox2 in the current language.
            _listComPorts = GetSerialPortA(1);
            if (_language == 0)
            {
                if (_listComPorts.Count == 0)
                {
                    richTextBox2.AppendText(Environment.NewLine + "COM port not found!");
                }
                else
                {
                    richTextBox2.AppendText(Environment.NewLine + "The following COM ports are available:");
                    foreach (string s in _listComPorts)
                    {
                        richTextBox2.AppendText(Environment.NewLine + s);
                    }
                }
            }
            else if (_language == 1)
            {
                if (_listComPorts.Count == 0)
                {
                    richTextBox2.AppendText(Environment.NewLine + "Kein COM Port gefunden!");
                }
                else
                {
                    richTextBox2.AppendText(Environment.NewLine + "Folgende COM Ports sind verfügbar:");
                    foreach (string s in _listComPorts)
                    {
                        richTextBox2.AppendText(Environment.NewLine + s);
                    }
                }
            }
            else if (_language == 2)
            {
                if (_listComPorts.Count == 0)
                {
                    richTextBox2.AppendText(Environment.NewLine + "Brakuje COM intrfejs!");
                }
                else
                {
                    richTextBox2.AppendText(Environment.NewLine + "Liste COM interfejs:");
                    foreach (string s in _listComPorts)
                    {
                        richTextBox2.AppendText(Environment.NewLine + s);
                    }
                }
            }
            
            // Fills listViewDevices from the active slots of _P, so devices found in earlier
            // sessions show up again.
            LoadDeviceList();            
            // With this setting the SML dialog opens at once. Invoke runs the handler on the UI
            // thread before Load returns, and the handler closes the main form as soon as the
            // dialog is closed.
            if (Properties.Settings.Default.StartSMLfunctionAtOnce)
            {
                Invoke(new MethodInvoker(() =>
                {
                    sMLOptokopfToolStripMenuItem_Click(sender, e);
                }));
            }
        }
        /// <summary>
        /// Raised by the library while it works; the handler must stay short because it runs during
        /// bus calls.
        /// </summary>
        private void AxLorusAX1_GlobalStatus(int errorStatus, int progress)
        {
            axLorusAX1.Abort = _Abort;
            _lorusAeventCounter++;
        }
        private bool SaveDeviceList()
        {
            return true;
        }
        /// <summary>
        /// Builds one row per active slot of _P, in slot order and numbered from 1. The address and
        /// ID use the same formats that ProgressChanged and GetSlot compare against. Slot 0 is
        /// never read.
        /// </summary>
        private bool LoadDeviceList()
        {
            List<SearchDevicesProgress> devices = new List<SearchDevicesProgress>(32);
            for (int i=1;i<251;i++)
            {
                if (_P._listActive[i])
                {
                    SearchDevicesProgress searchDevice = new SearchDevicesProgress(_P._listPrimAdr[i]);
                    searchDevice.Baudrate = _P._listBaudrate[i];
                    searchDevice.Description = _P._listDescription[i];
                    searchDevice.DeviceType = (byte)_P._listMbusMediumInt[i];
                    searchDevice.Generation = (byte)_P._listMbusVersion[i];
                    searchDevice.ID = _P._listIdento[i];
                    searchDevice.MAN = _P._listMbusMAN[i];
                    searchDevice.Medium = _P._listMbusMediumString[i];
                    searchDevice.Rtf = "";
                    devices.Add(searchDevice);
                }
            }

            if (devices.Count > 0)
            {
                if (devices.Count > 500)
                {
                    devices.Clear();
                }
                // Row numbers are positions in this list, not slot numbers.
                int nr = 1;
                foreach (SearchDevicesProgress s in devices)
                {
                    ListViewItem item = new ListViewItem(nr.ToString());
                    item.SubItems.Add(string.Format(_formatPrimAdr, s.PrimAdr));
                    item.SubItems.Add(string.Format(_formatIdentnoWithBlanks, s.ID));
                    item.SubItems.Add(s.MAN);
                    item.SubItems.Add(s.Generation.ToString());
                    item.SubItems.Add(s.DeviceType.ToString());
                    item.SubItems.Add(s.Medium);
                    item.SubItems.Add(s.Description);
                    item.SubItems.Add(s.Baudrate.ToString());
                    listViewDevices.Items.Add(item);
                    nr++;
                }
            }
            return true;
        }
        /// <summary>
        /// Shows the library's current readout text (GetText(1)) in richTextBox2. If that text is
        /// null or empty, the box keeps its old content. For type 0 the text is also saved as
        /// "&lt;prefix&gt;&lt;ID&gt;.rtf" in the rtf folder, the file
        /// listViewDevices_SelectedIndexChanged opens.
        /// </summary>
        private void SetRTF(int type)
        {
            string rtbDisplay = axLorusAX1.GetText(1);

            if (rtbDisplay == null || rtbDisplay.Length == 0)
            {
                return;
            }
            richTextBox2.Text = "";
            richTextBox2.Rtf = rtbDisplay;

            if (type == 0)
            {
                string ident = axLorusAX1.GetIdentnrAsString();
                // Only an identity number of exactly 8 characters gives a file name; anything else
                // leaves the text shown but not saved.
                if (ident != null && ident.Length == 8)
                {
                    string path = _outputRtbFolder + @"\" + FILE_PREFIX + ident + ".rtf";
                    try
                    {
                        // Written with Encoding.Default, the same encoding
                        // listViewDevices_SelectedIndexChanged reads with. An IOException is
                        // swallowed and only loses the file; other exceptions are not caught.
                        using (StreamWriter sw = new StreamWriter(path, false, System.Text.Encoding.Default))
                        {
                            sw.Write(rtbDisplay);
                            sw.Close();
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Each language button sets the language, relabels the form and calls SetRTF(0). The
        /// library then gives the current readout in the new language, which is saved again under
        /// the new prefix.
        /// </summary>
        private void buttonEnglish_Click(object sender, EventArgs e)
        {
            _language = 0;
            axLorusAX1.Language = _language;
            ChangeLanguage(_language);
            SetRTF(0);
        }
        private void buttonGermany_Click(object sender, EventArgs e)
        {
            _language = 1;
            axLorusAX1.Language = _language;
            ChangeLanguage(_language);
            SetRTF(0);
        }
        /// <summary>
        /// Polish uses library language 0, so the readout text is the one the library gives for 0,
        /// while the labels are Polish.
        /// </summary>
        private void buttonPolski_Click(object sender, EventArgs e)
        {
            _language = 2;
            axLorusAX1.Language = 0;
            ChangeLanguage(_language);
            SetRTF(0);
        }
        /// <summary>
        /// Sets every language-dependent text for 0, 1 or 2; any other value changes nothing. The
        /// ID and MAN columns use the same text in all three languages.
        /// </summary>
        private void ChangeLanguage(int lang)
        {
            if (lang == 0)
            {
                FILE_PREFIX = EN;
                buttonReadout.Text = "Readout";
                buttonPrint.Text = "PRINT";
                printToolStripMenuItem.Text = buttonPrint.Text;
                labelBusAddress.Text = "Bus address";
                columnHeaderNr.Text = EN_NO;
                columnHeaderAddress.Text = EN_ADDRESS;
                columnHeaderID.Text = EN_ID;
                columnHeaderMAN.Text = EN_MAN;
                columnHeaderGeneration.Text = EN_GENERATION;
                columnHeaderDeviceType.Text = EN_TYP;
                columnHeaderDescription.Text = EN_DESCRIPTION;
                // The COM status text depends on _COMOpened, so a language change while connected
                // keeps the "opened" state.
                if (_COMOpened)
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " opened";
                    toolStripStatusLabelInfo.Text = "Select baudrate and primary bus address";
                    buttonOpenCOM.Text = "Close COM";
                }
                else
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " closed";
                    buttonOpenCOM.Text = "Open COM port";
                }

                buttonDeleteDeviceList.Text = EN_DELETE_DEVICE_LIST;
                listeLöschenToolStripMenuItem.Text = EN_DELETE_DEVICE_LIST;
                buttonSearch.Text = EN_START_SEARCH;
                checkBoxSearchSecAdr.Text = EN_START_SEARCH_SEC;
                buttonReadoutAll.Text = EN_START_READOUT_ALL;
                checkBoxEnableLogFile.Text = EN_ENABLE_LOGFILE;
                kommunikationLoggenToolStripMenuItem.Text = checkBoxEnableLogFile.Text;

                toolStripMenuItem1_Delete.Text = EN_DELETE_SELECTED_ITEM;
                toolStripMenuItem_DeleteAll.Text = EN_DELETE_DEVICE_LIST;
                toolStripMenuItem_Edit.Text = EN_EDIT_SELECTED_ITEM;
                toolStripMenuItem_Reset.Text = EN_LIST_RESET;
                einstellungenToolStripMenuItem.Text = "Settings";
            }
            else if (lang == 1)
            {
                FILE_PREFIX = DE;
                buttonReadout.Text = "Auslesen";
                buttonPrint.Text = "DRUCKEN";
                printToolStripMenuItem.Text = buttonPrint.Text;
                labelBusAddress.Text = "Busadresse";
                columnHeaderNr.Text = DE_NO;
                columnHeaderAddress.Text = DE_ADDRESS;
                columnHeaderID.Text = EN_ID;
                columnHeaderMAN.Text = EN_MAN;
                columnHeaderGeneration.Text = DE_GENERATION;
                columnHeaderDeviceType.Text = DE_TYP;
                columnHeaderDescription.Text = DE_DESCRIPTION;
                if (_COMOpened)
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " geöffnet";
                    toolStripStatusLabelInfo.Text = "Baudrate und primäre Busadresse auswählen!";
                    buttonOpenCOM.Text = "COM Port schliessen";
                }
                else
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " geschlossen";
                    buttonOpenCOM.Text = "COM Port öffnen";
                }
                buttonDeleteDeviceList.Text = DE_DELETE_DEVICE_LIST;
                listeLöschenToolStripMenuItem.Text = DE_DELETE_DEVICE_LIST;
                buttonSearch.Text = DE_START_SEARCH;
                checkBoxSearchSecAdr.Text = DE_START_SEARCH_SEC;
                buttonReadoutAll.Text = DE_START_READOUT_ALL;
                checkBoxEnableLogFile.Text = DE_ENABLE_LOGFILE;
                kommunikationLoggenToolStripMenuItem.Text = checkBoxEnableLogFile.Text;
                toolStripMenuItem1_Delete.Text = DE_DELETE_SELECTED_ITEM;
                toolStripMenuItem_DeleteAll.Text = DE_DELETE_DEVICE_LIST;
                toolStripMenuItem_Edit.Text = DE_EDIT_SELECTED_ITEM;
                toolStripMenuItem_Reset.Text = DE_LIST_RESET;
                einstellungenToolStripMenuItem.Text = "Einstellungen";
            }
            else if (lang == 2)
            {
                FILE_PREFIX = PL;
                buttonReadout.Text = "Wyczytaj";
                buttonPrint.Text = "DRUK";
                printToolStripMenuItem.Text = buttonPrint.Text;
                labelBusAddress.Text = "Adres licznika";
                columnHeaderNr.Text = PL_NO;
                columnHeaderAddress.Text = PL_ADDRESS;
                columnHeaderID.Text = EN_ID;
                columnHeaderMAN.Text = EN_MAN;
                columnHeaderGeneration.Text = PL_GENERATION;
                columnHeaderDeviceType.Text = PL_TYP;
                columnHeaderDescription.Text = PL_DESCRIPTION;

                if (_COMOpened)
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " otworzony";
                    toolStripStatusLabelInfo.Text = "Wybierz baudrate i adres licznika";
                    buttonOpenCOM.Text = "Zmknij COM port";
                }
                else
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " zamknięty";
                    buttonOpenCOM.Text = "Otwórz COM port";
                }
                buttonDeleteDeviceList.Text = PL_DELETE_DEVICE_LIST;
                listeLöschenToolStripMenuItem.Text = PL_DELETE_DEVICE_LIST;
                buttonSearch.Text = PL_START_SEARCH;
                checkBoxSearchSecAdr.Text = PL_START_SEARCH_SEC;
                buttonReadoutAll.Text = PL_START_READOUT_ALL;
                checkBoxEnableLogFile.Text = PL_ENABLE_LOGFILE;
                kommunikationLoggenToolStripMenuItem.Text = checkBoxEnableLogFile.Text;
                toolStripMenuItem1_Delete.Text = PL_DELETE_SELECTED_ITEM;
                toolStripMenuItem_DeleteAll.Text = PL_DELETE_DEVICE_LIST;
                toolStripMenuItem_Edit.Text = PL_EDIT_SELECTED_ITEM;
                toolStripMenuItem_Reset.Text = PL_LIST_RESET;
                einstellungenToolStripMenuItem.Text = "Ustawienia";
            }

        }
        /// <summary>
        /// The readout, address, baud rate and search controls are on only while the port is open,
        /// and the COM number control only while it is closed, so the port cannot be changed under
        /// an open connection.
        /// </summary>
        private void EnableControls(bool enable)
        {
            buttonReadout.Enabled = enable;
            numericUpDownPrimAdr.Enabled = enable;
            comboBoxBaudrate.Enabled = enable;
            buttonSearch.Enabled = enable;
            numericUpDownCOM.Enabled = !enable;
        }
        /// <summary>
        /// Lists serial ports in one of several ways chosen by type; any value outside 0 to 4
        /// behaves like 1. The result is a new list that may be empty.
        /// </summary>
        public static List<string> GetSerialPortA(int type)
        {
            List<string> ports = new List<string>();
            if (type == 0)
            {
                try
                {
                    // Type 0 returns the WMI Plug and Play entities whose caption contains "(COM",
                    // each prefixed "serial port : ". A ManagementException is shown in a message
                    // box and gives a shorter or empty list.
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_PnPEntity");
                    // Caption "USB-Serial Controller (COM7)"
                    foreach (ManagementObject entity in searcher.Get())
                    {
                        if (entity["Caption"] != null && entity["Caption"].ToString().Contains("(COM"))
                        {
                            ports.Add("serial port : " + entity["Caption"]?.ToString());
                        }
                    }
                }
                catch (ManagementException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            else if (type == 1)
            {
                // Type 1 pairs each port name with the first PnP caption containing it. COM3 with
                // caption "USB-Serial Controller (COM3)" gives "COM3 - USB-Serial Controller
                // (COM3)", and a port with no matching caption gives "COM3 - ".
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
                {
                    var portnames = SerialPort.GetPortNames();
                    var ports2 = searcher.Get().Cast<ManagementBaseObject>().ToList().Select(p => p["Caption"].ToString());

                    var portList = portnames.Select(n => n + " - " + ports2.FirstOrDefault(s => s.Contains(n))).ToList();
                    foreach (string s in portList)
                    {
                        ports.Add(s);
                    }
                }
            }
            else if (type == 2)
            {
                // Type 2 takes PnP entities whose Name contains both "USB" and "COM" and adds the
                // text of a SerialPortInfo built from each.
                ManagementClass pnpEntity = new ManagementClass("Win32_PnPEntity");
                foreach (ManagementObject entity in pnpEntity.GetInstances())
                {
                    object name = entity.GetPropertyValue("Name");
                    if (name != null && name.ToString().Contains("USB") && name.ToString().Contains("COM"))
                    {
                        SerialPortInfo port = new SerialPortInfo(entity);
                        ports.Add(port.ToString());
                    }
                }
            }
            else if (type == 3)
            {
                // Type 3 returns the bare port names, for example "COM1".
                string[] portnames = SerialPort.GetPortNames();
                foreach (string s in portnames)
                {
                    ports.Add(s);
                }
            }
            else if (type == 4)
            {
                // Type 4 joins the port names with Win32_SerialPort entries on DeviceID, so ports
                // without such an entry are left out.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort"))
                {
                    var portnames = SerialPort.GetPortNames();
                    var ports2 = searcher.Get().Cast<ManagementBaseObject>().ToList();
                    var tList = (from n in portnames
                                 join p in ports2 on n equals p["DeviceID"].ToString()
                                 select n + " - " + p["Caption"]).ToList();
                    foreach (string s in tList)
                    {
                        ports.Add(s);
                    }
                }
            }
            else
            {
                // This default branch is the same query as type 1.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
                {
                    var portnames = SerialPort.GetPortNames();
                    var ports2 = searcher.Get().Cast<ManagementBaseObject>().ToList().Select(p => p["Caption"].ToString());

                    var portList = portnames.Select(n => n + " - " + ports2.FirstOrDefault(s => s.Contains(n))).ToList();
                    foreach (string s in portList)
                    {
                        ports.Add(s);
                    }
                }
            }
            return ports;
        }
        /// <summary>
        /// Toggles the port. Closing releases it, stops the log and disables the bus jobs. Opening
        /// initialises it, starts the log, configures the library and enables the jobs. On failure
        /// it marks the COM control and lists the ports that exist. EnableControls runs last in
        /// both cases.
        /// </summary>
        private void buttonOpenCOM_Click(object sender, EventArgs e)
        {
            // Clears an error mark left by an earlier failed open.
            errorProvider1.SetError(numericUpDownCOM, "");
            if (_COMOpened)
            {
                _COMOpened = false;
                // _COMOpened is cleared before the release, so it is already false when
                // EnableControls runs at the end.
                axLorusAX1.ReleaseSerialPort();
                if (_LogfileEnabled) { 
                    axLorusAX1.StopLogFile();
                }
                buttonSearch.Enabled = false;
                buttonReadoutAll.Enabled = false;
                buttonReadoutAll.BackColor = _backColorReadoutDisabled;
                buttonReadoutAll.Invalidate();
                buttonDeleteDeviceList.Enabled = true;
                if (_language == 0)
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " closed";
                    buttonOpenCOM.Text = "Open COM port";
                }
                else if (_language == 1)
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " geschlossen";
                    buttonOpenCOM.Text = "COM Port öffnen";
                }
                else if (_language == 2)
                {
                    toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " zamknięty";
                    buttonOpenCOM.Text = "Otwórz COM port";
                }

                toolStripStatusLabelInfo.Text = "";
            }
            else
            { 
                // InitSerialPort returns whether the port could be opened; that result becomes the
                // new state.
                _COMOpened = axLorusAX1.InitSerialPort(_port);
                if (_COMOpened)
                {
                    if (_LogfileEnabled)
                    {
                        // The log starts only when logging is on at open time; checking the box
                        // later takes effect at the next open.
                        axLorusAX1.SetLogFile("mbus_log", 0x10);
                        axLorusAX1.StartLogFile(1);
                    }
                    buttonSearch.Enabled = true;                    
                    checkBoxSearchSecAdr.Enabled = true;
                    buttonReadoutAll.BackColor = _backColorReadoutOK;
                    buttonReadoutAll.Enabled = true;
                    buttonReadoutAll.Invalidate();

                    // The value sent to ConfigDataFiles comes from the PC and RC boxes: both give
                    // 0, PC only 4, RC only 2, neither 6. The first assignment of 2 is always
                    // overwritten.
                    int standardABBits = -1;
                    int faultPlausibility = 0x10;
                    int logPlausiFaultReset = -1;

                    standardABBits = 2;
                    if (checkBoxPC.Checked && checkBoxRC.Checked)
                    {
                        standardABBits = 0;
                    }
                    else if (checkBoxPC.Checked && !checkBoxRC.Checked)
                    {
                        standardABBits = 4;
                    }
                    else if (!checkBoxPC.Checked && checkBoxRC.Checked)
                    {
                        standardABBits = 2;
                    }
                    else
                    {
                        standardABBits = 6;
                    }

                    // With mwh.dat both 0x10 and 0x08 are set, otherwise both are cleared. RC only
                    // with mwh.dat gives 2 | 0x18 = 26.
                    if (_MWhDatFile)
                    {
                        standardABBits |= 0x10;
                        standardABBits |= 0x08;
                    }
                    else
                    {
                        standardABBits &= 0xFFEF;
                        standardABBits &= 0xFFF7;
                    }
                    // The baud rate is sent after the configuration because choices made while the
                    // port was closed were only kept in _baudrate.
                    axLorusAX1.ConfigDataFiles(standardABBits, faultPlausibility, logPlausiFaultReset);
                    axLorusAX1.SetBaudrate(_baudrate);
                    toolStripStatusLabelLorusAdll.Text = axLorusAX1.GetLibraryVersion();
                    if (_language == 0)
                    {
                        toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " opened";
                        toolStripStatusLabelInfo.Text = "Select baudrate and primary bus address. ";
                        buttonOpenCOM.Text = "Close COM";
                    }
                    else if (_language == 1)
                    {
                        toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " geöffnet";
                        toolStripStatusLabelInfo.Text = "Baudrate und primäre Busadresse auswählen! ";
                        buttonOpenCOM.Text = "COM Port schliessen";
                    }
                    else if (_language == 2)
                    {
                        toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " otworzony";
                        toolStripStatusLabelInfo.Text = "Wybierz baudrate i adres licznika     " + axLorusAX1.GetLibraryVersion();
                        buttonOpenCOM.Text = "Zmknij COM port";
                    }
                }
                else
                {
                    // The rich text box is cleared only when ports were found; with none found,
                    // the "not found" line is appended to what is already shown.
                    List<string> liste = GetSerialPortA(1);
                    if (_language == 0)
                    {
                        toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " ERROR";
                        toolStripStatusLabelInfo.Text = "Select another COM port!";
                        errorProvider1.SetError(numericUpDownCOM, "Error on open COM port " + _port.ToString());
                        if (liste.Count == 0)
                        {
                            richTextBox2.AppendText(Environment.NewLine + "COM port not found!");
                        }
                        else
                        {
                            richTextBox2.Clear();
                            richTextBox2.Text = "";
                            richTextBox2.AppendText(Environment.NewLine + "The following COM ports are available:");
                            foreach (string s in liste)
                            {
                                richTextBox2.AppendText(Environment.NewLine + s);
                            }
                        }
                    }
                    else if (_language == 1)
                    {
                        toolStripStatusLabelCOMInfo.Text = "COM " + _port.ToString() + " FEHLER";
                        toolStripStatusLabelInfo.Text = "Einen anderen COM port auswählen!";
                        errorProvider1.SetError(numericUpDownCOM, "Fehler beim Öffnen von COM " + _port.ToString());
                        if (liste.Count == 0)
                        {
                            richTextBox2.AppendText(Environment.NewLine + "Kein COM Port gefunden!");
                        }
                        else
                        {
                            richTextBox2.Clear();
                            richTextBox2.Text = "";
                            richTextBox2.AppendText(Environment.NewLine + "Folgende COM Ports sind verfügbar:");
                            foreach (string s in liste)
                            {
                                richTextBox2.AppendText(Environment.NewLine + s);
                            }
                        }
                    }
                    else if (_language == 2)
                    {
                        toolStripStatusLabelCOMInfo.Text = "Błąd przy COM " + _port.ToString();
                        toolStripStatusLabelInfo.Text = "Wybierz inny COM port!";
                        errorProvider1.SetError(numericUpDownCOM, "Błąd przy otwarciu COM port " + _port.ToString());

                        if (liste.Count == 0)
                        {
                            richTextBox2.AppendText(Environment.NewLine + "Brakuje COM intrfejs!");
                        }
                        else
                        {
                            richTextBox2.Clear();
                            richTextBox2.Text = "";
                            richTextBox2.AppendText(Environment.NewLine + "Liste COM interfejs:");
                            foreach (string s in liste)
                            {
                                richTextBox2.AppendText(Environment.NewLine + s);
                            }
                        }
                    }
                }
            }
            // Enables or disables the controls according to whether the port is now open.
            EnableControls(_COMOpened);
        }
        /// <summary>
        /// Starts a single readout of _primAdr on the worker. It locks the language, port and job
        /// buttons, which RunWorkerCompleted enables again.
        /// </summary>
        private void buttonReadout_Click(object sender, EventArgs e)
        {
            richTextBox2.Visible = true;
            listBox1.Visible = false;

            buttonEnglish.Enabled = false;
            buttonGermany.Enabled = false;
            buttonPolski.Enabled = false;
            toolStripStatusLabelInfo.Text = "....";
            buttonReadout.Enabled = false;
            buttonOpenCOM.Enabled = false;
            buttonSearch.Enabled = false;
            // Cleared first, so a readout that throws or is cancelled is not reported as
            // successful.
            _readoutOK = false;
            if (_PremiumVersion)
            {
                _LogfileEnabled = checkBoxEnableLogFile.Checked;
            }
            buttonSearch.Enabled = false;
            buttonDeleteDeviceList.Enabled = false;
            buttonReadoutAll.Enabled = false;
            // The hidden MaxTelegrams control is copied into the settings before each job.
            Properties.Settings.Default.MaxTelegrams = (int)numericUpDownMaxTelegrams.Value;           
            // Opto parameters are read from their controls only when opto mode is on; otherwise
            // the values loaded at start are kept.
            if (_opto)
            {
                _optoLen = (int)numericUpDownOptoLen.Value;
                _optoFlags = GetOptoParameter(out _optoBaudrate);
            }

            // With this flag false and no search flagged, DoWork takes the single-readout branch.
            _AuslesungAlleGestartet = false;
            backgroundWorker1.RunWorkerAsync();
        }
        /// <summary>
        /// The control allows 0 to 254, so _primAdr stays in that range.
        /// </summary>
        private void numericUpDownPrimAdr_ValueChanged(object sender, EventArgs e)
        {
            _primAdr = (int)numericUpDownPrimAdr.Value;
        }
        /// <summary>
        /// The items are fixed numeric strings ("300", "2400", "9600"), so int.Parse succeeds once
        /// an item is selected. The library gets the new rate at once only while the port is open;
        /// otherwise it gets it when the port opens.
        /// </summary>
        private void comboBoxBaudrate_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selected = (string)comboBoxBaudrate.SelectedItem;
            _baudrate = int.Parse(selected);
            if (_COMOpened)
            { 
                axLorusAX1.SetBaudrate(_baudrate);
            }
        }
        /// <summary>
        /// Takes effect at the next open, because EnableControls disables this control while the
        /// port is open.
        /// </summary>
        private void numericUpDownCOM_ValueChanged(object sender, EventArgs e)
        {
            _port = (int)numericUpDownCOM.Value;
        }
        /// <summary>
        /// Increments i, which the caller sees through ref, and returns u and the new i wrapped in
        /// quotes after a quoted tab. With u = "A" and i = 0, i becomes 1 and the result is
        /// "\"\t\"A1\"".
        /// </summary>
        private string gtgug(string u, ref int i)
        {
            i++;
            return "\"\t\"" + u + i.ToString() + "\"";
        }
        /// <summary>
        /// Packs the opto checkboxes into flag bits and parses the selected baud rate, which needs
        /// an item selected in comboBoxBaudrateOpto. PurgeCom and the 7-bit box give 1 + 16 = 17,
        /// shown in labelOptoFlags as "11".
        /// </summary>
        private int GetOptoParameter(out int baudrate)
        {
            string selected = (string)comboBoxBaudrateOpto.SelectedItem;
            if (selected.Length > 0)
            {
                baudrate = int.Parse(selected);
            }
            else
            {
                baudrate = -1;
            }

            int flag = 0;
            if (checkBoxOptoPurgeCom.Checked)
            {
                flag += 1;
            }
            if (checkBoxOptoReadCom.Checked)
            {
                flag += 2;
            }
            if (checkBoxOptoIgnoreSendError.Checked)
            {
                flag += 4;
            }
            if (checkBoxOpto00.Checked)
            {
                flag += 8;
            }
            if (checkBoxOpto7.Checked)
            {
                flag += 16;
            }
            labelOptoFlags.Text = string.Format(_formatHEX, flag);
            return flag;
        }
        /// <summary>
        /// Reverse of GetOptoParameter: flags 17 ticks PurgeCom and the 7-bit box and clears the
        /// others.
        /// </summary>
        private void SetOptoParameter(int baudrate, int flags)
        {
            comboBoxBaudrateOpto.SelectedItem = baudrate.ToString();
            checkBoxOptoPurgeCom.Checked = (flags & 1) == 1;
            checkBoxOptoReadCom.Checked = (flags & 2) == 2;
            checkBoxOptoIgnoreSendError.Checked = (flags & 4) == 4;
            checkBoxOpto00.Checked = (flags & 8) == 8;
            checkBoxOpto7.Checked = (flags & 16) == 16;
        }
        /// <summary>
        /// Current culture's decimal separator, for example "," under German settings.
        /// </summary>
        private string DecimalPointCharacter()
        {
            return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }
        /// <summary>
        /// Turns a number text into a text with a fixed count of decimals. It swaps the decimal
        /// mark, applies the multiplier and, when convertToRTH names a unit, a unit factor, then
        /// cuts or pads the decimals to anzahlNachkomma. Null or blank input gives "".
        /// </summary>
        private string GetZahlenWert(string wertAlt, string dezPointAlt, string dezPointNeu, int anzahlNachkomma, string convertToRTH, double multiplikator)
        {
            string wert = "";

            if (wertAlt == null || wertAlt.Length == 0)
            {
                return wert;
            }
            wertAlt = wertAlt.Trim();
            double dbl = 0.0;
            if (wertAlt.Length == 0)
            {
                return wert;
            }
            // All occurrences of the old mark are replaced, so a value that uses the old mark as a
            // thousands separator too is changed there as well.
            wert = wertAlt.Replace(dezPointAlt, dezPointNeu);

            // With a unit named, the text is parsed in the current culture; text that does not
            // parse gives "" at once.
            if (convertToRTH.Length > 0)
            {
                if (double.TryParse(wert, out dbl))
                {
                    // A multiplier of 0 is treated as "no scaling".
                    if (multiplikator != 0.0)
                    {
                        dbl *= multiplikator;
                    }

                    // Each listed unit multiplies by its own fixed factor. "°C" maps 20 to 20 * 9
                    // / 5 + 32 = 68, "K" maps 10 to 18, and any unit not listed gives 0.
                    if (convertToRTH == "MWh")
                    {
                        dbl *= 284.345136094;
                    }
                    else if (convertToRTH == "kWh")
                    {
                        dbl *= 0.284345136094;
                    }
                    else if (convertToRTH == "kW")
                    {
                        dbl *= 0.284345136094;
                    }
                    else if (convertToRTH == "W")
                    {
                        dbl *= 0.000284345136094;
                    }
                    else if (convertToRTH == "m³/h")
                    {
                        dbl *= 4.402868;
                    }
                    else if (convertToRTH == "l/h")
                    {
                        dbl *= 0.004402868;
                    }
                    else if (convertToRTH == "m³")
                    {
                        dbl *= 264.1704670890488;
                    }
                    else if (convertToRTH == "l")
                    {
                        dbl *= 0.26417046708904884;
                    }
                    else if (convertToRTH == "°C")
                    {
                        dbl = dbl * 9.0 / 5.0 + 32.0;
                    }
                    else if (convertToRTH == "K")
                    {
                        dbl = dbl * 9.0 / 5.0;
                    }
                    else
                    {
                        dbl = 0.0;
                    }
                    // The "G" format uses the current culture's decimal mark, which the padding
                    // below looks for as dezPointNeu.
                    wert = dbl.ToString("G");
                }
                else
                {
                    wert = "";
                    return wert;
                }
            }
            else
            {
                // Without a unit, unparsable text becomes "0". Parsable text is changed only when
                // the multiplier is neither 0 nor 1; otherwise the swapped text is kept as it was.
                if (!double.TryParse(wert, out dbl))
                {
                    wert = "0";
                }
                else
                {
                    if (multiplikator != 0 && multiplikator != 1)
                    {
                        dbl *= multiplikator;
                        wert = dbl.ToString();
                    }
                }
            }

            // No decimal mark, or one at the very end (which is dropped), means the decimals are
            // added from scratch. A count above 6 falls back to 2 places.
            int punkt = wert.IndexOf(dezPointNeu);
            if (punkt == -1 || punkt == (wert.Length - 1))
            {
                if (punkt == (wert.Length - 1))
                {
                    wert = wert.Substring(0, punkt);
                }
                switch (anzahlNachkomma)
                {
                    case 0:

                        break;

                    case 1:
                        wert = wert + dezPointNeu + "0";
                        break;

                    case 2:
                        wert = wert + dezPointNeu + "00";
                        break;

                    case 3:
                        wert = wert + dezPointNeu + "000";
                        break;

                    case 4:
                        wert = wert + dezPointNeu + "0000";
                        break;

                    case 5:
                        wert = wert + dezPointNeu + "00000";
                        break;

                    case 6:
                        wert = wert + dezPointNeu + "000000";
                        break;

                    default:
                        wert = wert + dezPointNeu + "00";
                        break;
                }
            }
            else
            {
                // Extra decimals are cut off, not rounded, and missing ones are padded with zeros.
                // With "," as dezPointNeu, "3,14159" with 2 places gives "3,14" and "12,5" with 3
                // places gives "12,500".
                string nachkomma = wert.Substring(punkt + 1);
                int anzahlNachkommaVorhanden = nachkomma.Length;
                if (anzahlNachkommaVorhanden > anzahlNachkomma)
                {
                    nachkomma = nachkomma.Substring(0, anzahlNachkomma);
                    wert = wert.Substring(0, punkt + 1) + nachkomma;
                    anzahlNachkommaVorhanden = nachkomma.Length;
                }
                for (int i = 0; i < anzahlNachkomma; i++)
                {
                    if (i >= anzahlNachkommaVorhanden)
                    {
                        wert += "0";
                    }
                }
            }
            return wert;
        }
        /// <summary>
        /// Reads the Windows product id from the registry.
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceId()
        {
            string deviceId = string.Empty;

            try
            {
                // A missing key or value causes a NullReferenceException, which ends in the catch
                // as well.
                Microsoft.Win32.RegistryKey rkey_HLM = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey rkey_SubK = rkey_HLM.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", false);
                deviceId = rkey_SubK.GetValue("ProductId").ToString();
            }
            catch (Exception ex)
            {
                // Callers always get a string: the product id, or "Error message " followed by the
                // exception text.
                deviceId = string.Format("Error message " + ex.Message);
            }
            return deviceId;
        }

        /// <summary>
        /// Runs the job that the flags name: the search by primary or secondary address, the
        /// readout of all listed addresses, or else the single readout at _primAdr.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // Cleared at every job start so that an earlier stop request does not end the new job
            // at its first library event.
            _Abort = false;
            if (_SucheGestartet && _SucheSecondary)
            {
                // The secondary search restarts its mask counter and uses the form's baud rate,
                // narrowed to short.
                Sscannen.Counter = 0;
                Sscannen.Baudrate = (short)_baudrate;
                SearchSecX(ref axLorusAX1, ref worker);
            }
            else if (_SucheGestartet)
            {
                // The primary search polls addresses 0 to 250 and stops early when CancelAsync has
                // been called.
                for (int adr = 0; adr < 251 && !worker.CancellationPending; adr++)
                {
                    // Reported before each poll so the UI shows the current address even when no
                    // device answers.
                    worker.ReportProgress(0, new SearchDevicesProgress(adr));
                    if (!axLorusAX1.ReqUd2(adr))
                    {
                        continue;
                    }
                    // Checks _P for this identity number. The loop stops at the first slot holding
                    // it, and slot is the first free slot seen up to then, so a new device goes
                    // into the lowest free slot.
                    int identno = axLorusAX1.GetIdentnrAsLong();
                    int slot = -1;
                    bool isNew = true;
                    for (int i = 1; i < 251 && isNew; i++)
                    {
                        if (slot == -1 && !_P._listActive[i])
                        {
                            slot = i;
                        }
                        isNew = _P._listIdento[i] != identno;
                    }
                    // A known ID, or a full table, leaves _P unchanged, but the device is still
                    // counted and reported.
                    if (isNew && slot > -1)
                    {
                        _P._listActive[slot] = true;
                        _P._listIdento[slot] = identno;
                        _P._listBaudrate[slot] = _baudrate;
                        _P._listPrimAdr[slot] = adr;
                        _P._listMbusMAN[slot] = axLorusAX1.GetManufrAsString();
                        _P._listMbusMediumInt[slot] = axLorusAX1.GetMediumAsLong();
                        _P._listMbusMediumString[slot] = axLorusAX1.GetMediumAsString();
                        _P._listMbusVersion[slot] = axLorusAX1.GetVersion();
                        _P._listSerial[slot] = axLorusAX1.GetFabricnoAsLong();
                        _P._listDescription[slot] = "";
                        _P._listSecondaryAddressingMode[slot] = false;
                    }
                    _anzahlGefundeneGeräte++;
                    // Report 1 carries the full answer and its RTF, so ProgressChanged saves the
                    // file and adds or marks the row.
                    worker.ReportProgress(1, new SearchDevicesProgress(adr, identno, (byte)axLorusAX1.GetMediumAsLong(), (byte)axLorusAX1.GetVersion(),
                                          axLorusAX1.GetManufrAsString(), axLorusAX1.GetMediumAsString(), _baudrate, axLorusAX1.GetText(1)));
                }
            }
            else if (_AuslesungAlleGestartet)
            {
                // Polls each listed address once. Report 1 means the device answered and report 2
                // means it did not; ProgressChanged colours the matching row green or pink.
                foreach (int adr in _listPrimAdrToReadout)
                {
                    if (worker.CancellationPending)
                    {
                        break;
                    }
                    if (axLorusAX1.ReqUd2(adr))
                    {
                        worker.ReportProgress(1, new SearchDevicesProgress(adr, axLorusAX1.GetIdentnrAsLong(), (byte)axLorusAX1.GetMediumAsLong(), (byte)axLorusAX1.GetVersion(),
                                              axLorusAX1.GetManufrAsString(), axLorusAX1.GetMediumAsString(), _baudrate, axLorusAX1.GetText(1)));
                    }
                    else
                    {
                        worker.ReportProgress(2, new SearchDevicesProgress(adr));
                    }
                }
            }
            else
            {
                // The single readout reports no progress; RunWorkerCompleted reads the result from
                // _readoutOK and the library.
                _readoutOK = axLorusAX1.ReqUd2(_primAdr);
            }
        }

        /// <summary>
        /// Runs on the UI thread for every ReportProgress. Code 0 and code 11 only update the
        /// labels and the bar. Code 1 shows and saves the RTF and adds or marks a row. Code 2 marks
        /// a known row as failed.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                SearchDevicesProgress pr = (SearchDevicesProgress)e.UserState;
                // During a secondary search the label shows the current mask, otherwise the polled
                // address such as "005".
                if (_SucheSecondary)
                {
                    labelInfo2.Text = pr.InfoSecAdr;
                }
                else
                {
                    labelInfo2.Text = string.Format(_formatPrimAdr, pr.PrimAdr);
                }
                labelSearchSecInfo.Text = pr.Info;
                toolStripStatusLabelDevicesCounter.Text = _anzahlGefundeneGeräte.ToString();
                int id = pr.ID;
                // The bar steps once per report and wraps to 0 at its maximum instead of stopping
                // there.
                if (toolStripProgressBar1.Value >= toolStripProgressBar1.Maximum)
                {
                    toolStripProgressBar1.Value = 0;
                }
                else
                {
                    toolStripProgressBar1.PerformStep();
                }

                bool exists = false;
                ListViewItem found = null;

                // The readout is only shown and saved as "<language prefix><8-digit ID>.rtf" when
                // an identity number and RTF text are both present, under the name that
                // listViewDevices_SelectedIndexChanged looks up.
                if (id > -1 && pr.Rtf != null && pr.Rtf.Length > 0)
                {
                    richTextBox2.Text = "";
                    richTextBox2.Rtf = pr.Rtf;
                    if (pr.ID > -1)
                    {

                        string path = _outputRtbFolder + @"\" + FILE_PREFIX + string.Format(_formatIdentno, pr.ID) + ".rtf";
                        try
                        {
                            using (StreamWriter sw = new StreamWriter(path, false, System.Text.Encoding.Default))
                            {
                                sw.Write(pr.Rtf);
                            }
                        }
                        catch (IOException)
                        {

                        }
                    }
                }

                // Rows are matched by their formatted primary address, and during a search by the
                // ID as well, as devices that a search finds may share an address.
                if (e.ProgressPercentage == 1)
                {
                    foreach (ListViewItem item in listViewDevices.Items)
                    {
                        if (item.SubItems[_posAddress].Text == string.Format(_formatPrimAdr, pr.PrimAdr)
                            && (!_SucheGestartet || item.SubItems[_posID].Text == string.Format(_formatIdentnoWithBlanks, pr.ID)))
                        {
                            exists = true;
                            found = item;
                            break;
                        }
                    }
                }
                else if (e.ProgressPercentage == 2)
                {
                    foreach (ListViewItem item in listViewDevices.Items)
                    {
                        if (item.SubItems[_posAddress].Text == string.Format(_formatPrimAdr, pr.PrimAdr))
                        {
                            exists = true;
                            found = item;
                            break;
                        }
                    }
                }
                // A row is added only for a report with an ID, and only when no matching row
                // exists. New rows are numbered after the last row and start green.
                if (!exists && pr.ID > -1)
                {
                    int rowno = listViewDevices.Items.Count + 1;
                    ListViewItem item = new ListViewItem(rowno.ToString());
                    item.SubItems.Add(string.Format(_formatPrimAdr, pr.PrimAdr));
                    item.SubItems.Add(string.Format(_formatIdentnoWithBlanks, id));
                    item.SubItems.Add(pr.MAN);
                    item.SubItems.Add(pr.Generation.ToString());
                    item.SubItems.Add(pr.DeviceType.ToString());
                    // The medium text is encoded with Encoding.Default and decoded again as UTF-16
                    // before it is shown.
                    var bytes = System.Text.Encoding.Default.GetBytes(pr.Medium);
                    var unicodeBytes = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.Unicode, bytes);
                    var chars = new char[System.Text.Encoding.Unicode.GetCharCount(unicodeBytes, 0, unicodeBytes.Length)];
                    System.Text.Encoding.Unicode.GetChars(unicodeBytes, 0, unicodeBytes.Length, chars, 0);
                    item.SubItems.Add(new string(chars));
                    item.SubItems.Add(pr.Description);
                    item.SubItems.Add(pr.Baudrate.ToString());
                    listViewDevices.Items.Add(item);

                    item.BackColor = _backColorReadoutOK;
                }
                else if (e.ProgressPercentage == 1 && found != null)
                {
                    // Report 1 on an existing row marks it green, and report 2 marks it pink
                    // (_backColorReadoutFALSE); Invalidate repaints the list.
                    found.BackColor = _backColorReadoutOK;
                    listViewDevices.Invalidate();
                }
                else if (e.ProgressPercentage == 2 && found != null)
                {
                    found.BackColor = _backColorReadoutFALSE;
                    listViewDevices.Invalidate();
                }
            }
            return;
        }
        /// <summary>
        /// Runs on the UI thread after any job. It stops the timer, enables the common buttons
        /// again, clears the flag of the job that ran and, after a single readout, shows the
        /// result. _P is saved in every case.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timer1.Enabled = false;
            // Elapsed time since _dtStart as minutes and seconds, for example 125 s gives "02:05".
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - _dtStart.Ticks);
            labelTimer.Text = ts.ToString("mm") + ":" + ts.ToString("ss");
            toolStripStatusLabelLorusAdll.Text = axLorusAX1.GetLibraryVersion();
            toolStripStatusLabelLorusAdll.Invalidate();
            buttonEnglish.Enabled = true;
            buttonGermany.Enabled = true;
            buttonPolski.Enabled = true;
            buttonReadout.Enabled = true;
            buttonOpenCOM.Enabled = true;
            buttonDeleteDeviceList.Enabled = true;

            // Restores the start text of the button that had shown the stop text during the job.
            if (_SucheGestartet)
            {
                _SucheGestartet = false;
                toolStripProgressBar1.Value = 0;                
                switch (_language)
                {
                    case 0:
                        buttonSearch.Text = EN_START_SEARCH;
                        break;

                    case 1:
                        buttonSearch.Text = DE_START_SEARCH;
                        break;

                    case 2:
                        buttonSearch.Text = PL_START_SEARCH;
                        break;
                }
                buttonSearch.Enabled = true;
                buttonReadoutAll.Enabled = true;   
            }
            else if (_AuslesungAlleGestartet)
            {
                _AuslesungAlleGestartet = false;
                toolStripProgressBar1.Value = 0;                
                switch (_language)
                {
                    case 0:
                        buttonReadoutAll.Text = EN_START_READOUT_ALL;
                        break;

                    case 1:
                        buttonReadoutAll.Text = DE_START_READOUT_ALL;
                        break;

                    case 2:
                        buttonReadoutAll.Text = PL_START_READOUT_ALL;
                        break;
                }
                buttonSearch.Enabled = true;
                buttonReadoutAll.Enabled = true;
            }
            else
            {
                // Shows the readout and saves it as RTF, the same way a language change does.
                SetRTF(0);
                if (_readoutOK)
                {
                    if (_language == 0)
                    {
                        toolStripStatusLabelInfo.Text = "Readout successful";
                    }
                    else if (_language == 1)
                    {
                        toolStripStatusLabelInfo.Text = "Auslesung erfolgreich";
                    }
                    else if (_language == 2)
                    {
                        toolStripStatusLabelInfo.Text = "Odczyt licznika udany";
                    }
                    // A row is added only when no row has this ID in the spaced ID format,
                    // whatever its address.
                    int ident = axLorusAX1.GetIdentnrAsLong();
                    bool exists = false;
                    foreach (ListViewItem item in listViewDevices.Items)
                    {
                        if (item.SubItems[_posID].Text == string.Format(_formatIdentnoWithBlanks, ident))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        int rowno = listViewDevices.Items.Count + 1;
                        ListViewItem item = new ListViewItem(rowno.ToString());
                        item.SubItems.Add(string.Format(_formatPrimAdr, axLorusAX1.GetAddress()));
                        item.SubItems.Add(string.Format(_formatIdentnoWithBlanks, ident));
                        item.SubItems.Add(axLorusAX1.GetManufrAsString());
                        // Here version and medium are shown as two hex digits (10 gives "0A"),
                        // while the search rows show them in decimal.
                        item.SubItems.Add(string.Format(_formatHEX, axLorusAX1.GetVersion()));
                        item.SubItems.Add(string.Format(_formatHEX, axLorusAX1.GetMediumAsLong()));
                        var bytes = System.Text.Encoding.Default.GetBytes(axLorusAX1.GetMediumAsString());
                        var unicodeBytes = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.Unicode, bytes);
                        var chars = new char[System.Text.Encoding.Unicode.GetCharCount(unicodeBytes, 0, unicodeBytes.Length)];
                        System.Text.Encoding.Unicode.GetChars(unicodeBytes, 0, unicodeBytes.Length, chars, 0);
                        item.SubItems.Add(new string(chars));
                        item.SubItems.Add("");
                        item.SubItems.Add(_baudrate.ToString());
                        listViewDevices.Items.Add(item);
                    }
                }
                else
                {
                    if (_language == 0)
                    {
                        toolStripStatusLabelInfo.Text = "Readout failed";
                    }
                    else if (_language == 1)
                    {
                        toolStripStatusLabelInfo.Text = "Fehler bei der Auslesung";
                    }
                    else if (_language == 2)
                    {
                        toolStripStatusLabelInfo.Text = "Błąd przy odczycie licznika";
                    }
                }
                buttonSearch.Enabled = true;
                buttonReadoutAll.Enabled = true;
            }
            // Saving after every job keeps search results on disk even if the program ends
            // abnormally later.
            _P.Save();
        }

        /// <summary>
        /// The checkbox is shown disabled at load, so _opto keeps its saved value and only decides
        /// whether the opto group is enabled.
        /// </summary>
        private void checkBoxOpto_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxOpto.Enabled)
            {
                _opto = checkBoxOpto.Checked;
            }
            groupBoxOpto.Enabled = _opto;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_LogfileEnabled)
            {
                axLorusAX1.StopLogFile();
            }
            // Aborts a running job and gives it two chances, each followed by a 4 s wait, to stop
            // before the port is released. The UI thread is blocked meanwhile, so worker progress
            // and completion events cannot run during the wait.
            if (backgroundWorker1.IsBusy)
            {
                _Abort = true;
                backgroundWorker1.CancelAsync();
                System.Threading.Thread.Sleep(4000);
                backgroundWorker1.CancelAsync();
                System.Threading.Thread.Sleep(4000);
            }
            if (_COMOpened)
            {
                _COMOpened = false;
                axLorusAX1.ReleaseSerialPort();
            }

            // The current field values go into the settings; Save writes them together with the
            // start counter raised in Form1_Load.
            Properties.Settings.Default.Port = _port;
            Properties.Settings.Default.BusAddress = _primAdr;
            Properties.Settings.Default.Baudrate = _baudrate;
            Properties.Settings.Default.Opto = _opto;
            Properties.Settings.Default.Language = _language;
            Properties.Settings.Default.OptoLen = _optoLen; 
            Properties.Settings.Default.OptoBaudrate = _optoBaudrate;
            Properties.Settings.Default.OptoFlags = _optoFlags;
            
            // Logging is never saved as on without premium.
            if (!_PremiumVersion)
            {
                _LogfileEnabled = false;
            }
            Properties.Settings.Default.LogfileEnabled = _LogfileEnabled;
            Properties.Settings.Default.Save();
            SaveDeviceList();
            _P.Save();
        }

        private void buttonInfo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows page setup and then the printer dialog; printing starts only when both are
        /// confirmed. The button stays disabled until EndPrint. The Print menu item uses this
        /// handler too.
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            DialogResult result = pageSetupDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                result = printDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    printDocument1.DefaultPageSettings = this.pageSetupDialog1.PageSettings;
                    printDocument1.PrinterSettings = this.printDialog1.PrinterSettings;
                    buttonPrint.Enabled = false;
                    printDocument1.Print();
                }
            }
        }

        /// <summary>
        /// Prints richTextBox2 page by page from _checkPrint. Pages keep coming until the returned
        /// index reaches the end of the text.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Print the content of RichTextBox. Store the return value and pass it to the next call of the NextPageChar method.
            _checkPrint = richTextBox2.Print(_checkPrint, richTextBox2.TextLength, e);
            // Check for more pages.
            if (_checkPrint < richTextBox2.TextLength)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            // Start at the beginning of the text.
            _checkPrint = 0;
            return;
        }

        /// <summary>
        /// Re-enables the button that buttonPrint_Click disabled, once the whole document has been
        /// printed.
        /// </summary>
        private void printDocument1_EndPrint(object sender, PrintEventArgs e)
        {
            buttonPrint.Enabled = true;
        }

        /// <summary>
        /// Lists counter 500 with its unit for device units 0 to 3, then the full descriptions of
        /// counters 1 up to one below GetCountersNumber(), in listBox1 in place of the rich text
        /// box.
        /// </summary>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            richTextBox2.Visible = false;
            listBox1.Visible = true;
            listBox1.Items.Clear();
            for (int i = 0; i < 4; i++)
            {
                axLorusAX1.DeviceUnit = i;
                listBox1.Items.Add("U" + axLorusAX1.DeviceUnit.ToString() + " 500 " + axLorusAX1.GetCounterValueAsString(500) + " " + axLorusAX1.GetCounterUnit(500));
            }
            listBox1.Items.Add("..");
            for (int i = 1; i < axLorusAX1.GetCountersNumber(); i++)
            {
                listBox1.Items.Add(i.ToString() + " " + axLorusAX1.GetCounterDescriptionComplete(i));
            }
        }

        private void checkBoxUSB_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selecting a row loads its address into the readout control and shows the RTF saved for
        /// its ID in the current language.
        /// </summary>
        private void listViewDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewDevices.SelectedItems.Count == 1)
            {
                string txt;
                var sel = listViewDevices.SelectedItems[0];
                // The blanks of the ID are removed so the ID matches the name used by SetRTF.
                txt = sel.SubItems[_posAddress].Text.Trim();
                // Setting the control raises numericUpDownPrimAdr_ValueChanged, so the next single
                // readout targets this row's address ("005" parses to 5).
                if (decimal.TryParse(txt, out decimal primAdr))
                {
                    numericUpDownPrimAdr.Value = primAdr;
                }
                txt = sel.SubItems[_posID].Text.Replace(" ", "");
                // The file name uses the current FILE_PREFIX, so a readout saved under another
                // language's prefix is not found and the box is cleared.
                string path = _outputRtbFolder + @"\" + FILE_PREFIX + txt + ".rtf";
                if (File.Exists(path))
                {
                    try
                    {
                        using (StreamReader sr = new StreamReader(path, System.Text.Encoding.Default))
                        {
                            txt = sr.ReadToEnd().Trim();
                        }
                    }
                    catch (IOException)
                    {
                        txt = "";
                        richTextBox2.Text = "";
                    }

                    // If the read failed, txt is empty and the box stays empty.
                    if (txt.Length > 0)
                    {
                        richTextBox2.Text = "";
                        richTextBox2.Rtf = txt;
                    }
                }
                else
                {
                    // Without a file the box is emptied, so an older device's readout is not shown
                    // for this row.
                    richTextBox2.Text = "";
                    richTextBox2.Rtf = "";
                }
            }
        }

        /// <summary>
        /// Starts a search, or stops a running job. While the worker is busy, a click shows the
        /// wait text, disables the button and requests a stop. RunWorkerCompleted later restores
        /// the text and enables the button.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // The primary or secondary choice is read on each click, so the box decides the kind
            // of the next search.
            _SucheSecondary = checkBoxSearchSecAdr.Checked;
            
            // A search is flagged as running; if the worker is still busy, it is asked to stop
            // through both _Abort and CancelAsync.
            if (_SucheGestartet)
            {
                if (backgroundWorker1.IsBusy)
                {
                    switch (_language)
                    {
                        case 0:
                            buttonSearch.Text = EN_WAIT;
                            break;
                        case 1:
                            buttonSearch.Text = DE_WAIT;
                            break;
                        case 2:
                            buttonSearch.Text = PL_WAIT;
                            break;
                    }
                    buttonSearch.Enabled = false;
                    buttonSearch.Invalidate();
                    _Abort = true;
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    buttonSearch.Enabled = true;
                    _primAdr = 254;
                }
            }
            else
            {
                // The worker is busy with another job (a readout or readout-all); the click stops
                // that job instead of starting a search.
                if (backgroundWorker1.IsBusy)
                {
                    buttonSearch.Enabled = false;

                    switch (_language)
                    {
                        case 0:
                            buttonSearch.Text = EN_WAIT;
                            break;
                        case 1:
                            buttonSearch.Text = DE_WAIT;
                            break;
                        case 2:
                            buttonSearch.Text = PL_WAIT;
                            break;
                    }
                    _Abort = true;
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    // Locks the other controls, marks the job and its start time, then starts the
                    // worker, which takes the search branch because _SucheGestartet is set.
                    buttonEnglish.Enabled = false;
                    buttonGermany.Enabled = false;
                    buttonPolski.Enabled = false;
                    toolStripStatusLabelInfo.Text = "....";
                    buttonReadout.Enabled = false;
                    buttonOpenCOM.Enabled = false;
                    if (_PremiumVersion)
                    {
                        _LogfileEnabled = checkBoxEnableLogFile.Checked;
                    }
                    buttonDeleteDeviceList.Enabled = false;
                    buttonReadoutAll.Enabled = false;
                    _dtStart = DateTime.Now;
                    _SucheGestartet = true;
                    _primAdr = 254;
                    switch (_language)
                    {
                        case 0:
                            buttonSearch.Text = EN_STOP_SEARCH;
                            break;

                        case 1:
                            buttonSearch.Text = DE_STOP_SEARCH;
                            break;

                        case 2:
                            buttonSearch.Text = PL_STOP_SEARCH;
                            break;
                    }
                    // Bar maximum of 250 for the address range; the bar wraps if more reports
                    // arrive.
                    toolStripProgressBar1.Maximum = 250;
                    if (_SucheSecondary)
                    {
                        labelInfo2.Text = "00000000";
                    }
                    else
                    {
                        labelInfo2.Text = "000";
                    }
                    labelTimer.Text = "00:00";
                    // The elapsed time label is refreshed every 5 s while the search runs.
                    timer1.Interval = 5000;
                    timer1.Enabled = true;
                    backgroundWorker1.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Empties both the list and the device table and saves the table, so nothing comes back at
        /// the next start. The saved RTF files remain.
        /// </summary>
        private void buttonDeleteDeviceList_Click(object sender, EventArgs e)
        {
            listViewDevices.Items.Clear();
            _P.Clear();
            _P.Save();
        }

        /// <summary>
        /// Starts reading every listed address, or stops a running job. The start path resets the
        /// row colours, collects the addresses and runs the worker with _AuslesungAlleGestartet
        /// set.
        /// </summary>
        private void buttonReadoutAll_Click(object sender, EventArgs e)
        {
            if (_AuslesungAlleGestartet)
            {
                if (backgroundWorker1.IsBusy)
                {
                    switch (_language)
                    {
                        case 0:
                            buttonReadoutAll.Text = EN_WAIT;
                            break;
                        case 1:
                            buttonReadoutAll.Text = DE_WAIT;
                            break;
                        case 2:
                            buttonReadoutAll.Text = PL_WAIT;
                            break;
                    }
                    buttonReadoutAll.Enabled = false;
                    buttonReadoutAll.Invalidate();
                    _Abort = true;
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    buttonReadoutAll.Enabled = true;
                    _AuslesungAlleGestartet = false;
                    _primAdr = 254;
                }
            }
            else
            {
                if (backgroundWorker1.IsBusy)
                {
                    buttonReadoutAll.Enabled = false;
                    switch (_language)
                    {
                        case 0:
                            buttonReadoutAll.Text = EN_WAIT;
                            break;
                        case 1:
                            buttonReadoutAll.Text = DE_WAIT;
                            break;
                        case 2:
                            buttonReadoutAll.Text = PL_WAIT;
                            break;
                    }
                    _Abort = true;
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    // All rows turn white first, so after the job green and pink show only this
                    // run's results.
                    foreach (ListViewItem item in listViewDevices.Items)
                    {
                        item.BackColor = Color.White;
                    }

                    _listPrimAdrToReadout.Clear();
                    int nr;
                    // Each address is read once, in row order. Two rows with the same address, for
                    // example two devices found at address 0, give one poll.
                    foreach (ListViewItem item in listViewDevices.Items)
                    {
                        string pAdr = item.SubItems[_posAddress].Text;
                        if (int.TryParse(pAdr.Trim(), out nr) && !_listPrimAdrToReadout.Contains(nr))
                        {
                            _listPrimAdrToReadout.Add(nr);
                        }
                    }
                    // With no parseable address, nothing starts and the buttons stay as they are.
                    if (_listPrimAdrToReadout.Count > 0)
                    {
                        _AuslesungAlleGestartet = true;
                        _primAdr = 254;
                        buttonEnglish.Enabled = false;
                        buttonGermany.Enabled = false;
                        buttonPolski.Enabled = false;
                        toolStripStatusLabelInfo.Text = "....";
                        buttonReadout.Enabled = false;
                        buttonOpenCOM.Enabled = false;
                        if (_PremiumVersion)
                        {
                            _LogfileEnabled = checkBoxEnableLogFile.Checked;
                        }
                        buttonDeleteDeviceList.Enabled = false;
                        buttonSearch.Enabled = false;

                        switch (_language)
                        {
                            case 0:
                                buttonReadoutAll.Text = EN_STOP_READOUT_ALL;
                                break;

                            case 1:
                                buttonReadoutAll.Text = DE_STOP_READOUT_ALL;
                                break;

                            case 2:
                                buttonReadoutAll.Text = PL_STOP_READOUT_ALL;
                                break;
                        }
                        // One bar step per address, so the bar fills once over the whole list.
                        toolStripProgressBar1.Maximum = _listPrimAdrToReadout.Count;
                        Properties.Settings.Default.MaxTelegrams = (int)numericUpDownMaxTelegrams.Value;
                        
                        if (_opto)
                        {
                            _optoLen = (int)numericUpDownOptoLen.Value;
                            _optoFlags = GetOptoParameter(out _optoBaudrate);
                        }
                        backgroundWorker1.RunWorkerAsync();
                    }
                }
            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Removes the selected row and frees the slot that holds its ID in _P.
        /// </summary>
        private void toolStripMenuItem1_Delete_Click(object sender, EventArgs e)
        {
            if (listViewDevices.SelectedItems.Count > 0)
            {
                // Frees the device's slot in _P too, so that it does not come back on the next start.
                int slot = GetSlot(listViewDevices.SelectedItems[0]);
                // Slots start at 1, so a result of -1 from GetSlot means no slot holds this ID.
                if (slot > 0)
                {
                    _P._listActive[slot] = false;
                    _P._listIdento[slot] = -1;
                    _P.Save();
                }
                // The row is removed even when no slot was found.
                listViewDevices.SelectedItems[0].Remove();
            }
        }

        private void toolStripMenuItem_Edit_Click(object sender, EventArgs e)
        {
            if (listViewDevices.SelectedItems.Count > 0)
            {
                var tx = listViewDevices.SelectedItems[0];
            }
        }

        /// <summary>
        /// The slot of _P that holds the device of a list row, found by its ID; -1 when none does.
        /// </summary>
        private int GetSlot(ListViewItem item)
        {
            // "12 345 678" becomes 12345678 once the blanks are removed; only active slots count.
            if (int.TryParse(item.SubItems[_posID].Text.Replace(" ", ""), out int ident))
            {
                for (int i = 1; i < 251; i++)
                {
                    if (_P._listActive[i] && _P._listIdento[i] == ident)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// White marks a row as not read in this session, as at the start of a readout-all.
        /// </summary>
        private void toolStripMenuItem_Reset_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewDevices.Items)
            {
                item.BackColor = Color.White;
            }
        }

        /// <summary>
        /// The context menu entry does exactly what the delete button does.
        /// </summary>
        private void toolStripMenuItem_DeleteAll_Click(object sender, EventArgs e)
        {
            buttonDeleteDeviceList_Click(sender, e);
        }

        /// <summary>
        /// Alternates between GetText(1) and GetText(8) of the last readout. The flag flips even
        /// when the text is empty, in which case the box is left unchanged.
        /// </summary>
        private void buttonToggleOutput_Click(object sender, EventArgs e)
        {
            string rtbDisplay;
            if (_RtfAnzeige500)
            {
                rtbDisplay = axLorusAX1.GetText(1);
                _RtfAnzeige500 = false;
            }
            else
            {
                rtbDisplay = axLorusAX1.GetText(8);
                _RtfAnzeige500 = true;
            }
            if (rtbDisplay == null || rtbDisplay.Length == 0)
            {
                return;
            }
            richTextBox2.Text = "";
            richTextBox2.Rtf = rtbDisplay;
        }

        private void checkBoxOptoPurgeCom_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Finds devices by secondary address with wildcard masks. It starts with the ten masks
        /// FFFFFFF0 to FFFFFFF9. When a mask gets no answer it is dropped. When exactly one device
        /// answers, it is read through address 253 and stored in _P. When several answer, the mask
        /// is split by turning its rightmost F into the digits 0 to 9. The loop ends when no mask
        /// is left, after 501 masks, or on cancel; the method then returns false.
        /// </summary>
        private bool SearchSecX(ref LORUSA64Lib.LorusAX lorus, ref BackgroundWorker worker)
        {
            bool working = true;
            string mask, received;
            SearchDevicesProgress pr;
            int maxTelegram = 500, identno;
            bool returnSecAdrFound;
            // Each mask is tried up to three times before it counts as silent.
            int sec_AdrLoop = 3;
            // Index of the mask to try; it wraps to 0 when it runs past the end of the list.
            int adrCounter = -1;
            int slot = -1;
            bool isNew = true;
            char[] ziffern;
            short medium = 0;

            // Medium filter handed to every SelectSecAdr call.
            string medium_Filter = Sscannen.MediumFilter;
            short address = -1;
            List<string> serialnumbers = new List<string>(250);
            // F marks an unknown digit of the 8-digit identity number; these masks fix only the
            // last digit.
            for (int i = 0; i < 10; i++)
            {
                mask = "FFFFFFF" + i.ToString();
                serialnumbers.Add(mask);
            }
            do
            {
                adrCounter++;
                if (adrCounter >= serialnumbers.Count)
                {
                    adrCounter = 0;
                }
                mask = serialnumbers[adrCounter];
                // Counts every mask tried; the loop ends after 501.
                Sscannen.Counter++;

                bool found = false;
                bool anySecContact = false;
                returnSecAdrFound = false;
                for (int i = 0; i < sec_AdrLoop; i++)
                {
                    // ist gerät im Netzwerk mit sek. Adresse erreichbar?
                    pr = new SearchDevicesProgress(0);
                    pr.InfoSecAdr = mask + " " + i.ToString();
                    pr.Info = serialnumbers.Count.ToString();
                    worker.ReportProgress(1, pr);

                    // Selects the devices that match the mask, passing all-F wildcards for the
                    // manufacturer and version fields.
                    found = lorus.SelectSecAdr(1, mask, _sFFFF, _sFF, medium_Filter);
                    // Only a lone E5, the M-Bus single-character acknowledgement, counts as one
                    // clean answer; any other received text is taken as several answers.
                    received = lorus.GetReceiveBuffer(0, 1);
                    // Error code 13 is treated as a collision on the bus. The pause lasts as long
                    // as maxTelegram bytes of 11 bits take at the search's baud rate, about 2.3 s
                    // at 2400 baud.
                    if (lorus.GetLastErrorCode() == 13)
                    {
                        // verzögern:
                        System.Threading.Thread.Sleep(30 + (maxTelegram * 11 * 1000 / Sscannen.Baudrate));
                        anySecContact = true;
                        found = false;
                        break;
                    }
                    else if (received != null && received.Length > 0 && received != "E5")
                    {
                        // Es haben sich mehrere gemeldet!
                        found = false;
                        anySecContact = true;
                        break;
                    }
                    // One clean selection ends the retries and moves on to reading the device.
                    if (found == true)
                    {
                        break;
                    }
                    if (worker.CancellationPending)
                    {
                        working = false;
                        break;
                    }
                }

                // The selected device is read through address 253, which M-Bus reserves for the
                // device picked by secondary addressing.
                if (found == true)
                {
                    for (int i = 0; i < sec_AdrLoop; i++)
                    {
                        // ist Gerät auch mit prim. Adresse erreichbar?					
                        pr = new SearchDevicesProgress(0);
                        pr.InfoSecAdr = mask + " " + i.ToString();
                        pr.Info = serialnumbers.Count.ToString();
                        worker.ReportProgress(1, pr);

                        returnSecAdrFound = lorus.ReqUd2(253);
                        if (returnSecAdrFound == true)
                        {
                            break;
                        }
                        // After a failed read, any received text at all, E5 included here, counts
                        // as several answers.
                        received = lorus.GetReceiveBuffer(0, 1);

                        if (lorus.GetLastErrorCode() == 13)
                        {
                            // verzögern:
                            System.Threading.Thread.Sleep(30 + (maxTelegram * 11 * 1000 / Sscannen.Baudrate));
                            anySecContact = true;
                            found = false;
                            break;
                        }
                        else if (returnSecAdrFound == false && received != null && received.Length > 0)
                        {
                            returnSecAdrFound = false;
                            // Es haben sich mehrere gemeldet!
                            anySecContact = true;
                            break;
                        }
                        if (worker.CancellationPending)
                        {
                            working = false;
                            break;
                        }
                    }
                }
                // One device was read: its mask and the masks below are dropped, and the device is
                // stored if it is new.
                if (returnSecAdrFound == true)
                {
                    // Gerät erkannt!
                    serialnumbers.Remove(mask);
                    
                    // From the rightmost digit leftward, digits are turned into F one at a time
                    // and each resulting mask is removed. FFFFF031 removes FFFFF03F, FFFFF0FF and
                    // FFFFFFFF.
                    ziffern = mask.ToCharArray();
                    for (int x = 7; x > -1; x--)
                    {
                        if (ziffern[x] != 'F')
                        {
                            char digit = 'F';
                            for (int m = 0; m < 8; m++)
                            {
                                ziffern[x] = digit;
                                serialnumbers.Remove(new string(ziffern));
                                x--;
                                if (x == -1)
                                {
                                    break;
                                }
                            }
                            break;
                        }
                    }

                    // The answer's primary address is kept only in the range 0 to 250; any other
                    // value is stored as 0.
                    lorus.GetIdentnrAsString();
                    identno = lorus.GetIdentnrAsLong();
                    medium = (short)lorus.GetMediumAsLong();
                    address = (short)lorus.GetAddress();
                    if (address < 0 || address > 250)
                    {
                        address = 0;
                    }

                    slot = -1;
                    isNew = true;                    
                    // With OnlyWithPrimAdr0 set, a device whose address is not 0 is reported as
                    // already known (code 11) and not stored.
                    if (Sscannen.OnlyWithPrimAdr0 && address != 0)
                    {
                        isNew = false;
                    }
                    else
                    {
                        // The ID is compared against all slots, inactive ones too. Deleting a row
                        // sets its slot's ID to -1, so a freed slot does not block a device from
                        // being found again.
                        for (int i = 1; i < 251; i++)
                        {
                            int id_d = _P._listIdento[i];
                            bool active = _P._listActive[i];
                            if (slot == -1 && active == false)
                            {
                                slot = i;
                            }
                            if (id_d == identno)
                            {
                                isNew = false;
                                break;
                            }
                        }
                    }
                    // If no free slot remains (slot is still -1), the device is silently
                    // not stored.
                    if (isNew && slot > -1)
                    {
                        lorus.GetCounterValueAsLong(1000);
                        _P._listActive[slot] = true;
                        _P._listIdento[slot] = identno;
                        // A slot's baud rate is only raised, never lowered, by the search baud
                        // rate.
                        if (_P._listBaudrate[slot] < Sscannen.Baudrate)
                        {
                            _P._listBaudrate[slot] = Sscannen.Baudrate;
                        }
                        _P._listMbusMediumString[slot] = lorus.GetMediumAsString();
                        _P._listMbusMediumInt[slot] = medium;
                        _P._listDescription[slot] = "";
                        _P._listPrimAdr[slot] = address;
                        _P._listMbusMAN[slot] = lorus.GetManufrAsString();
                        _P._listSerial[slot] = lorus.GetFabricnoAsLong();
                        _P._listMbusVersion[slot] = lorus.GetVersion();
                        _P._listSecondaryAddressingMode[slot] = true;
                        // update list in form
                        pr = new SearchDevicesProgress(address, identno, (byte)medium, (byte)lorus.GetVersion(), lorus.GetManufrAsString(), lorus.GetMediumAsString(), _baudrate
                                                       , axLorusAX1.GetText(1));
                        // Code 1 with the RTF makes ProgressChanged add the row and save the
                        // readout.
                        worker.ReportProgress(1, pr);
                        _anzahlGefundeneGeräte++;
                    }
                    else if (!isNew)
                    {
                        // Meldung an Anwender: Gerät schon vorhanden!
                        pr = new SearchDevicesProgress(0);
                        pr.InfoSecAdr = "";
                        pr.Info = serialnumbers.Count.ToString();
                        // Code 11 matches no branch in ProgressChanged beyond the labels, so the
                        // list stays unchanged.
                        worker.ReportProgress(11, pr);                        
                    }
                }
                else if (anySecContact)
                {
                    // evtl. mehrere Geräte haben sich gemeldet. einzeln abfragen:
                    ziffern = mask.ToCharArray();
                    // All eight digits are fixed, so the mask is itself a full identity number. It
                    // is stored directly, with the medium and address values still held from the
                    // last device read.
                    if (ziffern[0] != 'F')
                    {
                        serialnumbers.Remove(mask);
                        
                        slot = -1;
                        isNew = true;
                        // Masks at this point are all digits, so for example "12345678" parses to
                        // 12345678.
                        if (int.TryParse(mask, out identno))
                        {

                            for (int i = 1; i < 251; i++)
                            {
                                int id_d = _P._listIdento[i];
                                bool active = _P._listActive[i];
                                if (slot == -1 && active == false)
                                {
                                    slot = i;
                                }
                                if (id_d == identno)
                                {
                                    isNew = false;
                                    break;
                                }
                            }

                            if (isNew && slot > -1)
                            {
                                _P._listActive[slot] = true;
                                _P._listIdento[slot] = identno;
                                if (_P._listBaudrate[slot] < Sscannen.Baudrate)
                                {
                                    _P._listBaudrate[slot] = Sscannen.Baudrate;
                                }
                                _P._listSecondaryAddressingMode[slot] = true;
                                _P._listMbusMediumString[slot] = lorus.GetMediumAsString();
                                _P._listMbusMediumInt[slot] = medium;
                                _P._listDescription[slot] = "";
                                _P._listPrimAdr[slot] = address;
                                _P._listMbusMAN[slot] = lorus.GetManufrAsString();
                                _P._listSerial[slot] = lorus.GetFabricnoAsLong();
                                _P._listMbusVersion[slot] = lorus.GetVersion();
                                _P._listSecondaryAddressingMode[slot] = true;
                                // update list in form
                                pr = new SearchDevicesProgress(address, identno, (byte)medium, (byte)lorus.GetVersion(), lorus.GetManufrAsString(), lorus.GetMediumAsString(), _baudrate
                                                               , axLorusAX1.GetText(1));


                                worker.ReportProgress(1, pr);
                                _anzahlGefundeneGeräte++;
                            }
                        }
                    }
                    else
                    {
                        // The rightmost F is replaced by each digit and the ten new masks are
                        // appended: FFFFFFF3 gives FFFFFF03 to FFFFFF93.
                        for (int x = 7; x > -1; x--)
                        {
                            if (ziffern[x] == 'F')
                            {
                                serialnumbers.Remove(mask);
                                char digit = '0';
                                for (int m = 0; m < 10; m++)
                                {
                                    ziffern[x] = digit;
                                    mask = new string(ziffern);
                                    serialnumbers.Add(mask);
                                    digit++;
                                }
                                break;
                            }
                        }
                    }
                    anySecContact =false;
                }
                else
                {
                    // No answer on any try: nobody matches this mask, so it is dropped.
                    serialnumbers.Remove(mask);
                    anySecContact = false;
                }

                // Ends the search when the mask budget is spent, every mask has been settled, or a
                // stop was requested.
                if (Sscannen.Counter > 500 || serialnumbers.Count == 0)
                {
                    working = false;
                }
                if (worker.CancellationPending)
                {
                    working = false;
                }
            }
            while (working == true);

            return working;
        }
        /// <summary>
        /// Refreshes the elapsed time since _dtStart and the library event count; it runs only
        /// while the timer is enabled by a search.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - _dtStart.Ticks);
            labelTimer.Text = ts.ToString("mm") + ":" + ts.ToString("ss");
            toolStripStatusLabelLorusAevent.Text = _lorusAeventCounter.ToString();
        }

        /// <summary>
        /// Shows the info dialog modally, in the current language.
        /// </summary>
        private void infoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Info info = new Info(_language);
            info.ShowDialog(this);
        }

        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// When StartSMLfunctionAtOnce is set, closing this dialog also closes the main form, so
        /// the program then ends after the SML dialog.
        /// </summary>
        private void sMLOptokopfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SMLoptokopf info = new SMLoptokopf(_language);
            info.ShowDialog(this);
            if (Properties.Settings.Default.StartSMLfunctionAtOnce)
            {
                Close();
                return;
            }
        }

        /// <summary>
        /// Same effect as the delete-list button.
        /// </summary>
        private void listeLöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listViewDevices.Items.Clear();
            _P.Clear();
            _P.Save();
        }

        /// <summary>
        /// Only flips the checkbox; the change takes effect at the next job start or port open.
        /// </summary>
        private void kommunikationLoggenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkBoxEnableLogFile.Checked = !checkBoxEnableLogFile.Checked;
        }

        /// <summary>
        /// The language is passed in before the settings dialog is shown modally.
        /// </summary>
        private void einstellungenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Einstellungen einstellungen = new Einstellungen();
            einstellungen._language = _language;
            einstellungen.ShowDialog(this);
        }

        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Defines three data holders with public fields and no methods, so callers read and write the
 * fields directly and nothing checks their values. _Sscannen carries scan options whose
 * constructor sets start values such as 2400 baud, one attempt, medium filter "FF" and a range of
 * 0 to 0. SecSearch is a fixed nine-character buffer with a position and a label counter.
 * ProgressUserState bundles text, device identity, measurement values and status. Its constructors
 * each fill a different subset of these fields and reset the rest to empty strings or -1.
 */
namespace LorusFree
{
	public class _Sscannen
	{
		public bool Alle;
		public bool Unbelegte;
		public bool Selected;
		public long From;
		public long To;
		public short Baudrate;
		public int AttemptNumber;
		public string MediumFilter;
		public bool OnlyWithPrimAdr0;
        public bool WritePrimAdr;
        public int PrimAdrNeu;

        public int Counter;
		
		/// <summary>
		/// Every field except Unbelegte gets an explicit start value here; Unbelegte stays at the
		/// bool default false.
		/// </summary>
		public _Sscannen()
		{
			Alle = true;
			Baudrate = 2400;
			Selected = false;
			From = 0L;
			To = 0L;
            WritePrimAdr = false;
            PrimAdrNeu = 1;
            AttemptNumber = 1;
            Counter = 0;
            // The filter is kept as a two-character string rather than a number, so comparisons
            // against it are textual.
            MediumFilter = "FF";
            OnlyWithPrimAdr0 = false;
        }
	}

	public class SecSearch
	{
		/// <summary>
		/// Nine slots hold eight characters plus '\0' in the last one; Pos starts at 0 as the index
		/// into this array.
		/// </summary>
		public char[] Adresse = new char[9];
		public int Pos;

        public int label = 0;

		public SecSearch()
		{
            // A new char array already holds '\0' in every slot, so this line changes nothing at
            // construction time.
            Adresse[8] = '\0';
            label = 0;
            Pos = 0;
		}
	}

	/// <summary>
	/// Field initializers already give -1 to iconIndex, medium, version, deviceListIndex and
	/// ModemStatus, and empty strings to the text fields. The constructors still reassign many of
	/// these, and a field a constructor skips keeps its initializer value.
	/// </summary>
	class ProgressUserState
	{
		public string text1 = string.Empty;
        public string text2 = string.Empty;
        public string text3 = string.Empty;
        public int iconIndex = -1;
        public int type;
        public bool stepProgress;
        public short medium = -1;
        public short version = -1;
        public string rtf_text = string.Empty;
        public string man = string.Empty;
        public string ident = string.Empty;
        public string serial = string.Empty;
        public string primAdr = string.Empty;
        public string mediumText = string.Empty;
        public string description = string.Empty;
        public string ausgabe = string.Empty;
        public bool check;
        public string mbus_status = string.Empty;
        public string comment = string.Empty;
        public int deviceListIndex = -1;
        public short Baudrate;

        public bool nur_markieren;

        /// <summary>
        /// Each double has a bool partner with the same name plus Da. No constructor sets any of
        /// them, so all start at 0 and false until a caller assigns them.
        /// </summary>
        public double valueCurrent;
        public double valueEnergy;
        public double valueEnergyT1;
        public double valueEnergyT2;
        public double valueVolume;
        public double valueFlow;
        public double valuePower;
        public double valueTempFlow;
        public double valueTempReturn;

        public bool valueCurrentDa;
        public bool valueEnergyDa;
        public bool valueEnergyT1Da;
        public bool valueEnergyT2Da;
        public bool valueVolumeDa;
        public bool valueFlowDa;
        public bool valuePowerDa;
        public bool valueTempFlowDa;
        public bool valueTempReturnDa;

        public bool ChartNewValue;

        public long ModemStatus = -1;

        public string bus_address = string.Empty;

		/// <summary>
		/// This is the only constructor that sets nur_markieren to true; every other overload
		/// leaves it false.
		/// </summary>
		public ProgressUserState(string busadresse)
		{
			bus_address = busadresse;
			nur_markieren = true;
			text1 = string.Empty;
			text2 = string.Empty;
			text3 = string.Empty;
			iconIndex = -1;
			medium = -1;
			version = -1;
			rtf_text = string.Empty;
			man = string.Empty;
			ident = string.Empty;
			serial = string.Empty;
			primAdr = string.Empty;
			mediumText = string.Empty;
			description = string.Empty;
			ausgabe = string.Empty;
			mbus_status = string.Empty;
			comment = string.Empty;
			deviceListIndex = -1;
			Baudrate = 0;
			ChartNewValue = false;
            ModemStatus = -1;
        }

		/// <summary>
		/// Sets type to 2400 and stores the given baud rate. Unlike the string-address overload, it
		/// leaves nur_markieren false.
		/// </summary>
		public ProgressUserState(short baud)
		{
			type = 2400;
			Baudrate = baud;
			text1 = string.Empty;
			text2 = string.Empty;
			text3 = string.Empty;
			iconIndex = -1;
			medium = -1;
			version = -1;
			rtf_text = string.Empty;
			bus_address = string.Empty;
			man = string.Empty;
			ident = string.Empty;
			serial = string.Empty;
			primAdr = string.Empty;
			mediumText = string.Empty;
			description = string.Empty;
			ausgabe = string.Empty;
			mbus_status = string.Empty;
			comment = string.Empty;
			deviceListIndex = -1;
			ChartNewValue = false;
            ModemStatus = -1;
        }

		/// <summary>
		/// Sets medium to 0 rather than -1, while version keeps the initializer value -1; the same
		/// holds for the overload that adds iconIndex.
		/// </summary>
		public ProgressUserState(string text1, string text2, bool stepProgress)
		{
			this.text1 = text1;
			this.text2 = text2;
			text3 = string.Empty;
			this.stepProgress = stepProgress;
			iconIndex = -1;
			medium = 0;
			rtf_text = string.Empty;
			bus_address = string.Empty;
			man = string.Empty;
			ident = string.Empty;
			serial = string.Empty;
			primAdr = string.Empty;
			mediumText = string.Empty;
			description = string.Empty;
			ausgabe = string.Empty;
			mbus_status = string.Empty;
			deviceListIndex = -1;
			comment = string.Empty;
			Baudrate = 0;
			ChartNewValue = false;
            ModemStatus = -1;

        }

		public ProgressUserState(string text1, string text2, bool stepProgress, int iconIndex)
		{
			this.text1 = text1;
			this.text2 = text2;
			text3 = string.Empty;
			this.stepProgress = stepProgress;
			this.iconIndex = iconIndex;
			medium = 0;
			rtf_text = string.Empty;
			bus_address = string.Empty;
			man = string.Empty;
			ident = string.Empty;
			serial = string.Empty;
			primAdr = string.Empty;
			mediumText = string.Empty;
			description = string.Empty;
			ausgabe = string.Empty;
			mbus_status = string.Empty;
			deviceListIndex = -1;
			comment = string.Empty;
			Baudrate = 0;
			ChartNewValue = false;
            ModemStatus = -1;
        }

		/// <summary>
		/// This is the only overload that sets type to 1 and takes check, serial, primAdr and
		/// description from its arguments. It stores every identity field it is given, leaving only
		/// rtf_text, ausgabe, mbus_status and comment empty.
		/// </summary>
		public ProgressUserState(string text1, string text2, bool stepProgress, int iconIndex, bool check, string ident, string serial, string primAdr, string description, string man, short baudrate, string mediumText, string busAdr, int deviceListIndex, short medium, short version)
		{
			type = 1;
			this.text1 = text1;
			this.text2 = text2;
			text3 = string.Empty;
			this.stepProgress = stepProgress;
			this.iconIndex = iconIndex;
            this.medium = medium;
            this.version = version;
            rtf_text = string.Empty;
			bus_address = busAdr;
			this.man = man;
			this.ident = ident;
			this.serial = serial;
			this.primAdr = primAdr;
			this.description = description;
			this.check = check;
			ausgabe = string.Empty;
			this.mediumText = mediumText;
			mbus_status = string.Empty;
			this.deviceListIndex = deviceListIndex;
			comment = string.Empty;
			Baudrate = baudrate;
			ChartNewValue = false;
            ModemStatus = -1;
        }

		/// <summary>
		/// primAdr, serial, description and mediumText are not assigned here and stay empty from
		/// their initializers. Version stays -1, and text1 and text2 are set to empty strings.
		/// </summary>
		public ProgressUserState(int iconIndex, string bus_address, short medium, string ausgabe, string man, string ident, string rtf_text, bool stepProgress)
		{
			this.iconIndex = iconIndex;
			this.bus_address = bus_address;
			this.medium = medium;
			text1 = "";
			text2 = "";
			text3 = string.Empty;
			this.ausgabe = ausgabe;
			this.man = man;
			this.rtf_text = rtf_text;
			this.stepProgress = stepProgress;
			this.ident = ident;
			mbus_status = string.Empty;
			deviceListIndex = -1;
			comment = string.Empty;
			Baudrate = 0;
			ChartNewValue = false;
            ModemStatus = -1;
        }

		/// <summary>
		/// Same as the previous overload, but it also takes deviceListIndex and version instead of
		/// leaving them at -1.
		/// </summary>
		public ProgressUserState(int iconIndex, string bus_address, short medium, string ausgabe, string man, string ident, string rtf_text, bool stepProgress, int deviceListIndex, short version)
		{
			this.iconIndex = iconIndex;
			this.bus_address = bus_address;
			this.medium = medium;
            this.version = version;
            text1 = "";
			text2 = "";
			text3 = string.Empty;
			this.ausgabe = ausgabe;
			this.man = man;
			this.rtf_text = rtf_text;
			this.stepProgress = stepProgress;
			this.ident = ident;
			mbus_status = string.Empty;
			this.deviceListIndex = deviceListIndex;
			comment = string.Empty;
			Baudrate = 0;
			ChartNewValue = false;
            ModemStatus = -1;
        }
    }
}

/*
 * Decodes one SML list entry, already split into a list of items, into OBIS code, status, time,
 * unit, scaler and value, with a label in German, Polish or English. The constructor does all the
 * work in one pass: item 0 gives the OBIS code, item 1 the status, item 2 the time, item 3 the
 * unit, item 4 the scaler and item 5 the value. It returns as soon as the list runs out, so later
 * fields keep their defaults. Items 1 to 5 each begin with an SML type-length byte: the top bit
 * marks a second length byte, bits 4 to 6 give the type, and the low nibble gives a length that
 * counts the TL byte itself. The value step uses the OBIS code, unit and scaler decoded before it,
 * so the steps must stay in this order. Read-only properties expose the results, and Kommentar can
 * swap the unit-based label for one chosen by OBIS code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace LorusFree
{
    /// <summary>
    /// All parsing happens once in the constructor, and nothing changes afterwards except the label
    /// cached by the Kommentar getter.
    /// </summary>
    class SMLitemOBIS2
    {
        //------ K O N S T A N T E N ---------------------------------------
        private const String _formatX2 = "{0:X2}";
        //Strings vgl. Programmiervorgaben SML-V2015.pdf
        private String _WertAsText;
        /// <summary>
        /// Stays empty when the scaler item is missing or empty, even though _Scaler is then 1.
        /// </summary>
        private String _ScalerAsText;
        //Byte-Überprüfung vgl. SMEV
        private decimal _Wert;
        /// <summary>
        /// Power-of-ten multiplier from item 4, defaulting to 1 so an unscaled value passes through
        /// unchanged.
        /// </summary>
        private decimal _Scaler;
        /// <summary>
        /// Full code in the form A-B:C.D.E*F, built only when item 0 has exactly 7 bytes.
        /// </summary>
        private String _ObisFull;
        /// <summary>
        /// Only the C.D.E part; the value step and the Kommentar getter match against it.
        /// </summary>
        private String _Obis;
        /// <summary>
        /// Unit shown to the user; for a Wh source this is kWh, because the value step divides by
        /// 1000.
        /// </summary>
        private String _Einheit;
        /// <summary>
        /// Unit as it appears in the data; the value step tests it for "Wh" to decide on the kWh
        /// conversion.
        /// </summary>
        private String _EinheitOriginal;
        /// <summary>
        /// Stored as hex digits with no separators.
        /// </summary>
        private String _Status;          //mind 3 Bytes Hex unbekannte Bedeutung
        /// <summary>
        /// Hex digits of the time item's data, or empty if the item is too short or carries no
        /// data.
        /// </summary>
        private String _ValueTime;
        /// <summary>
        /// Set to true before parsing and back to false by any exception; ToString returns "" while
        /// it is false.
        /// </summary>
        private bool _isOK;
        private int _ListLen;            // < 5 keine Werte vorhanden
        /// <summary>
        /// Filled by the unit step, overwritten for some OBIS codes in the value step, and possibly
        /// replaced again by the Kommentar getter.
        /// </summary>
        private String _Kommentar;
        /// <summary>
        /// Selects the label language: 1 gives German, 2 gives Polish, any other value gives
        /// English.
        /// </summary>
        private int _Language;

        //------ P U B L I C -----------------------------------------------
        public SMLitemOBIS2(in List<SMLitem> listSMLitem, int language)  
        {

            // The language must be stored before parsing, because the unit and value steps choose
            // their labels from it.
            _Language = language;

            _Wert = 0;
            _ObisFull = "";
            _Obis = "";
            _Einheit = "";
            _EinheitOriginal = "";
            _Status = "";
            _ValueTime = "";
            _Scaler = 1;
            _WertAsText = "";
            _ScalerAsText = "";
            _Kommentar = "";
            // Records the item count up front, so it is correct even when parsing stops early or
            // throws.
            _ListLen = listSMLitem.Count;

            // These are reused across all steps; each step resets index to 0 before reading its
            // own item's bytes.
            byte type;
            byte length;
            byte mask;
            byte[] bytes;
            //Für Konkatenation
            StringBuilder sbTmpValue = new StringBuilder();
            StringBuilder sbTmp = new StringBuilder();
            int index = 0;
            _isOK = false;

            try
            {
                // Set before any indexing, so an exception anywhere below turns it back to false
                // in the catch block.
                _isOK = true;

                //Schritt1 ---- Obis-Kennzahl .Entnahme aus listSMLitem[0].B -----------------------------
                // vgl. SMEV Beispiel 1-0:1.8.1*255
                bytes = listSMLitem[0].B;
                //7Bytes
                if (bytes.Length == 7)
                {
                    // Byte 0 is skipped. Example: bytes 07 01 00 01 08 01 FF give ObisFull
                    // "1-0:1.8.1*255" and Obis "1.8.1".
                    index = 1;  // 07/XX
                    //01.00.01::08
                    sbTmp.Append(bytes[index++].ToString() + "-");
                    sbTmp.Append(bytes[index++].ToString() + ":");
                    sbTmp.Append(bytes[index].ToString() + ".");
                    sbTmpValue.Append(bytes[index++].ToString() + ".");
                    sbTmp.Append(bytes[index].ToString() + ".");
                    sbTmpValue.Append(bytes[index++].ToString() + ".");
                    sbTmp.Append(bytes[index].ToString() + "*");
                    sbTmpValue.Append(bytes[index++].ToString());
                    sbTmp.Append(bytes[index++].ToString());
                    // Any other length leaves both OBIS strings empty, so the OBIS-based labels in
                    // the value step and the getter will not match.
                    _ObisFull = sbTmp.ToString();
                    _Obis = sbTmpValue.ToString();
                    sbTmp.Clear();
                    sbTmpValue.Clear();

                }

                //Abbruch wem nur eine Eigenschaft vorhanden ist
                if (listSMLitem.Count < 2)
                {
                    return;
                }

                //Schritt2-----Status (02/XX) -------------------------
                // vgl. SMEV 070100001/ --b------Hex<0a> aufmerksam machen oder reseten ?
                index = 0;
                // Status step. Example: bytes 63 01 82 give a length of 3, and the loop reads the
                // two data bytes as "0182".
                bytes = listSMLitem[1].B;
                //immer ein Byte/2Stellen
                mask = 0x80;
                // When the top bit is set, the next byte supplies the low four bits of the length.
                // Example: 83 02 gives 3 * 16 + 2 = 50.
                bool extended = (bytes[index] & mask) == mask;
                mask = 0x70;
                // The type is read here but is not used by the status step.
                type = (byte)((bytes[index] & mask) >> 4);
                length = (byte)((bytes[index] & 0x0f));
                if (extended)
                {
                    ++index;
                    length = (byte)(length * 0x10 + bytes[index]);
                }
                // Länge nur 2Bytes 
                // --> also keine Daten vorhanden
                index++;
                //lt SML wird nur das erste 0x01 oder 0x00 angezeigt
                if (length == 0 || length == 1)
                {
                    _Status = ""; 
                }
                else
                {
                    // Starts at 1 because the length counts the TL byte, so only length - 1 data
                    // bytes follow it.
                    for (int i = 1; i < length; ++i)
                    {
                        sbTmp.Append(String.Format(_formatX2, bytes[index++]));
                    }
                    _Status = sbTmp.ToString();
                    sbTmp.Clear();
                }


                //Abbruch: es sind nur 2 Eigenschaften vorhanden ist
                if (listSMLitem.Count < 3)
                {
                    return;
                }


                //Schritt------Zeit
                index = 0;
                bytes = listSMLitem[2].B;

                // Items of three bytes or fewer leave _ValueTime empty without reading a TL byte.
                if (bytes.Length > 3)
                {
                    mask = 0x80;
                    bool xbExtended = (bytes[index] & mask) == mask;
                    mask = 0x70;
                    type = (byte)((bytes[index] & mask) >> 4);
                    length = (byte)((bytes[index] & (0x0f)));
                    if (xbExtended)
                    {
                        ++index;
                        length = (byte)(length * 0x10 + bytes[index]);
                    }
                    // Länge nur 2Bytes 
                    // --> also keine Daten vorhanden
                    index++;
                    //lt SML wird nur das erste 0x01 oder 0x00 angezeigt
                    if (length == 0 || length == 1)
                    {
                        _ValueTime = ""; //kein Wert
                    }
                    else
                    {
                        for (int i = 1; i < length; ++i)
                        {
                            sbTmp.Append(String.Format(_formatX2, bytes[index++]));
                        }
                        _ValueTime = sbTmp.ToString();
                        sbTmp.Clear();
                    }
                }


                //evt Abbruch keine weiteren Eigenschaft
                if (listSMLitem.Count < 4)
                {
                    // Fewer than four items leave unit, label, scaler and value at their defaults.
                    return;
                }

                //Schritt : Einheit 04/XX ------
                //Vgl. Beispiel_SmlListEntry.pdf -->Seite2
                // Wirkleistung = 27 freq mit 44 ?
                index = 0;
                bytes = listSMLitem[3].B;
                mask = 0x80;
                // Only the first data byte is tested as the unit code; any further data bytes are
                // not inspected.
                if (bytes.Length > 1)
                {
                    bool bolExtended = (bytes[index] & mask) == mask;
                    mask = 0x70;
                    type = (byte)((bytes[index] & mask) >> 4);
                    length = (byte)((bytes[index] & 0x0f));
                    if (bolExtended)
                    {
                        ++index;
                        length = (byte)(length * 0x10 + bytes[index]);
                    }
                    ++index;

                    //kein Wert vorhanden ?
                    if (length == 0 || length == 1)
                    {
                        _Einheit = "";
                        _EinheitOriginal = "";
                    }
                    else
                    {
                        // An unknown code leaves both unit strings empty and _Kommentar unchanged,
                        // and the value is then scaled without kWh conversion.
                        switch (bytes[index])
                        {
                            case 27:
                                _EinheitOriginal = "W"; //W
                                _Einheit = "W";
                                if (_Language == 1)
                                {
                                    _Kommentar = "Leistung";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Moc";
                                }
                                else
                                {
                                    _Kommentar = "Power";
                                }
                                break;
                            case 30:
                                _EinheitOriginal = "Wh"; //wh
                                // The raw Wh unit is shown as kWh, because the value step divides
                                // Wh readings by 1000 unless the scaler is already 1000.
                                _Einheit = "kWh";
                                if (_Language == 1)
                                {
                                    _Kommentar = "Energie";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Energia";
                                }
                                else
                                {
                                    _Kommentar = "Energy";
                                }
                                break;
                            case 29:
                                _EinheitOriginal = "Var";
                                _Einheit = "Var";
                                if (_Language == 1)
                                {
                                    _Kommentar = "Leistung";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Moc";
                                }
                                else
                                {
                                    _Kommentar = "Power";
                                }
                                break;
                            case 32:
                                _EinheitOriginal = "Varh";
                                _Einheit = "Varh";
                                if (_Language == 1)
                                {
                                    _Kommentar = "Energie";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Energia";
                                }
                                else
                                {
                                    _Kommentar = "Energy";
                                }
                                break;
                            case 33:
                                _EinheitOriginal = "A";
                                _Einheit = "A";
                                if (_Language == 1)
                                {
                                    _Kommentar = "Strom";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Prąd";
                                }
                                else
                                {
                                    _Kommentar = "Current";
                                }
                                break;
                            case 35:
                                _EinheitOriginal = "V";//V
                                _Einheit = "V";
                                if (_Language == 1)
                                {
                                    _Kommentar = "Spannung";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Napięcie";
                                }
                                else
                                {
                                    _Kommentar = "Voltage";
                                }
                                break;
                            case 44:  //Freq.
                                _EinheitOriginal = "Hertz";
                                _Einheit = "Hertz";
                                if (_Language == 1)
                                {
                                    _Kommentar = "Frequenz";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Częstotliwość";
                                }
                                else
                                {
                                    _Kommentar = "Frequency";
                                }
                                break;
                            default:
                                break;
                        }

                        index = index + length - 1;
                    }
                }


                //Abbruch: es sind nur 4 Eigenschaften vorhanden 
                if (listSMLitem.Count < 5)
                {
                    return;
                }

                //Schritt : Skalierung  05/XX --------------
                index = 0;
                bytes = listSMLitem[4].B;
                mask = 0x80;
                // The scaler byte is a signed power of ten: 0x01 to 0x06 give 10 to 1000000, and
                // 0xFF (-1) down to 0xF5 (-11) give 0.1 down to 0.00000000001.
                if (bytes.Length > 1)
                {
                    bool bxExtended = (bytes[index] & mask) == mask;
                    mask = 0x70;
                    type = (byte)((bytes[index] & mask) >> 4);
                    length = (byte)((bytes[index] & 0x0f));
                    if (bxExtended)
                    {
                        ++index;
                        length = (byte)(length * 0x10 + bytes[index]);
                    }
                    ++index;
                    //keine Daten vorhanden?
                    if (length == 0 || length == 1)
                    {
                        // An empty scaler item keeps the factor neutral, so the value step
                        // multiplies by 1.
                        _Scaler = 1;
                    }
                    else
                    {
                        switch (bytes[index])
                        {
                            case 0x01:
                                _Scaler = 10;
                                _ScalerAsText = "10";
                                break;
                            case 0x02:
                                _Scaler = 100;
                                _ScalerAsText = "100";
                                break;
                            case 0x03:
                                _Scaler = 1000;
                                _ScalerAsText = "1000"; 
                                break;
                            case 0x04:
                                _Scaler = 10000;
                                _ScalerAsText = "10000";
                                break;
                            case 0x05:
                                _Scaler = 100000;
                                _ScalerAsText = "100000";
                                break;
                            case 0x06:
                                _Scaler = 1000000;
                                _ScalerAsText = "1000000";
                                break;
                            //---------------------der Dezimalteil (cent, ct, mct ...)
                            case 0xFF:                  //-1   /10
                                _Scaler = (decimal)0.1;
                                _ScalerAsText = "0.1";
                                break;
                            case 0xFE:
                                _Scaler = (decimal)0.01;
                                _ScalerAsText = "0.01";
                                break;
                            case 0xFD:
                                _Scaler = (decimal)0.001;
                                _ScalerAsText = "0.001";
                                break;
                            case 0xFC:
                                _Scaler = (decimal)0.0001;
                                _ScalerAsText = "0.0001";
                                break;
                            case 0xFB:
                                _Scaler = (decimal)0.00001;
                                _ScalerAsText = "0.00001";
                                break;
                            case 0xFA:
                                _Scaler = (decimal)0.000001;
                                _ScalerAsText = "0.000001";
                                break;
                            case 0xF9:
                                _Scaler = (decimal)0.0000001;
                                _ScalerAsText = "0.0000001";
                                break;
                            case 0xF8:
                                _Scaler = (decimal)0.00000001;
                                _ScalerAsText = "0.00000001";
                                break;
                            case 0xF7:
                                _Scaler = (decimal)0.000000001;
                                _ScalerAsText = "0.000000001";
                                break;
                            case 0xF6:
                                _Scaler = (decimal)0.0000000001;
                                _ScalerAsText = "0.0000000001";
                                break;
                            case 0xF5:
                                _Scaler = (decimal)0.00000000001;
                                _ScalerAsText = "0.00000000001";
                                break;
                            default:
                                // Any other byte, including 0x00 and exponents beyond the cases
                                // listed, falls back to a factor of 1.
                                _Scaler = 1;
                                _ScalerAsText = "1";
                                break;
                        }

                        index = index + length - 1;
                    }
                }

                // Without a sixth item there is no value; _Wert stays 0 and _WertAsText stays
                // empty.
                if (listSMLitem.Count < 6)
                {
                    return;
                }

                //Schritt :  06/XX  Wert ------------------
                index = 0;
                bytes = listSMLitem[5].B;
                mask = 0x80;
                // A one-byte item holds only a TL byte, so the value stays at its default.
                if (bytes.Length > 1)
                {
                    bool bxExtended = (bytes[index] & mask) == mask;
                    mask = 0x70;
                    type = (byte)((bytes[index] & mask) >> 4);
                    length = (byte)((bytes[index] & 0x0f));
                    // The two-byte length counts both TL bytes; one is taken off, as the one-byte
                    // length counts one.
                    if (bxExtended)
                    {
                        ++index;
                        length = (byte)(length * 0x10 + bytes[index] - 1);
                    }
                    ++index;
                    //keine Daten vorhanden
                    if (length == 0 || length == 1)
                    {
                        _Wert = 0;
                        _WertAsText = "";
                    }
                    else
                    {

                        // Types 5 and 6 are the SML signed and unsigned integers, read as a
                        // big-endian magnitude. A type-5 value whose top bit is set is taken as
                        // two's complement.
                        if (type == 0x05 || type == 0x06)
                        {

                            if (length < 10)                 //ValueTime hat 9 Byte; maximal 8-Byte-Int 
                            {
                                decimal factor = 1;
                                // Reads big-endian: i = length - 2 is the last data byte, with
                                // weight 1. Example: 63 01 2C gives 0x2C + 0x01 * 256 = 300. This
                                // relies on _Wert being 0 from the constructor.
                                for (int i = length - 2; i > -1; --i)  //aber erste zwei Byte 62 fc ist count. length = 2;
                                {
                                    _Wert += factor * bytes[index + i];
                                    factor *= 0x100;
                                }
                                // After the loop, factor is 256 to the power of the byte count.
                                // Example: 52 FF gives 255 - 256 = -1.
                                if (type == 0x05 && bytes[index] > 0x7F)
                                {
                                    _Wert -= factor;
                                }
                                // wenn true, muss mit scaler multipliziert werden; ein Wh-Wert mit
                                // Scaler 1000 ist schon der kWh-Wert
                                if (_Scaler != 1000 || _EinheitOriginal != "Wh")
                                {
                                    // Zähler in kWh 
                                    if (_EinheitOriginal == "Wh")
                                    {
                                        // Example: a raw value of 123456 with scaler 0.1 and unit
                                        // Wh gives 12345.6 Wh, stored as 12.3456 kWh.
                                        _Wert = _Wert * _Scaler / 1000;
                                    }
                                    else
                                    {
                                        _Wert = _Wert * _Scaler;
                                    }
                                }
                                // With "G", trailing zeros of the decimal scale stay visible, so
                                // 300 * 0.1 shows as 30.0.
                                _WertAsText = _Wert.ToString("G");
                            }
                        }
                        else
                        {
                            // Non-integer types are rendered as text; these OBIS codes set a
                            // matching label and print each data byte as a character.
                            if (_Obis == "199.130.3" || _Obis == "96.50.1")
                            {
                                if (_Language == 1)
                                {
                                    _Kommentar = "Herstellercode";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Kod producenta";
                                }
                                else
                                {
                                    _Kommentar = "Manufacturer code";
                                }
                                // Each data byte is appended as a space and a character; if the
                                // conversion throws, two hex digits are used instead.
                                for (int i = 1; i < length; ++i)
                                {
                                    try
                                    {
                                        sbTmp.Append(" " + Convert.ToChar(bytes[index]).ToString());
                                    }
                                    catch
                                    {
                                        sbTmp.Append(" " + String.Format(_formatX2, bytes[index]));
                                    }
                                    ++index;
                                }
                            }
                            else if (_Obis == "0.2.0")
                            {
                                // This label is the same in every language.
                                _Kommentar = "Firmware";
                                for (int i = 1; i < length; ++i)
                                {
                                    try
                                    {
                                        sbTmp.Append(" " + Convert.ToChar(bytes[index]).ToString());
                                    }
                                    catch
                                    {
                                        sbTmp.Append(" " + String.Format(_formatX2, bytes[index]));
                                    }
                                    ++index;
                                }
                            }
                            else if (_Obis == "96.90.2")
                            {
                                if (_Language == 1)
                                {
                                    _Kommentar = "Prüfsumme";
                                }
                                else if (_Language == 2)
                                {
                                    _Kommentar = "Suma kontrolna";
                                }
                                else
                                {
                                    _Kommentar = "Checksum";
                                }
                                for (int i = 1; i < length; ++i)
                                {
                                    try
                                    {
                                        sbTmp.Append(" " + Convert.ToChar(bytes[index]).ToString());
                                    }
                                    catch
                                    {
                                        sbTmp.Append(" " + String.Format(_formatX2, bytes[index]));
                                    }
                                    ++index;
                                }
                            }
                            else
                            {
                                // Any other OBIS code prints its data bytes as space-separated hex
                                // pairs, with no label change.
                                for (int i = 1; i < length; ++i)
                                {
                                    sbTmp.Append(" " + String.Format(_formatX2, bytes[index]));
                                    ++index;
                                }
                            }

                            // A non-empty result starts with a space, because every byte is
                            // appended with a leading space.
                            _WertAsText = sbTmp.ToString(); ;
                        }
                        index = index + length - 1;
                    }
                }
            }
            catch (Exception)
            {
                // Covers reads past the end of a byte array that is shorter than its TL length.
                // Fields already parsed keep their values, and only IsOK reports the failure.
                _isOK = false;
            }
        }


        //---- G E T T E R / S E T T E R ----------------------------------------------------
        public decimal Wert
        {
            // Holds the decoded number after scaling, and after kWh conversion for Wh data.
            get
            {
                return _Wert;
            }
        }
        public String ObisFull
        {
            get
            {
                return _ObisFull;
            }
        }
        public String Obis
        {
            get
            {
                return _Obis;
            }
        }

        public String Status
        {
            get
            {
                return _Status;
            }

        }

        public String ValueTime
        {
            get
            {
                return _ValueTime;
            }

        }

        public String Einheit
        {
            get
            {
                return _Einheit;
            }
        }
        public String EinheitOriginal
        {
            get
            {
                return _EinheitOriginal;
            }
        }
        public decimal Scaler
        {
            get
            {
                return _Scaler;
            }
        }
        public String WertAsText
        {
            get
            {
                return _WertAsText;
            }
        }
        public String ScalerAsText
        {
            get
            {
                return _ScalerAsText;
            }
        }

        public bool IsOK
        {
            get
            {
                return _isOK;
            }
        }

        /// <summary>
        /// Returns the number of items the constructor received, whether or not all of them were
        /// parsed.
        /// </summary>
        public int ListLen
        {
            get
            {
                return _ListLen;
            }
        }
        /// <summary>
        /// For four OBIS codes, this replaces the label from the constructor with a fixed name and
        /// writes it into _Kommentar, so later reads return the same text.
        /// </summary>
        public String Kommentar
        {
            get
            {
                // Language 1 is German, 2 is Polish, and anything else is English; codes not
                // listed here keep the label set during parsing.
                if (_Language == 1)
                {
                    switch (Obis)
                    {
                        case "0.0.9":
                            _Kommentar = "Server-ID";
                            break;
                        case "1.8.1":
                            _Kommentar = "Energie T1";
                            break;
                        case "1.8.2":
                            _Kommentar = "Energie T2";
                            break;
                        case "2.8.0":
                            _Kommentar = "Energie negativ";
                            break;
                    }
                }
                else if (_Language == 2)
                {
                    switch (Obis)
                    {
                        case "0.0.9":
                            _Kommentar = "Server-ID";
                            break;
                        case "1.8.1":
                            _Kommentar = "Energia T1";
                            break;
                        case "1.8.2":
                            _Kommentar = "Energia T2";
                            break;
                        case "2.8.0":
                            _Kommentar = "Energia negatywna";
                            break;
                    }
                }
                else
                {
                    switch (Obis)
                    {
                        case "0.0.9":
                            _Kommentar = "Server-ID";
                            break;
                        case "1.8.1":
                            _Kommentar = "Energy T1";
                            break;
                        case "1.8.2":
                            _Kommentar = "Energy T2";
                            break;
                        case "2.8.0":
                            _Kommentar = "Energy negativ";
                            break;
                    }
                }
                return _Kommentar;
            }
        }
        /// <summary>
        /// Gives one display line such as "1.8.1 :    12.3456    kWh", or "" if parsing threw.
        /// </summary>
        public override String ToString()
        {
            if (_isOK)
            {
                return _Obis + " :    " + _WertAsText + "    " + _Einheit;
            }
            else
            {
                return "";
            }
        }
        //---- E N D E --------------------------------------------------
    }
}

/*
 * Turns the first six elements of a list of parsed elements into one meter reading: element 0
 * gives the OBIS code, 1 a status, 2 a time value, 3 the unit, 4 the scaler and 5 the value
 * itself. The steps run in that order inside one try block, and the value step depends on the unit
 * and scaler found before it. A short list returns early with the later fields at their defaults
 * and IsOK still true. Any exception sets IsOK to false but keeps what was parsed up to then, and
 * the getters other than Kommentar only return these fields.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LorusFree {
  class SMLitemOBIS {
    readonly string _formatX2 = "{0:X2}";

    string _WertAsText;
    string _ScalerAsText;
    decimal _Wert;
    decimal _Scaler;
    string _ObisFull;
    string _Obis;
    string _Einheit;
    string _EinheitOriginal;
    string _Status;
    string _ValueTime;
    bool _isOK;
    int _ListLen;
    string _Kommentar;

    int _Language;

    /// <summary>
    /// All text fields start empty and the scaler at 1, so any step that returns early or is
    /// skipped still leaves a defined value.
    /// </summary>
    public SMLitemOBIS(in List<SMLitem> listSMLitem, int language) {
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
      // ListLen records the full count, including elements past the six that are read.
      _ListLen = listSMLitem.Count;
      byte ByteType;
      byte ByteLen;
      byte mask;
      byte[] bArr;
      StringBuilder sbTmp;
      StringBuilder sbTmpValue;
      int index = 0;

      _isOK = false;
      try {

        // IsOK is set true before parsing so that an early return counts as success; only the
        // catch clears it.
        _isOK = true;
        //==========================================================================================
        // OBIS Tab 1
        sbTmp = new StringBuilder();
        sbTmpValue = new StringBuilder();
        // An empty list throws here and is caught, which gives IsOK false.
        bArr = listSMLitem[0].B;
        // Only a 7-byte element is read: byte 0 is skipped and bytes 1 to 6 become A-B:C.D.E*F in
        // ObisFull and C.D.E in Obis, so 07 01 00 01 08 00 FF gives "1-0:1.8.0*255" and "1.8.0".
        // Any other length leaves both empty.
        if(bArr.Length == 7) {
          index = 1;
          sbTmp.Append(bArr[index++].ToString() + "-");
          sbTmp.Append(bArr[index++].ToString() + ":");
          sbTmp.Append(bArr[index].ToString() + ".");
          sbTmpValue.Append(bArr[index++].ToString() + ".");
          sbTmp.Append(bArr[index].ToString() + ".");
          sbTmpValue.Append(bArr[index++].ToString() + ".");
          sbTmp.Append(bArr[index].ToString() + "*");
          sbTmpValue.Append(bArr[index++].ToString());
          sbTmp.Append(bArr[index++].ToString());
          _ObisFull = sbTmp.ToString();
          _Obis = sbTmpValue.ToString();
          sbTmp.Clear();
          sbTmpValue.Clear();
        }
        // Each further step needs one more list element; a shorter list ends the constructor here
        // with IsOK still true.
        if(listSMLitem.Count < 2) { return; }
        index = 0;
        //==========================================================================================
        // OBIS Tab 2
        bArr = listSMLitem[1].B;
        mask = 128;
        // The first byte is split by masks: bit 7 flags a second length byte, bits 4 to 6 give the
        // type and bits 0 to 3 the length, so 0x63 is type 6 with length 3. With bit 7 set, the
        // next byte is added to the low nibble times 16, so 0x81 0x05 gives 21.
        bool bitLen2Byte = (bArr[index] & mask) == mask;
        mask = 112; ByteType = (byte)((bArr[index] & mask) >> 4);
        mask = 15;  ByteLen =  (byte)(bArr[index] & mask);
        if(bitLen2Byte) {
          index++; ByteLen = (byte)((ByteLen * 16) + bArr[index]);
        }
        index++;
        // A length of 0 or 1 means there is no payload; otherwise the ByteLen - 1 bytes after the
        // length byte or bytes are joined as hex without spaces, so 0x63 00 1A gives "001A".
        if(ByteLen == 0 || ByteLen == 1) {
          _Status = "";
        } else {
          for(int i = 1; i < ByteLen; i++) { sbTmp.Append(string.Format(_formatX2, bArr[index++])); }
          _Status = sbTmp.ToString();
          sbTmp.Clear();
        }
        if(listSMLitem.Count < 3) { return; }
        index = 0;

        //==========================================================================================
        // OBIS Tab 3
        bArr = listSMLitem[2].B;
        // The time element is read only when it has more than three bytes; otherwise ValueTime
        // stays empty.
        if(bArr.Length > 3) {
          mask = 128;
          bool bitLen2Byte_3 = (bArr[index] & mask) == mask;
          mask = 112; ByteType = (byte)((bArr[index] & mask) >> 4);
          mask = 15;  ByteLen =  (byte)(bArr[index] & mask);
          if(bitLen2Byte_3) {
            index++; ByteLen = (byte)((ByteLen * 16) + bArr[index]);
          }
          index++;
          if(ByteLen == 0 || ByteLen == 1) {
            _ValueTime = "";
          } else {
            for(int i = 1; i < ByteLen; i++) { sbTmp.Append(string.Format(_formatX2, bArr[index++])); }
            _ValueTime = sbTmp.ToString();
            sbTmp.Clear();
          }
        }

        if(listSMLitem.Count < 4) return;
        index = 0;
        //==========================================================================================
        // OBIS Tab 4
        bArr = listSMLitem[3].B;
        mask = 128;
        // Type and length are decoded as for the status; shorter elements leave the unit empty.
        if(bArr.Length > 1) {
          bool bitLen2Byte_4 = (bArr[index] & mask) == mask;
          mask = 112; ByteType = (byte)((bArr[index] & mask) >> 4);
          mask = 15;  ByteLen =  (byte)(bArr[index] & mask);
          if(bitLen2Byte_4) {
            index++; ByteLen = (byte)((ByteLen * 16) + bArr[index]);
          }
          index++;
          if(ByteLen == 0 || ByteLen == 1) { ;
          } else {
            // Only the first payload byte is matched. Code 30 is stored as Wh but shown as kWh,
            // which the value step relies on, while 28, 31, 34 and any unlisted code leave unit
            // and comment empty. Language 1 and 2 pick the second and third comment texts, any
            // other value the first.
            switch (bArr[index]) {
              case 27:
                _EinheitOriginal = "W";
                _Einheit = "W";
                if(_Language == 1) _Kommentar = "Leistung"; else
                  if(_Language == 2) _Kommentar = "Moc"; else
                _Kommentar = "Power";
                break;
              case 30:
                _EinheitOriginal = "Wh";
                _Einheit = "kWh";
                if(_Language == 1) _Kommentar = "Energie"; else
                  if(_Language == 2) _Kommentar = "Energia"; else
                _Kommentar = "Energy";
                break;
              case 29:
                _EinheitOriginal = "Var";
                _Einheit = "Var";
                if(_Language == 1) _Kommentar = "Leistung"; else
                  if(_Language == 2) _Kommentar = "Moc"; else
                _Kommentar = "Power";
                break;
              case 32:
                _EinheitOriginal = "Varh";
                _Einheit = "Varh";
                if(_Language == 1) _Kommentar = "Energie"; else
                  if(_Language == 2) _Kommentar = "Energia"; else
                _Kommentar = "Energy";
                break;
              case 33:
                _EinheitOriginal = "A";
                _Einheit = "A";
                if(_Language == 1) _Kommentar = "Strom"; else
                  if(_Language == 2) _Kommentar = "Prąd"; else
                _Kommentar = "Current";
                break;
              case 35:
                _EinheitOriginal = "V";
                _Einheit = "V";
                if(_Language == 1) _Kommentar = "Spannung"; else
                  if(_Language == 2) _Kommentar = "Napięcie"; else
                _Kommentar = "Voltage";
                break;
              case 44:
                _EinheitOriginal = "Hertz";
                _Einheit = "Hertz";
                if(_Language == 1) _Kommentar = "Frequenz"; else
                  if(_Language == 2) _Kommentar = "Częstotliwość"; else
                _Kommentar = "Frequency";
                break;
              case 28:
              case 31:
              case 34:
                ;
                break;
            }
            // The index is moved past the payload but is reset to 0 before the next element.
            index += (ByteLen - 1);
          }
        }

        if(listSMLitem.Count < 5) return;
        index = 0;
        //==========================================================================================
        // OBIS Tab 5
        bArr = listSMLitem[4].B;
        mask = 128;
        if(bArr.Length > 1) {
          bool bitLen2Byte_5 = (bArr[index] & mask) == mask;
          mask = 112; ByteType = (byte)((bArr[index] & mask) >> 4);
          mask = 15;  ByteLen =  (byte)(bArr[index] & mask);
          if(bitLen2Byte_5) {
            index++; ByteLen = (byte)((ByteLen * 16) + bArr[index]);
          }
          index++;
          // A length of 0 or 1 keeps the scaler at 1 and leaves ScalerAsText empty.
          if (ByteLen == 0 || ByteLen == 1) {
            _Scaler = 1;
          } else {
            // Bytes 1 to 6 give positive powers of ten and 255 down to 245 give negative ones, 255
            // being 10^-1 and 245 being 10^-11. Any other byte, 0 included, sets a scaler of 1
            // shown as "1".
            switch (bArr[index]) {
              case 1:   _Scaler = 10;      _ScalerAsText = "10"; break;
              case 2:   _Scaler = 100;     _ScalerAsText = "100"; break;
              case 3:   _Scaler = 1000;    _ScalerAsText = "1000"; break;
              case 4:   _Scaler = 10000;   _ScalerAsText = "10000"; break;
              case 5:   _Scaler = 100000;  _ScalerAsText = "100000"; break;
              case 6:   _Scaler = 1000000; _ScalerAsText = "1000000"; break;
              case 255: _Scaler = 0.1M;        _ScalerAsText = "0.1"; break;
              case 254: _Scaler = 0.01M;       _ScalerAsText = "0.01"; break;
              case 253: _Scaler = 0.001M;      _ScalerAsText = "0.001"; break;
              case 252: _Scaler = 0.0001M;     _ScalerAsText = "0.0001"; break;
              case 251: _Scaler = 0.00001M;    _ScalerAsText = "0.00001"; break;
              case 250: _Scaler = 0.000001M;   _ScalerAsText = "0.000001"; break;
              case 249: _Scaler = 0.0000001M;  _ScalerAsText = "0.0000001"; break;
              case 248: _Scaler = 0.00000001M; _ScalerAsText = "0.00000001"; break;
              case 247: _Scaler = 0.000000001M; _ScalerAsText = "0.000000001"; break;
              case 246: _Scaler = 0.0000000001M; _ScalerAsText = "0.0000000001"; break;
              case 245: _Scaler = 0.00000000001M; _ScalerAsText = "0.00000000001"; break;
              default:  _Scaler = 1;       _ScalerAsText = "1"; break;
            }
            index += (ByteLen - 1);
          }
        }

        if(listSMLitem.Count < 6) return;
        index = 0;
        //==========================================================================================
        // OBIS Tab 6
        bArr = listSMLitem[5].B;
        mask = 128;
        if(bArr.Length > 1) {
          bool bitLen2Byte_6 = (bArr[index] & mask) == mask;
          mask = 112; ByteType = (byte)((bArr[index] & mask) >> 4);
          mask = 15;  ByteLen =  (byte)(bArr[index] & mask);
          // The two-byte length counts both TL bytes; one is taken off, as the one-byte length
          // counts one.
          if(bitLen2Byte_6) {
            index++; ByteLen = (byte)((ByteLen * 16) + bArr[index] - 1);
          }
          index++;
          if (ByteLen == 0 || ByteLen == 1) {
            _Wert = 0;
            _WertAsText = "";
          } else {
            // Types 5 and 6 are integers; only up to 8 payload bytes are summed as big-endian
            // unsigned, and a type 5 whose top bit is set is taken as two's complement.
            if(ByteType == 5 || ByteType == 6) {
              if(ByteLen < 10) {
                // The sum below adds onto _Wert and so relies on the constructor having set it to
                // 0.
                decimal pot = 1;
                // Bytes are added from the last payload byte to the first with weights 1, 256,
                // 65536 and so on, leaving pot at 256 to the power of the byte count; for type 5
                // with bytes FF FE this gives 65534 - 65536 = -2.
                for(int q = ByteLen - 2; q > -1; q--) {
                  _Wert += pot * bArr[index + q];
                  pot *= 256;
                }
                if(ByteType == 5 && bArr[index] > 127) _Wert -= pot;
                // A scaler of exactly 1000 leaves a Wh value as it is, as Wh * 1000 / 1000 is kWh.
                if(_Scaler != 1000 || _EinheitOriginal != "Wh") {
                  // Other Wh values are scaled by scaler / 1000, so raw 12345 with scaler 0.1
                  // gives 1.2345 kWh; every other unit takes the scaler as it is.
                  if(_EinheitOriginal == "Wh") _Wert *= (_Scaler / 1000); else _Wert *= _Scaler;
                }
                _WertAsText = _Wert.ToString("G");
              }
            } else {
              // Non-integer values are rendered by OBIS code: three groups of codes get a comment
              // and each payload byte as a character after a space, and any other code gets each
              // byte as spaced hex.
              if(_Obis == "199.130.3" || _Obis == "96.50.1") {
                if(_Language == 1) _Kommentar = "Herstellercode"; else
                  if(_Language == 2) _Kommentar = "Kod producenta"; else
                _Kommentar = "Manufacturer code";
                for(int q = 1; q < ByteLen; q++) {
                  try { sbTmp.Append(" " + Convert.ToChar(bArr[index]).ToString()); } catch { sbTmp.Append(" " + string.Format(_formatX2, bArr[index])); }
                  index++;
                }
              } else if(_Obis == "0.2.0") {
                _Kommentar = "Firmware";
                for(int q = 1; q < ByteLen; q++) {
                  try { sbTmp.Append(" " + Convert.ToChar(bArr[index]).ToString()); } catch { sbTmp.Append(" " + string.Format(_formatX2, bArr[index])); }
                  index++;
                }
              } else if(_Obis == "96.90.2") {
                if(_Language == 1) _Kommentar = "Prüfsumme"; else
                  if(_Language == 2) _Kommentar = "Suma kontrolna"; else
                _Kommentar = "Checksum";
                for(int q = 1; q < ByteLen; q++) {
                  try { sbTmp.Append(" " + Convert.ToChar(bArr[index]).ToString()); } catch { sbTmp.Append(" " + string.Format(_formatX2, bArr[index])); }
                  index++;
                }
              } else {
                for(int q = 1; q < ByteLen; q++) {
                  sbTmp.Append(" " + string.Format(_formatX2, bArr[index]));
                  index++;
                }
              }
              // Text values keep their leading space, as in " 1A 2B".
              _WertAsText = (sbTmp.ToString());
            }
            index += (ByteLen - 1);
          }
        }
      } catch(Exception) {
        // Fields set before the failure keep their values; the others stay at their defaults.
        _isOK = false;
      }
    }

    public decimal Wert { get { return _Wert; } }
    public string ObisFull { get { return _ObisFull; } }
    public string Obis { get { return _Obis; } }
    public string Status { get { return _Status; } }
    public string ValueTime { get { return _ValueTime; } }
    public string Einheit { get { return _Einheit; } }
    public string EinheitOriginal { get { return _EinheitOriginal; } }
    public decimal Scaler { get { return _Scaler; } }
    public string WertAsText { get { return _WertAsText; } }
    public string ScalerAsText { get { return _ScalerAsText; } }
    public bool IsOK { get { return _isOK; } }
    public int ListLen { get { return _ListLen; } }
    /// <summary>
    /// For four OBIS codes the getter writes a fixed comment into _Kommentar, in the text set
    /// picked by the language index, before returning it; other codes return what the constructor
    /// set.
    /// </summary>
    public string Kommentar {
      get {
        if(_Language == 1) {
          switch (Obis) {
            case "0.0.9": _Kommentar = "Server-ID"; break;
            case "1.8.1": _Kommentar = "Energie T1"; break;
            case "1.8.2": _Kommentar = "Energie T2"; break;
            case "2.8.0": _Kommentar = "Energie negativ";  break;
          }
        } else if(_Language == 2) {
          switch (Obis) {
            case "0.0.9": _Kommentar = "Server-ID"; break;
            case "1.8.1": _Kommentar = "Energia T1"; break;
            case "1.8.2": _Kommentar = "Energia T2"; break;
            case "2.8.0": _Kommentar = "Energia negatywna";  break;
          }
        } else {
          switch (Obis) {
            case "0.0.9": _Kommentar = "Server-ID"; break;
            case "1.8.1": _Kommentar = "Energy T1"; break;
            case "1.8.2": _Kommentar = "Energy T2"; break;
            case "2.8.0": _Kommentar = "Energy negativ";  break;
          }
        }
        return _Kommentar;
      }
    }

    /// <summary>
    /// A failed parse renders as an empty string; otherwise it is the OBIS code, the value text and
    /// the display unit, as in "1.8.0 :    1.2345    kWh".
    /// </summary>
    public override string ToString() {
      if(_isOK) {
        return _Obis + " :    " + _WertAsText + "    " + _Einheit;
      } else { return ""; }
    }
  }
}

/*
 * Holds one parsed element: a type code, its raw bytes, a link to the enclosing element and its
 * nesting depth, and renders itself as an indented hex line. Length, ListPosition, LoopName and
 * LoopDeep have setters and start at 0 or -1; ToString reads only the type, the bytes and the
 * depth.
 */
using System;
using System.Text;

namespace LorusFree {
  class SMLitem {

    readonly string _formatX2 = "{0:X2}";

    int _Type;
    int _ListPosition = -1;
    SMLitem _Parent;
    byte[] _b;
    int _Length;
    int _LoopDeep;
    int _LoopName = -1;
    int _Language;

    /// <summary>
    /// The array and parent references are stored as given, so later changes to the caller's array
    /// show up here.
    /// </summary>
    public SMLitem(int type, in byte[] b, ref SMLitem parent, int language) {
      _b = b;
      _Type = type;
      _Parent = parent;
      _Language = language;
    }

    public int Type {
      get { return _Type; }
    }

    public SMLitem Parent {
      get { return _Parent; }
    }

    public int Length {
      get { return _Length; }
      set { _Length = value; }
    }

    public int ListPosition {
      get { return _ListPosition; }
      set { _ListPosition = value; }
    }

    /// <summary>
    /// Maps 0 to 24 to the capitals A to Z without Q, and 25 to 49 to the same letters in lower
    /// case; the default of -1 and any other value give a dot.
    /// </summary>
    public string LoopNameText {
      get {
        switch(_LoopName) {
        case 25: return "a";
        case 0:  return "A";
        case 26: return "b";
        case 1:  return "B";
        case 27: return "c";
        case 2:  return "C";
        case 28: return "d";
        case 3:  return "D";
        case 29: return "e";
        case 4:  return "E";
        case 30: return "f";
        case 5:  return "F";
        case 31: return "g";
        case 6:  return "G";
        case 32: return "h";
        case 7:  return "H";
        case 33: return "i";
        case 8:  return "I";
        case 34: return "j";
        case 9:  return "J";
        case 35: return "k";
        case 10: return "K";
        case 36: return "l";
        case 11: return "L";
        case 37: return "m";
        case 12: return "M";
        case 38: return "n";
        case 13: return "N";
        case 39: return "o";
        case 14: return "O";
        case 40: return "p";
        case 15: return "P";
        case 41: return "r";
        case 16: return "R";
        case 42: return "s";
        case 17: return "S";
        case 43: return "t";
        case 18: return "T";
        case 44: return "u";
        case 19: return "U";
        case 45: return "v";
        case 20: return "V";
        case 46: return "w";
        case 21: return "W";
        case 47: return "x";
        case 22: return "X";
        case 48: return "y";
        case 23: return "Y";
        case 49: return "z";
        case 24: return "Z";
        default: return ".";
        }
      }
    }

    public int LoopName {
      get { return _LoopName; }
      set { _LoopName = value; }
    }

    public int LoopDeep { // counts the number of sublevel-arrays
      get { return _LoopDeep; }
      set { _LoopDeep = value; }
    }

    public byte[] B {
      get { return _b; }
      set { _b = value; }
    }

    /// <summary>
    /// Indents by one space per LoopDeep level. Type 7 prints only the first byte and a colon, so
    /// depth 2 and byte 0x76 give "  76:", and it throws on an empty array. Other types print a
    /// space, the indent, the first byte with a colon, then each further byte after a space, so
    /// depth 1 and bytes 62 1E give "  62: 1E"; an empty array gives "".
    /// </summary>
    public override string ToString() {
      StringBuilder s = new StringBuilder(2);
      StringBuilder t = new StringBuilder(8);
      for(int i = 0; i < _LoopDeep; i++) { t.Append(" "); }
      if(_Type == 7) {
        if(_Parent == null) { s.Append(t.ToString() + string.Format(_formatX2, _b[0]) + ":"); }
        else {                s.Append(t.ToString() + string.Format(_formatX2, _b[0])+ ":"); }
      } else {
        bool startWithT = true;
        for(int i = 0; i < _b.Length; i++) {
          if(startWithT) {
            s.Append(" " + t.ToString() + string.Format(_formatX2, _b[i]) + ":");
            startWithT = false;
          } else {
            s.Append(string.Format(" {0:X2}", _b[i]));
          }
        }
      }
      return s.ToString();
    }
  }
}

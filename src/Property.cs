/*
 * Holds a table of devices as parallel arrays indexed by slot and writes it to, or reads it from,
 * a tab-separated .dat file. The first constructor gives an empty table. The second fills one from
 * a saved file and takes Number and Mappe back from the file name, so Save writes a loaded table
 * to the same name when Folder is unchanged. Clear sets every slot to its defaults, and both
 * constructors and a failed load rely on it.
 */
using System;
using System.IO;

namespace LorusTask
{
    /// <summary>
    /// The device table: slots 1 to 250 (slot 0 is not used), kept in the folder as
    /// "&lt;Number&gt; &lt;Mappe&gt;.dat", one tab-separated line per active slot.
    /// </summary>
    public class Property
    {
        private const int _slots = 251;
        public string Number = "";
        public int Mappe;
        public string Language;
        public string Folder;
        public bool IsFileOK;
        /// <summary>
        /// Only slots marked here are written by Save; values left in the other arrays of an
        /// inactive slot are not saved.
        /// </summary>
        public bool[] _listActive = new bool[_slots];
        public int[] _listPrimAdr = new int[_slots];
        public int[] _listIdento = new int[_slots];
        public int[] _listBaudrate = new int[_slots];
        public string[] _listDescription = new string[_slots];
        public string[] _listMbusMAN = new string[_slots];
        public int[] _listMbusMediumInt = new int[_slots];
        public string[] _listMbusMediumString = new string[_slots];
        public int[] _listMbusVersion = new int[_slots];
        public int[] _listSerial = new int[_slots];
        public bool[] _listSecondaryAddressingMode = new bool[_slots];

        /// <summary>
        /// Clear must run because new arrays hold null strings and 0 idents; after it, Idento is -1
        /// and every string is empty.
        /// </summary>
        public Property(string language, string folder)
        {
            Language = language;
            Folder = folder;
            Clear();
        }

        /// <summary>
        /// Loads the table saved at path, whose file name gives Number and Mappe. IsFileOK is false
        /// when it can't be read. The two flags are not used.
        /// </summary>
        public Property(string path, bool flag1, string language, string folder, bool flag2) : this(language, folder)
        {
            try
            {
                // Backslashes become slashes so that GetFileNameWithoutExtension also finds the
                // name where '/' is the only separator. Example: "C:\data\12 345 3.dat" gives the
                // name "12 345 3".
                string name = Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
                // The split is at the last space, so Number may itself contain spaces: "12 345 3"
                // gives Number "12 345" and Mappe 3. A name without a space makes LastIndexOf
                // return -1, and Substring then throws.
                Number = name.Substring(0, name.LastIndexOf(' '));
                Mappe = int.Parse(name.Substring(name.LastIndexOf(' ') + 1));
                // Each line's first field is its slot. A slot outside 0 to 250 or a non-numeric
                // field throws and ends the load. A slot that appears twice keeps the values of
                // its later line.
                foreach (string line in File.ReadAllLines(path))
                {
                    // A line with fewer than 11 fields throws an IndexOutOfRangeException on the
                    // missing index; the field order must match the one Save writes.
                    string[] v = line.Split('\t');
                    int i = int.Parse(v[0]);
                    _listActive[i] = true;
                    _listPrimAdr[i] = int.Parse(v[1]);
                    _listIdento[i] = int.Parse(v[2]);
                    _listBaudrate[i] = int.Parse(v[3]);
                    _listMbusMAN[i] = v[4];
                    _listMbusMediumInt[i] = int.Parse(v[5]);
                    _listMbusMediumString[i] = v[6];
                    _listMbusVersion[i] = int.Parse(v[7]);
                    _listSerial[i] = int.Parse(v[8]);
                    // bool.Parse accepts the "True" and "False" text that Save writes for this
                    // field.
                    _listSecondaryAddressingMode[i] = bool.Parse(v[9]);
                    _listDescription[i] = v[10];
                }
                IsFileOK = true;
            }
            catch (Exception)
            {
                // Clear drops the slots already filled before the failing line, so a half-read
                // table never remains. Number and Mappe keep whatever was parsed before the
                // failure.
                Clear();
                IsFileOK = false;
            }
        }

        public void Clear()
        {
            for (int i = 0; i < _slots; i++)
            {
                _listActive[i] = false;
                _listPrimAdr[i] = 0;
                _listIdento[i] = -1;
                _listBaudrate[i] = 0;
                _listDescription[i] = "";
                _listMbusMAN[i] = "";
                _listMbusMediumInt[i] = 0;
                _listMbusMediumString[i] = "";
                _listMbusVersion[i] = 0;
                _listSerial[i] = 0;
                _listSecondaryAddressingMode[i] = false;
            }
        }

        /// <summary>
        /// Overwrites the file Folder\Number Mappe.dat, the name the loading constructor splits
        /// apart. It writes the active slots from 1 to 250 in slot order; slot 0 is never written.
        /// </summary>
        public void Save()
        {
            using (StreamWriter sw = new StreamWriter(Folder + @"\" + Number + " " + Mappe + ".dat"))
            {
                for (int i = 1; i < _slots; i++)
                {
                    if (_listActive[i])
                    {
                        // The fields go in the order the loading constructor reads them, v[0] to
                        // v[10], with the description last.
                        sw.WriteLine(string.Join("\t", i, _listPrimAdr[i], _listIdento[i], _listBaudrate[i], _listMbusMAN[i], _listMbusMediumInt[i],
                            _listMbusMediumString[i], _listMbusVersion[i], _listSerial[i], _listSecondaryAddressingMode[i], _listDescription[i]));
                    }
                }
            }
        }
    }
}

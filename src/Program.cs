/*
 * Starts the Windows Forms application with visual styles and GDI text rendering, then runs Form1
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace LorusFree
{
    static class Program
    {
        public const string _Version = "V2024-07-13";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}

// Replacement of the outside control RichTextBoxPrintCtrl: a RichTextBox that prints its text page
// by page. The original sends Win32 messages, which Mono does not have; this one draws the plain
// text with GDI+ into the page's margins.
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RichTextBoxPrintCtrl
{
    public class RichTextBoxPrintCtrl : RichTextBox
    {
        /// <summary>
        /// Draws the text from charFrom up to charTo into the margins of the page and returns the
        /// index of the first character that did not fit.
        /// </summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            string text = Text.Substring(charFrom, charTo - charFrom);
            e.Graphics.MeasureString(text, Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out int fitted, out int lines);
            e.Graphics.DrawString(text.Substring(0, fitted), Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
            return charFrom + fitted;
        }
    }
}

using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// Shows a script given in the RTF-marked form the schema builds (\cfN colours, \par line
    /// breaks); Text is then the plain script.
    /// </summary>
    public class SQLTextBox : RichTextBox
    {
        private const string Header = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Courier New;}}{\colortbl ;\red0\green0\blue0;\red0\green128\blue0;\red0\green0\blue255;}\f0\fs18 ";

        public SQLTextBox()
        {
            this.Font = new Font(FontFamily.GenericMonospace, 9f);
            this.WordWrap = false;
        }

        public string FormattedText
        {
            set
            {
                // Braces and backslashes that are not the script's own control words are escaped
                // for RTF.
                string body = Regex.Replace(value ?? string.Empty, @"\\(?!par\b|cf\d)", @"\\");
                body = body.Replace("{", @"\{").Replace("}", @"\}").Replace("\r", "").Replace("\n", @"\par ");
                this.Rtf = Header + body + "}";
            }
        }
    }
}

// Stand-in for the outside Puzzle.Windows.Forms syntax box: a plain multi-line WinForms TextBox
// that opens and saves a file; no highlighting.
using System.IO;
using System.Windows.Forms;

namespace Puzzle.Windows.Forms
{
    public class SyntaxBoxControl : TextBox
    {
        public SyntaxBoxControl()
        {
            Multiline = true;
            AcceptsTab = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
        }

        public void Open(string path)
        {
            Text = File.ReadAllText(path);
        }

        public void Save(string path)
        {
            File.WriteAllText(path, Text);
        }
    }
}

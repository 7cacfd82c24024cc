// Stand-in for the outside FarsiLibrary.Win tab strip: only the members the program calls,
// handed on to WinForms' own TabControl and TabPage.
using System.Windows.Forms;

namespace FarsiLibrary.Win
{
    public class FATabStrip : TabControl
    {
        public TabPageCollection Items
        {
            get { return TabPages; }
        }

        public FATabStripItem SelectedItem
        {
            get { return (FATabStripItem)SelectedTab; }
            set { SelectedTab = value; }
        }

        public void AddTab(FATabStripItem tab)
        {
            TabPages.Add(tab);
        }

        public void RemoveTab(FATabStripItem tab)
        {
            TabPages.Remove(tab);
        }
    }

    public class FATabStripItem : TabPage
    {
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}

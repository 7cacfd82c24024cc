/*
 * Checks the options dialog against what it saves to settings and the registry, and checks the two
 * server dialogs against a hand-written server folder. Open builds fOptions over a fresh main form
 * and pumps messages so the controls hold the stored values. SaveAndClose only clicks the save
 * button, and each test opens a new dialog to read values back. Every test runs inside a
 * TestServer, so the settings.conf it writes is deleted afterwards. Rows flattens ListView items
 * into space-joined text so whole rows can be compared.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Script_Editor;
using Xunit;

namespace Tests
{
    public class OptionsTests
    {
        static fOptions Open()
        {
            fOptions options = new fOptions(new fMain());
            options.Show();
            Application.DoEvents();
            return options;
        }

        static void SaveAndClose(fOptions options)
        {
            TestServer.Find<Button>(options, "okButton_SaveSettings").PerformClick();
        }

        [Fact]
        public void OptionsAreShownAgainAsSaved()
        {
            using (new TestServer())
            {
                fOptions options = Open();
                // Changes four checkboxes and two colour swatches, saves, then opens a second
                // dialog to see them reloaded. Colours are compared through ToArgb because a
                // colour read back from storage is not equal to a named Color even when its
                // channels match.
                TestServer.Find<CheckBox>(options, "autoupdateCheckBox").Checked = true;
                TestServer.Find<CheckBox>(options, "autocompletionCheckBox").Checked = true;
                TestServer.Find<CheckBox>(options, "chkHighlightLine").Checked = false;
                TestServer.Find<CheckBox>(options, "chkTabGuides").Checked = false;
                TestServer.Find<Label>(options, "colLineHighlight").BackColor = Color.Beige;
                TestServer.Find<Label>(options, "colBackColor").BackColor = Color.Navy;
                SaveAndClose(options);

                options = Open();
                Assert.True(TestServer.Find<CheckBox>(options, "autoupdateCheckBox").Checked);
                Assert.True(TestServer.Find<CheckBox>(options, "autocompletionCheckBox").Checked);
                Assert.False(TestServer.Find<CheckBox>(options, "chkHighlightLine").Checked);
                Assert.False(TestServer.Find<CheckBox>(options, "chkTabGuides").Checked);
                Assert.Equal(Color.Beige.ToArgb(), TestServer.Find<Label>(options, "colLineHighlight").BackColor.ToArgb());
                Assert.Equal(Color.Navy.ToArgb(), TestServer.Find<Label>(options, "colBackColor").BackColor.ToArgb());
                options.Close();
            }
        }

        [Fact]
        public void ClickedSwatchIsRecoloured()
        {
            using (new TestServer())
            {
                fOptions options = Open();
                Label number = TestServer.Find<Label>(options, "numColor");
                // The line-highlight colour is recorded first to show that clicking numColor
                // recolours only that one label.
                Color highlight = TestServer.Find<Label>(options, "colLineHighlight").BackColor;

                // The colour dialog is answered with the colour it offers first, black.
                TestServer.AnswerDialogs(() =>
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(number, new object[] { EventArgs.Empty }));

                Assert.Equal(Color.Black.ToArgb(), number.BackColor.ToArgb());
                Assert.Equal(highlight, TestServer.Find<Label>(options, "colLineHighlight").BackColor);
                options.Close();
            }
        }

        [Fact]
        public void LuaFilesAreAssociatedAndTheAssociationRemoved()
        {
            using (new TestServer())
            {
                fOptions options = Open();
                // The box starts unchecked, so the test expects no .lua association to exist
                // beforehand.
                Assert.False(TestServer.Find<CheckBox>(options, "fileAssociationCheckBox").Checked);
                TestServer.Find<CheckBox>(options, "fileAssociationCheckBox").Checked = true;
                SaveAndClose(options);

                // Saving with the box checked sets .lua's default value to Script_Editor.lua. That
                // key's open command runs this executable with the file path quoted as %1.
                Assert.Equal("Script_Editor.lua", Registry.ClassesRoot.OpenSubKey(".lua").GetValue(""));
                string command = (string)Registry.ClassesRoot.OpenSubKey(@"Script_Editor.lua\shell\open\command").GetValue("");
                Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", command);

                options = Open();
                Assert.True(TestServer.Find<CheckBox>(options, "fileAssociationCheckBox").Checked);
                TestServer.Find<CheckBox>(options, "fileAssociationCheckBox").Checked = false;
                SaveAndClose(options);
                // Unchecking and saving removes the .lua key entirely, so OpenSubKey returns null.
                Assert.Null(Registry.ClassesRoot.OpenSubKey(".lua"));
            }
        }

        [Fact]
        public void ServerDialogsListTheServerFolder()
        {
            using (TestServer server = new TestServer())
            {
                string folder = server.Folder + "/mods/deathmatch/";
                Directory.CreateDirectory(folder + "modules");
                File.WriteAllText(folder + "modules/a.dll", "");
                File.WriteAllText(folder + "modules/b.so", "");
                // The conf names b.so as a module and gives the two resources different startup,
                // protected and default attributes; race has no protected attribute at all.
                File.WriteAllText(folder + "mtaserver.conf", "<config><module src=\"b.so\"/>" +
                    "<resource src=\"admin\" startup=\"1\" protected=\"1\" default=\"false\"/><resource src=\"race\" startup=\"0\" default=\"true\"/></config>");

                // The forms are built but never shown, and each one's first control is taken as
                // its list, so the rows must already be filled at construction.
                ListView modules = (ListView)new fServerModules().Controls[0];
                ListView resources = (ListView)new fStartupResources().Controls[0];

                // Modules read "file listed", with Yes only for b.so. In the resource rows, 1 and
                // true read Yes, while 0, false and a missing protected attribute read No.
                Assert.Equal(new[] { "a.dll No", "b.so Yes" }, Rows(modules));
                Assert.Equal(new[] { "admin Yes Yes No", "race No No Yes" }, Rows(resources));
            }
        }

        static string[] Rows(ListView list)
        {
            string[] rows = new string[list.Items.Count];
            for (int i = 0; i < rows.Length; i++)
            {
                // rows[i] starts null, so the first cell gets no leading space and each later cell
                // is joined with one.
                foreach (ListViewItem.ListViewSubItem cell in list.Items[i].SubItems)
                    rows[i] += (rows[i] == null ? "" : " ") + cell.Text;
            }
            return rows;
        }
    }
}

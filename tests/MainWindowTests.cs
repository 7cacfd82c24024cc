using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Core;
using FarsiLibrary.Win;
using Puzzle.Windows.Forms;
using Script_Editor;
using Xunit;

namespace Tests
{
    public class MainWindowTests
    {
        const string Meta = "<meta><script src=\"race.lua\"/><file src=\"img.png\"/></meta>";

        static SyntaxBoxControl OpenFirstFile(fMain main)
        {
            main.Show();
            Application.DoEvents();
            ListBox files = TestServer.Find<ListBox>(main, "lbFiles");
            files.SelectedIndex = 0;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { EventArgs.Empty });
            return (SyntaxBoxControl)main.vsTabStrip.SelectedItem.Controls[0];
        }

        [Fact]
        public void ResourceFileOpensInATabAndSaves()
        {
            using (TestServer server = new TestServer())
            {
                string folder = server.AddResource("race", Meta, "race.lua", "print('old')");
                fMain main = new fMain();
                SyntaxBoxControl editor = OpenFirstFile(main);

                Assert.Equal("print('old')", editor.Text);
                MtaResourceFile file = (MtaResourceFile)main.vsTabStrip.SelectedItem.Tag;
                Assert.Same(main.vsTabStrip.SelectedItem, file.Tab);
                editor.Text = "print('new')";
                MenuStrip menu = TestServer.Find<MenuStrip>(main, "menuStrip");
                ((ToolStripMenuItem)menu.Items[0]).DropDownItems[0].PerformClick();
                Assert.Equal("print('new')", File.ReadAllText(folder + "/race.lua"));

                // Opening it again selects its tab; excluding it closes the tab.
                OpenFirstFile(main);
                Assert.Single(main.vsTabStrip.Items);
                Assert.True(file.ParentResource.ExcludeFile(file));
                Assert.Empty(main.vsTabStrip.Items);
                main.Close();
            }
        }

        [Fact]
        public void ErrorHandlerSavesTheOpenTabs()
        {
            using (TestServer server = new TestServer())
            {
                string folder = server.AddResource("race", Meta, "race.lua", "print('old')");
                fMain main = new fMain();
                fErrorHandler handler = new fErrorHandler(main);
                OpenFirstFile(main).Text = "print('unsaved')";

                handler.UnhandledThreadExceptionHandler(this, new ThreadExceptionEventArgs(new InvalidOperationException("test")));

                Assert.Equal("print('unsaved')", File.ReadAllText(folder + "/race.lua"));
                Assert.False(main.Visible);
                Assert.True(new FileInfo(handler.dumppath).Length > 0);
                Directory.Delete(Path.GetDirectoryName(handler.dumppath), true);
                handler.Close();
                main.Close();
            }
        }

        [Fact]
        public void UpdateIsInstalledWhenTheWindowCloses()
        {
            string updates = Application.StartupPath + "/updates";
            string installed = Application.StartupPath + "/update-test.txt";
            try
            {
                Directory.CreateDirectory(updates);
                using (ZipArchive zip = ZipFile.Open(updates + "/MTASE.9.9.zip", ZipArchiveMode.Create))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("update-test.txt").Open()))
                    writer.Write("new version");
                File.WriteAllText(installed, "old version");
                fMain main = new fMain();
                main.Show();
                main.InstallUpdatesAfterClose = true;
                main.LatestRelease = "MTASE.9.9.zip";

                Win32API.SendMessage(main.Handle, 0x0010, IntPtr.Zero, IntPtr.Zero);
                for (int i = 0; i < 100 && !main.IsDisposed; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }

                Assert.True(main.IsDisposed);
                Assert.Equal("new version", File.ReadAllText(installed));
                Assert.Equal("old version", File.ReadAllText(installed + ".old"));
            }
            finally
            {
                Directory.Delete(updates, true);
                File.Delete(installed);
                File.Delete(installed + ".old");
            }
        }
    }
}

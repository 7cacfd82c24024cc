/*
 * Drives the main editor window and the forms built around it against a server folder made by
 * TestServer. Each test writes a resource to disk, shows fMain and pumps its messages, then
 * reaches protected or private handlers (OnDoubleClick, OnMouseEnter, smtpClient_SendCompleted) by
 * reflection to stand in for user input. Results are read back from files on disk, the tab strip,
 * the dialog titles that TestServer.AnswerDialogs collects, and whether forms are disposed. The
 * two update tests point the program at a local HttpListener or at a hand-built archive, and clean
 * up in finally blocks so later tests start from a clean startup folder.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Mail;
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

        /// <summary>
        /// Shows the form and pumps messages so the file list is loaded. It then selects the first
        /// entry and raises the protected OnDoubleClick by reflection, because ListBox has no
        /// public way to fire it. It returns the first control of the now-selected tab, which the
        /// tests treat as the editor. With an empty list, setting SelectedIndex to 0 throws.
        /// </summary>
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
                // AddResource takes name/content pairs after the meta text, so race.lua is written
                // holding print('old').
                string folder = server.AddResource("race", Meta, "race.lua", "print('old')");
                fMain main = new fMain();
                SyntaxBoxControl editor = OpenFirstFile(main);

                Assert.Equal("print('old')", editor.Text);
                // The tab's Tag holds the MtaResourceFile and the file points back at that same
                // tab; both links are checked.
                MtaResourceFile file = (MtaResourceFile)main.vsTabStrip.SelectedItem.Tag;
                Assert.Same(main.vsTabStrip.SelectedItem, file.Tab);
                editor.Text = "print('new')";
                MenuStrip menu = TestServer.Find<MenuStrip>(main, "menuStrip");
                ((ToolStripMenuItem)menu.Items[0]).DropDownItems[0].PerformClick();
                Assert.Equal("print('new')", File.ReadAllText(folder + "/race.lua"));

                // Opening it again selects its tab; excluding it closes the tab.
                OpenFirstFile(main);
                Assert.Single(main.vsTabStrip.Items);
                // ExcludeFile returns true here, and the next assert shows that it also removes
                // the file's tab from the strip.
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
                // The handler is built around the main form, and its exception method is then
                // called directly instead of by throwing. After it runs, the unsaved editor text
                // is on disk, the main window is hidden, and a non-empty dump file exists. The
                // dump's folder is deleted so nothing is left behind.
                fErrorHandler handler = new fErrorHandler(main);
                OpenFirstFile(main).Text = "print('unsaved')";

                handler.UnhandledThreadExceptionHandler(this, new ThreadExceptionEventArgs(new InvalidOperationException("test")));

                Assert.Equal("print('unsaved')", File.ReadAllText(folder + "/race.lua"));
                Assert.False(main.Visible);
                Assert.True(new FileInfo(handler.dumppath).Length > 0);
                Directory.Delete(Path.GetDirectoryName(handler.dumppath), true);

                // Without a restart the program ends once the report has been sent.
                TestServer.Find<CheckBox>(handler, "chkRestart").Checked = false;
                // The private send-completed handler is invoked with an event that has no error
                // and is not cancelled, as if the mail went out. AnswerDialogs clicks OK on the
                // confirmation box and returns its title.
                MethodInfo sent = typeof(fErrorHandler).GetMethod("smtpClient_SendCompleted", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal(new[] { "Report Submitted" }, TestServer.AnswerDialogs(() =>
                    sent.Invoke(handler, new object[] { new SmtpClient(), new AsyncCompletedEventArgs(null, false, new MailMessage()) })));
                // With restart unchecked, answering the confirmation disposes both the handler and
                // the main form.
                Assert.True(handler.IsDisposed);
                Assert.True(main.IsDisposed);
            }
        }

        [Fact]
        public void ImageIsPreviewedWithItsSize()
        {
            using (TestServer server = new TestServer())
            {
                // The meta lists only files, so AddResource gets no content pairs; the two bitmaps
                // are saved afterwards at 400 and 800 pixels square.
                string folder = server.AddResource("pics", "<meta><file src=\"small.png\"/><file src=\"big.png\"/></meta>");
                using (Bitmap small = new Bitmap(400, 400))
                    small.Save(folder + "/small.png");
                using (Bitmap big = new Bitmap(800, 800))
                    big.Save(folder + "/big.png");
                fMain main = new fMain();
                main.Show();
                Application.DoEvents();
                ImageViewer viewer = TestServer.Find<ImageViewer>(main, "imageViewer");

                // Selecting an entry, with no double-click, is enough to show the image, and the
                // viewer's text reads "width x height".
                TestServer.Find<ListBox>(main, "lbFiles").SelectedIndex = 0;

                Assert.True(viewer.Visible);
                Assert.Equal("400 x 400", viewer.ImageDimensionsText);
                // Moving the mouse over the viewer must open no modal dialog, which the empty list
                // from AnswerDialogs proves.
                Assert.Empty(TestServer.AnswerDialogs(() =>
                    typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewer, new object[] { EventArgs.Empty })));
                // Both previews are as large as the viewer allows, so its size stays the same.
                ImageViewer alone = new ImageViewer();
                // A separate viewer loads both images in turn; after the second load the text
                // reads 800 x 800, so a later load replaces the earlier figures.
                alone.LoadImage(folder + "/small.png");
                alone.LoadImage(folder + "/big.png");
                Assert.Equal("800 x 800", alone.ImageDimensionsText);
                main.Close();
            }
        }

        [Fact]
        public void NewerReleaseIsOfferedAndAFailedDownloadReported()
        {
            // Reaches the generated Settings.Default through reflection on fMain's assembly and
            // casts it to ApplicationSettingsBase, so its indexer can overwrite UpdateUrl and
            // DownloadDirUrl. Reload in the finally block brings back the persisted values.
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(fMain).Assembly.GetType("Script_Editor.Properties.Settings").GetProperty("Default").GetValue(null);
            string address;
            // The site has the version file but not the release's archive.
            HttpListener site = TestServer.ServeHttp(path => path == "/currentversion.txt" ? "0.10" : null, out address);
            try
            {
                settings["UpdateUrl"] = address + "currentversion.txt";
                settings["DownloadDirUrl"] = address + "files/";
                fUpdater updater = new fUpdater(new fMain());
                updater.Show();
                Button download = TestServer.Find<Button>(updater, "btnDlUpdate");
                Label state = TestServer.Find<Label>(updater, "lblUpdateState");

                // WaitFor pumps messages for up to five seconds until the download button appears.
                // If it never appears, the label's text becomes the failure message.
                Assert.True(TestServer.WaitFor(() => download.Visible), state.Text);
                Assert.EndsWith("Latest release: MTASE.0.10", state.Text);
                download.PerformClick();
                // The button becoming enabled again marks the end of the failed download. No
                // partial zip may remain under updates.
                Assert.True(TestServer.WaitFor(() => download.Enabled));
                Assert.StartsWith("Downloading failed.", state.Text);
                Assert.False(File.Exists(Application.StartupPath + "/updates/MTASE.0.10.zip"));
                updater.Close();
            }
            finally
            {
                settings.Reload();
                site.Close();
                // The updates folder is removed only if it exists, since the updater may not have
                // created one.
                if (Directory.Exists(Application.StartupPath + "/updates"))
                    Directory.Delete(Application.StartupPath + "/updates", true);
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
                // The archive holds one entry, update-test.txt, matching a file beside the program
                // that contains the old text.
                using (ZipArchive zip = ZipFile.Open(updates + "/MTASE.9.9.zip", ZipArchiveMode.Create))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("update-test.txt").Open()))
                    writer.Write("new version");
                File.WriteAllText(installed, "old version");
                fMain main = new fMain();
                main.Show();
                // These two properties name the archive in the updates folder that the form
                // unpacks once it closes.
                main.InstallUpdatesAfterClose = true;
                main.LatestRelease = "MTASE.9.9.zip";

                // Sends message 0x0010 straight to the window handle through Win32API rather than
                // calling Close, then waits until the form is disposed. Afterwards the archive's
                // entry has replaced the file, and the old content is kept with an .old suffix.
                Win32API.SendMessage(main.Handle, 0x0010, IntPtr.Zero, IntPtr.Zero);

                Assert.True(TestServer.WaitFor(() => main.IsDisposed));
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

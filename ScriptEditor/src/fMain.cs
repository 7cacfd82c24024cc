/*
 * Main editor window. Loading fills the resource combo box, picking a resource lists its files,
 * picking an image previews it, and double-clicking a file opens it in a tab. Each tab's Tag holds
 * its source, either an MtaResourceFile or a plain path, and GetPath turns it into the path used
 * for both opening and saving. When shown the window may start the updater. When closed with
 * InstallUpdatesAfterClose set, it extracts the zip named by LatestRelease over the program folder
 * before Program restarts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using Puzzle.Windows.Forms;

using FarsiLibrary.Win;

using Core;

namespace Script_Editor
{
    public partial class fMain : Form
    {
        /// <summary>
        /// Program reads this after Application.Run returns, to decide on a restart. LatestRelease
        /// must name a zip in the updates folder by then.
        /// </summary>
        public bool InstallUpdatesAfterClose;
        public string LatestRelease;
        /// <summary>
        /// Each resource records its combo row in ComboBoxIndex, which is how a selection is
        /// matched back to it.
        /// </summary>
        List<MtaResource> resources = new List<MtaResource>();

        public fMain()
        {
            InitializeComponent();
        }

        private void fMain_Load(object sender, EventArgs e)
        {
            // An unset server path gives "", so nothing loads and the combo stays empty. The
            // string is the row placed before zipped resources.
            if (MTAPaths.GetMTAResourcesPath().Length > 0)
                resources = MtaResource.LoadAllMTAResources(ref cbResources, "-- zipped resources --");
            // Setting the index raises SelectedIndexChanged, which fills the file list.
            if (cbResources.Items.Count > 0)
                cbResources.SelectedIndex = 0;
        }

        private void fMain_Shown(object sender, EventArgs e)
        {
            // A missing setting reads as "1", so auto-update is on unless turned off.
            if (DirectIniFile.ReadProfileValue(Application.StartupPath + @"\settings.conf", "UPDATER", "autoupdate", "1") == "1")
                new fUpdater(this).Show(this);
        }

        private void fMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!InstallUpdatesAfterClose)
                return;
            using (ZipArchive archive = ZipFile.OpenRead(Application.StartupPath + "\\updates\\" + LatestRelease))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.Combine(Application.StartupPath, entry.FullName);
                    // Parent folders are created for every entry, including directory entries;
                    // those have an empty Name and nothing to extract.
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    if (entry.Name.Length == 0)
                        continue;
                    // A running program's files can be renamed but not overwritten.
                    if (File.Exists(target))
                    {
                        // A ".old" file from an earlier update is removed first, since File.Move
                        // fails if its target exists. File.Delete does nothing when the file is
                        // absent.
                        File.Delete(target + ".old");
                        File.Move(target, target + ".old");
                    }
                    // ExtractToFile throws if the target exists, which the rename above prevents.
                    entry.ExtractToFile(target);
                }
            }
        }

        private void cbResources_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbFiles.Items.Clear();
            // The separator row matches no resource, so selecting it leaves the list empty.
            foreach (MtaResource resource in resources)
                if (resource.ComboBoxIndex == cbResources.SelectedIndex)
                    lbFiles.Items.AddRange(resource.AllLoadedFiles.ToArray());
        }

        private void lbFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            MtaResourceFile file = (MtaResourceFile)lbFiles.SelectedItem;
            // A cleared selection is treated as having no extension, so the viewer hides.
            // Lower-casing lets "IMG.PNG" match.
            string extension = file != null ? Path.GetExtension(file.MetaSource).ToLower() : "";
            // Image.FromFile takes only this system's separators, and FullPath joins with '\\'.
            if ((extension == ".png" || extension == ".jpg" || extension == ".bmp") && imageViewer.LoadImage(file.FullPath.Replace('\\', Path.DirectorySeparatorChar)))
                imageViewer.Show();
            else
                imageViewer.Hide();
        }

        private void lbFiles_DoubleClick(object sender, EventArgs e)
        {
            MtaResourceFile file = (MtaResourceFile)lbFiles.SelectedItem;
            if (file == null)
                return;
            if (file.IsOpened)
                vsTabStrip.SelectedItem = file.Tab;
            else
                file.Tab = OpenFile(file.MetaSource, file);
        }

        /// <summary>
        /// Opens a new tab; its Tag is the MtaResourceFile it shows, or the path of a file given
        /// on the command line.
        /// </summary>
        public FATabStripItem OpenFile(string title, object file)
        {
            // The file is read before the tab is added, so an unreadable path throws before any
            // tab appears.
            FATabStripItem tab = new FATabStripItem();
            tab.Title = title;
            tab.Tag = file;
            SyntaxBoxControl syntaxBox = new SyntaxBoxControl();
            syntaxBox.Dock = DockStyle.Fill;
            syntaxBox.Open(GetPath(tab));
            tab.Controls.Add(syntaxBox);
            vsTabStrip.AddTab(tab);
            vsTabStrip.SelectedItem = tab;
            return tab;
        }

        private static string GetPath(FATabStripItem tab)
        {
            MtaResourceFile file = tab.Tag as MtaResourceFile;
            // A command-line tab holds a string path; any other Tag type would fail the cast.
            return file != null ? file.FullPath : (string)tab.Tag;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FATabStripItem tab = vsTabStrip.SelectedItem;
            if (tab != null)
                ((SyntaxBoxControl)tab.Controls[0]).Save(GetPath(tab));
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new fOptions(this).ShowDialog();
        }
    }
}

/*
 * Checks a remote version string against the local Version setting, lets the user download the
 * matching zip into an 'updates' folder beside the program, and hands installation to the main
 * form. Loading the form starts a background thread that makes the HTTP request, and the thread
 * marshals the reply to the UI thread through Invoke. UpdateRequestEnded sets latestRelease, which
 * the download URL, the zip path and the install hand-off all build on. The text of btnDlUpdate
 * doubles as state: "Download updates" starts an async download on the shared webClient, and
 * "Install updates" hands over to the main form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;
using Core;

namespace Script_Editor
{
    public partial class fUpdater : Form
    {
        public fUpdater( fMain mainform )
        {
            mainForm = mainform;
            InitializeComponent();
        }

        /// <summary>
        /// The timer shows 1, 2, 3, 4, then 0 dots, one step per 250 ms tick.
        /// </summary>
        int dotCount = 1;
        /// <summary>
        /// Set in the same UI-thread call that makes btnDlUpdate visible.
        /// </summary>
        string latestRelease;
        fMain mainForm;

        private void fUpdater_Load(object sender, EventArgs e)
        {
            // A background thread, so a slow request neither blocks the dialog nor keeps the
            // process alive on exit.
            Thread t = new Thread(new ThreadStart(checkForUpdates));
            t.Name = "web request thread";
            t.IsBackground = true;
            t.Start();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancelling makes DownloadUpdateComplete run with Cancelled set, and that run deletes
            // the partial zip.
            if (webClient.IsBusy) webClient.CancelAsync();
            this.Close();
        }

        private void tmrLabelUpdate_Tick(object sender, EventArgs e)
        {
            if (dotCount > 4) 
                dotCount = 0;
            string dots = "";
            for (int i = 0; i < dotCount; i++)
            {
                dots += ".";
            }
            lblUpdateState.Text = "Checking for updates" + dots;
            dotCount++;
        }

        private void checkForUpdates()
        {
            // The request runs only off the UI thread, as it does from fUpdater_Load.
            if (lblUpdateState.InvokeRequired)
            {
                HttpWebRequest request;
                request = (HttpWebRequest)WebRequest.Create(Script_Editor.Properties.Settings.Default.UpdateUrl);
                request.Timeout = 5000;
                try
                {
                    // The whole response body becomes the release name.
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        lblUpdateState.Invoke(new updateStatusString(this.UpdateRequestEnded), reader.ReadToEnd());
                }
                catch( WebException ex )
                {
                    if( ex.Status == WebExceptionStatus.Timeout )
                        lblUpdateState.Invoke( new requestTimeOut( WebRequestTimedOut ) );
                    else
                        lblUpdateState.Invoke( new updateStatusString( WebRequestFailed ), ex.Message );
                }  
            }
        }
        delegate void requestTimeOut();
        private void WebRequestTimedOut()
        {
            // Stopping the timer keeps the tick handler from overwriting the result text.
            tmrLabelUpdate.Enabled = false;
            lblUpdateState.Text = "Connection to server timed out.";
            imgUpdater.Image = Script_Editor.Properties.Resources.remove;
        }
        private void WebRequestFailed(string reason)
        {
            tmrLabelUpdate.Enabled = false;
            lblUpdateState.Text = "Checking for updates failed.\n" + reason;
            imgUpdater.Image = Script_Editor.Properties.Resources.remove;
        }
        delegate void updateStatusString(string text);
        private void UpdateRequestEnded(string text )
        {
            tmrLabelUpdate.Enabled = false;

            try
            {
                bool Newer = false;
                bool patch = false;
                string ourVersion = Script_Editor.Properties.Settings.Default.Version;

                // The six-character "patch." prefix is removed for the comparison and added back
                // afterwards.
                if (text.IndexOf("patch.") == 0)
                {
                    patch = true;
                    text = text.Substring(6);
                }

                // The release name becomes the file name of the archive in the 'updates' folder
                if (text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    return;

                if (text != ourVersion)
                {
                    // Numbers are compared by value: each run of digits is padded to one width,
                    // so 1.10 comes after 1.9.
                    string newVersion = Regex.Replace(text, @"\d+", m => m.Value.PadLeft(10, '0'));
                    // Example: ours "0.2a" against server "0.10". The padded forms first differ
                    // inside the second number, where '1' beats '0', so the server version is
                    // newer.
                    ourVersion = Regex.Replace(ourVersion, @"\d+", m => m.Value.PadLeft(10, '0'));
                    int length = (newVersion.Length < ourVersion.Length) ? newVersion.Length : ourVersion.Length;
                    for (int i = 0; i < length; i++)
                    {
                        // The first differing character decides. A smaller server character means
                        // no update unless our character there is 'a' or 'b'; in that case the
                        // scan goes on.
                        if (newVersion[i] > ourVersion[i])
                        {
                            Newer = true;
                            break;
                        }
                        else if (newVersion[i] < ourVersion[i]) // ourVersion is probably some alpha or beta version
                        {
                            if (ourVersion[i] != 'a' && ourVersion[i] != 'b')
                            {
                                lblUpdateState.Text = "There is no updates for CYRODOR:Script Editor.";
                                btnCancel.Text = "OK";
                                imgUpdater.Image = Script_Editor.Properties.Resources.res_available;
                                latestRelease = text;
                                return;
                            }
                        }
                    }
                    // If no character decided it, a longer server string wins. Example: server
                    // "0.2.1" against ours "0.2a". At that position '.' is below 'a', so the scan
                    // continues and reaches the end of our string, and "0.2.1" counts as newer.
                    // Server "0.2" against "0.2a" does not.
                    if (newVersion.Length > ourVersion.Length && Newer == false)
                    {
                        Newer = true;
                    }
                    // The prefixed name is used as both the download file name and the local zip
                    // name.
                    if (patch)
                        text = "patch." + text;
                    else
                        text = "MTASE." + text;

                    if (!Newer)
                    {
                        lblUpdateState.Text = "There is no updates for CYRODOR:Script Editor.";
                        btnCancel.Text = "OK";
                        imgUpdater.Image = Script_Editor.Properties.Resources.res_available;
                    }
                    else
                    {
                        // If the zip is already on disk, the button switches to install mode so
                        // the next click skips the download.
                        if (File.Exists(Application.StartupPath + "\\updates\\" + text + ".zip"))
                        {
                            lblUpdateState.Text = "You have already downloaded latest updates.\nDo you want to install them now?";
                            btnDlUpdate.Text = "Install updates";
                        }
                        else
                            lblUpdateState.Text = "New version of CYRODOR:Script Editor is available.\nLatest release: " + text;
                        
                        btnDlUpdate.Visible = true;
                        imgUpdater.Image = Script_Editor.Properties.Resources.globe;
                        latestRelease = text;
                    }
                }
                else
                {
                    lblUpdateState.Text = "There is no updates for CYRODOR:Script Editor.";
                    imgUpdater.Image = Script_Editor.Properties.Resources.res_available;
                    btnCancel.Text = "OK";
                }
            }
            catch
            {
                // On any exception, the dialog keeps whatever it had shown so far.
                return;
            }
        }
        WebClient webClient = new WebClient();

        private void btnDlUpdate_Click(object sender, EventArgs e)
        {
            if (btnDlUpdate.Text == "Download updates")
            {
                // Creation errors are ignored; the existence check right after decides what
                // happens next.
                if (!Directory.Exists(Application.StartupPath + "\\updates"))
                {
                    try
                    {
                        Directory.CreateDirectory(Application.StartupPath + "\\updates");
                    }
                    catch { }
                }
                if (Directory.Exists(Application.StartupPath + "\\updates"))
                {
                    lblUpdateState.Text = "Downloading updates...";
                    imgUpdater.Image = Script_Editor.Properties.Resources.loading;
                    pbDownloadBar.Visible = true;
                    try
                    {
                        btnDlUpdate.Enabled = false;
                        Uri address = new Uri(Script_Editor.Properties.Settings.Default.DownloadDirUrl + latestRelease + ".zip");
                        webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadUpdateComplete);
                        webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadUpdateProgress);

                        string strFilePath = Application.StartupPath + "\\updates\\" + latestRelease + ".zip";
                        // Returns at once; the handlers attached above report progress and
                        // completion. Only errors raised before the transfer starts reach the
                        // catch.
                        webClient.DownloadFileAsync(address, strFilePath);
                    }
                    catch (Exception ex)
                    {
                        btnDlUpdate.Enabled = true;
                        lblUpdateState.Text = "Downloading failed.";
                        imgUpdater.Image = Script_Editor.Properties.Resources.remove;
                        DialogResult result = MessageBox.Show("Downloading updates failed. Reason is shown below:" +
                            "\n\n" + ex.Message + "\n\nYou can click 'Retry' to try again.", "Downloading failed",
                            MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
                        // Retry re-enters this handler with the button text unchanged.
                        if (result == DialogResult.Cancel) this.Close();
                        else if (result == DialogResult.Retry) btnDlUpdate.PerformClick();
                    }
                }
                else
                {
                    imgUpdater.Image = Script_Editor.Properties.Resources.remove;
                    lblUpdateState.Text = "Downloading failed.";
                    DialogResult result = MessageBox.Show("Downloading updates failed because directory 'updates' couldn't be created." +
                        "\n\nYou can click 'Retry' to try again.", "Downloading failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                    if (result == DialogResult.Cancel) { this.Close(); return; }
                    else if (result == DialogResult.Retry) { btnDlUpdate.PerformClick(); return; }
                }
            }
            else if (btnDlUpdate.Text == "Install updates")
            {
                // The main form gets the zip name and the install flag before message 0x0010 is
                // sent to its handle.
                mainForm.InstallUpdatesAfterClose = true;
                mainForm.LatestRelease = latestRelease + ".zip";
                Visible = false;
                Win32API.SendMessage(mainForm.Handle, 0x0010, IntPtr.Zero, IntPtr.Zero);
            }
        }

        private void DownloadUpdateComplete(object sender, AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                lblUpdateState.Text = "Downloading complete.\nInstalling updates takes only a few seconds."+
                    "\nCYRODOR:Script Editor will close and restart.";
                imgUpdater.Image = Script_Editor.Properties.Resources.res_available;
                btnDlUpdate.Text = "Install updates";
                btnDlUpdate.Enabled = true;
                btnCancel.Text = "Close updater";
                pbDownloadBar.Visible = false;
            }
            else
            {
                // A cancel only removes the file. An error also shows the reason and re-enables
                // the button, which still reads "Download updates".
                if (e.Error != null)
                {
                    lblUpdateState.Text = "Downloading failed.\n" + e.Error.Message;
                    imgUpdater.Image = Script_Editor.Properties.Resources.remove;
                    btnDlUpdate.Enabled = true;
                    pbDownloadBar.Visible = false;
                }
                try
                {
                    // Removing the file stops a later check from treating it as a finished
                    // download.
                    File.Delete(Application.StartupPath + "\\updates\\" + latestRelease + ".zip");
                }
                catch { }
            }
        }

        private void DownloadUpdateProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            // Integer division gives whole kilobytes, so 1,536,000 bytes shows as 1500kb.
            lblUpdateState.Text = "Downloading updates...\nDownloaded: " + e.BytesReceived / 1024 + "kb / " +
                e.TotalBytesToReceive / 1024 + "kb";
            pbDownloadBar.Value = e.ProgressPercentage;
        }
    }
}

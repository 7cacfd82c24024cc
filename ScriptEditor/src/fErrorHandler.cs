/*
 * Handles an unhandled UI-thread exception by hiding the main window, showing this dialog with the
 * exception text, unregistering hotkey 0, disposing the tray icon and saving every open script tab
 * to its file. When the form loads, it writes a minidump under a dumps folder beside the
 * executable and keeps that path in dumppath. Send mails the exception details with the dump
 * attached. Its completion handler disposes the message and client, reports the result, then
 * restarts or exits. Don't Send restarts or exits right away.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Security.Principal;
using System.Threading;

using Puzzle.Windows.Forms;

using FarsiLibrary.Win;

using Core;
using Core.CMinidump;

namespace Script_Editor
{
    public partial class fErrorHandler : Form
    {
        /// <summary>
        /// Set by UnhandledThreadExceptionHandler and later read by bSend_Click for the mail body,
        /// Source and TargetSite; it stays null until the handler has run.
        /// </summary>
        public ThreadExceptionEventArgs ex;
        public fMain mainform;
        public string dumppath;

        public fErrorHandler(fMain main)
        {
            mainform = main;
            InitializeComponent();
        }

        public void UnhandledThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            mainform.Hide();
            // The first Show raises Load, which writes the dump, so the dump is taken before ex is
            // stored and before the tray icon and scripts are touched.
            this.Show();
            ex = e;
            Core.Win32API.UnregisterHotKey(mainform.Handle, 0);

            mainform.icoTray.Dispose();

            bugReportContent.Text = ex.Exception.ToString();

            // For each tab, the Tag must be an MtaResourceFile and the control at (0,0) of the
            // page a SyntaxBoxControl. An IOException or UnauthorizedAccessException swaps in a
            // headline saying a script could not be saved, any other failure is ignored, and
            // either way the loop moves on to the next tab.
            MtaResourceFile res;
            foreach (FATabStripItem page in mainform.vsTabStrip.Items)
            {
                try
                {
                    res = (MtaResourceFile)page.Tag;
                    SyntaxBoxControl sb = (SyntaxBoxControl)page.GetChildAtPoint(new Point(0, 0));
                    sb.Save(res.FullPath);
                }
                catch (Exception saveError) when (saveError is IOException || saveError is UnauthorizedAccessException)
                {
                    lErrorMessage.Text = "We regret to inform you that you have discovered a bug in the software, and an open script could not be saved.";
                }
                catch { }
            }
        }

        private void writeDump()
        {
            DateTime now = DateTime.Now;

            string version = Properties.Settings.Default.Version;
            // The last part is milliseconds since midnight, rounded; for example 10:00:00.000
            // gives 36000000.
            string filename = "MTASE-" + version + "-" + now.Date.Day + now.Date.Month + now.Year + "-" + Math.Round(now.TimeOfDay.TotalMilliseconds, 0) + ".dmp";

            // The base already ends with a backslash, so Combine just appends the file name.
            string path = System.IO.Path.Combine(Application.StartupPath + "\\dumps\\", filename);

            if (!Directory.Exists(Application.StartupPath + "\\dumps\\"))
            {
                Directory.CreateDirectory(Application.StartupPath + "\\dumps\\");
            }

            dumppath = path;

            // write the dump
            CMiniDump.Write(path, CMiniDump.DumpType.MiniDumpNormal);
        }

        private void fErrorHandler_Load(object sender, EventArgs e)
        {
            writeDump();
        }

        #region Submit
        private void bSend_Click(object sender, EventArgs e)
        {
            picSending.Visible = true;
            bSend.Enabled = false;
            try
            {
                string body = ex.Exception.ToString();
                SmtpClient client = new SmtpClient(Properties.Settings.Default.mailserver, 587);
                client.EnableSsl = true;
                client.Timeout = 20000;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;

                client.Credentials = new NetworkCredential(Properties.Settings.Default.mailun, Properties.Settings.Default.mailpw);
                string name = WindowsIdentity.GetCurrent().Name.ToString();
                MailMessage mailmsg = new MailMessage("bugreports@scripteditor.example", "bugreports@scripteditor.example", name + ": Bug Report", body + "\n\n" + ex.Exception.Source + "\n" + ex.Exception.TargetSite.ToString() + "\n\n\nVERSION: " + Properties.Settings.Default.Version);

                // Writes a fresh dump if the file is gone, so the attachment always has a file to
                // open.
                if (!File.Exists(dumppath))
                {
                    // incase the dump removes itself or something idk..
                    writeDump();
                }

                mailmsg.Attachments.Add(new Attachment(dumppath));

                // The message is passed as the user state so the completion handler can get it
                // back and dispose it.
                client.SendAsync(mailmsg, mailmsg);
                client.SendCompleted += new SendCompletedEventHandler(smtpClient_SendCompleted);
            }
            catch 
            {
                MessageBox.Show("We were unable to submit your report due to an unknown error.", "Could not report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                picSending.Visible = false;
                bSend.Enabled = true;
            }
        }
        private void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Disposing the attachments releases the dump file.
            MailMessage mailmsg = (MailMessage)e.UserState;
            mailmsg.Attachments.Dispose();
            mailmsg.Dispose();
            ((SmtpClient)sender).Dispose();
            // The dialog is shown whether or not sending worked, and the restart-or-exit step runs
            // after it in both cases.
            if (e.Error != null)
            {
                MessageBox.Show("We were unable to submit your report due to an unknown error.", "Could not report", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("Thank you for reporting this bug.", "Report Submitted", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // chkRestart starts checked in the designer, so restarting is the default.
            if (chkRestart.Checked)
            {
                Application.Restart();
            }
            else
            {
                Application.Exit();
            }
        }

        private void bDontSend_Click(object sender, EventArgs e)
        {
            if (chkRestart.Checked)
            {
                Application.Restart();
            }
            else
            {
                // The main window is hidden and this dialog has no close box.
                Application.Exit();
            }
        }
        #endregion

        private void btnResizeWnd_Click(object sender, EventArgs e)
        {
            // The toggle goes by the button's caption. A height of 436 uncovers the report box,
            // which starts at y 150 and is 245 high, and 180 hides it again. Both heights set the
            // outer window size.
            if (btnResizeWnd.Text == "Show report >>")
            {
                Size = new Size(this.Width, 436);
                btnResizeWnd.Text = "<< Hide report";
            }
            else
            {
                Size = new Size(this.Width, 180);
                btnResizeWnd.Text = "Show report >>";
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

// Every test shares the one settings.conf beside the running program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A server folder for one test, named in settings.conf beside the running program (under a
    /// test runner, the runner's folder) as the program reads it; both are removed afterwards.
    /// </summary>
    public class TestServer : IDisposable
    {
        public static readonly string SettingsFile = Application.StartupPath + "/settings.conf";
        public static readonly string StandInServer = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "/../../../../stubs/server");
        public readonly string Folder;

        public TestServer(string folder = null)
        {
            Folder = folder ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Resources);
            File.WriteAllText(SettingsFile, "[PATHS]\nserver=" + Folder + "\n[UPDATER]\nautoupdate=0\n");
        }

        public string Resources
        {
            get { return Folder + "/mods/deathmatch/resources"; }
        }

        public string AddResource(string name, string metaXml, params string[] files)
        {
            string folder = Resources + "/" + name;
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "/meta.xml", metaXml);
            for (int i = 0; i + 1 < files.Length; i += 2)
                File.WriteAllText(folder + "/" + files[i], files[i + 1]);
            return folder;
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs action and answers each modal dialog that it opens (a message box, the colour
        /// dialog) with its OK button; returns the title of each dialog answered.
        /// </summary>
        public static List<string> AnswerDialogs(Action action)
        {
            List<string> titles = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    Button ok = form.Modal ? Buttons(form).FirstOrDefault(b => b.Text == "OK") : null;
                    if (ok == null)
                        continue;
                    titles.Add(form.Text);
                    ok.PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
                Application.DoEvents();
            }
            finally
            {
                timer.Dispose();
            }
            return titles;
        }

        /// <summary>
        /// Handles the window's events until condition holds, for five seconds at most.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>
        /// A web site on a free local port until it is closed: each request's path is answered
        /// with the text that answer gives for it, or with 404 where it gives null.
        /// </summary>
        public static HttpListener ServeHttp(Func<string, string> answer, out string address)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            Thread serve = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    string text = answer(context.Request.Url.AbsolutePath);
                    if (text == null)
                        context.Response.StatusCode = 404;
                    else
                        context.Response.OutputStream.Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
                    context.Response.Close();
                }
            });
            serve.IsBackground = true;
            serve.Start();
            return listener;
        }

        static IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button)
                    yield return (Button)control;
                foreach (Button button in Buttons(control))
                    yield return button;
            }
        }

        public void Dispose()
        {
            File.Delete(SettingsFile);
            if (Folder != StandInServer)
                Directory.Delete(Folder, true);
        }
    }
}

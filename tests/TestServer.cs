using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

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

        public void Dispose()
        {
            File.Delete(SettingsFile);
            if (Folder != StandInServer)
                Directory.Delete(Folder, true);
        }
    }
}

using System.Windows.Forms;

namespace Core
{
    /// <summary>
    /// The server and client folders, kept in the PATHS section of settings.conf beside the
    /// program. Each path is "" when its folder is not set.
    /// </summary>
    public class MTAPaths
    {
        public static string GetMTAServerPath()
        {
            return DirectIniFile.ReadProfileValue(Application.StartupPath + "\\settings.conf", "PATHS", "server", "");
        }

        public static string GetMTAClientPath()
        {
            return DirectIniFile.ReadProfileValue(Application.StartupPath + "\\settings.conf", "PATHS", "client", "");
        }

        public static string GetMTAResourcesPath()
        {
            return InServerPath("\\mods\\deathmatch\\resources");
        }

        public static string GetMTAServerSettingsFile()
        {
            return InServerPath("\\mods\\deathmatch\\mtaserver.conf");
        }

        public static string GetMTAServerModulesPath()
        {
            return InServerPath("\\mods\\deathmatch\\modules");
        }

        private static string InServerPath(string subPath)
        {
            string server = GetMTAServerPath();
            return server.Length > 0 ? server + subPath : "";
        }
    }
}

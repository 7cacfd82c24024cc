/*
 * Static one-shot helpers over IniFileManager. Each call builds a fresh manager for the named
 * file, so no state survives between calls. Writes set the value and flush to disk only if setting
 * succeeded, returning false if either step fails; reads hand the default straight to the
 * manager's ReadValue.
 */
namespace Core
{
    public class DirectIniFile
    {
        static public bool WriteProfileValue(string iniFileName, string section, string key, string keyValue)
        {
            IniFileManager manager = new IniFileManager(iniFileName);
            bool performed = manager.WriteValue(section, key, keyValue);
            // Skipping the flush after a failed write leaves the file on disk unchanged.
            if (performed)
                performed = manager.FlushToDisk();

            return performed;
        }

        static public bool WriteProfileValue(string iniFileName, string section, string key, int keyValue)
        {
            IniFileManager manager = new IniFileManager(iniFileName);
            bool performed = manager.WriteValue(section, key, keyValue);
            if (performed)
                performed = manager.FlushToDisk();

            return performed;
        }

        static public string ReadProfileValue(string iniFileName, string section, string key, string defaultValue)
        {
            IniFileManager manager = new IniFileManager(iniFileName);            
            return manager.ReadValue(section, key, defaultValue);
        }

        static public int ReadProfileValue(string iniFileName, string section, string key, int defaultValue)
        {
            IniFileManager manager = new IniFileManager(iniFileName);
            return manager.ReadValue(section, key, defaultValue);
        }
    }
}

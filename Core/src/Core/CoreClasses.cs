using System;
using System.Security;
using System.Runtime.InteropServices;
using JSONSharp;
using JSONSharp.Values;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Resources;


namespace Core
{
    /// <summary>
    /// Editor display settings, kept in the EDITOR section of settings.conf in the program folder.
    /// Colours are stored as signed ARGB integers, and flags are stored as text.
    /// </summary>
    public class SyntaxHighlighterSettings
    {
        public System.Drawing.Color SyntaxBoxBGColor;
        public System.Drawing.Color SyntaxBoxSelectionFGColor;
        public System.Drawing.Color SyntaxBoxSelectionBGColor;
        public System.Drawing.Color SyntaxBoxLineNumFGColor;
        public System.Drawing.Color SyntaxBoxLineNumBGColor;
        public System.Drawing.Color SyntaxBoxLineNumBorderColor;
        public System.Drawing.Color SyntaxBoxTabGuideColor;
        public System.Drawing.Color SyntaxBoxBracketBGColor;
        public System.Drawing.Color SyntaxBoxBracketFGColor;
        public System.Drawing.Color SyntaxBoxBracketBorderColor;
        public System.Drawing.Color SyntaxBoxEOLMarkerColor;
        public bool SyntaxBoxShowTabGuides;
        public bool SyntaxBoxShowLineNumbers;
        public bool SyntaxBoxShowEOLMarker;
        public bool SyntaxBoxTabsToSpaces;
        public int SyntaxBoxTabSize;

        public SyntaxHighlighterSettings()
            // Application.StartupPath is the program's own folder, so the settings file sits
            // beside the executable and every user of that copy shares it.
            : this(Application.StartupPath + "\\settings.conf")
        {
        }

        public SyntaxHighlighterSettings(string profileName)
        {
            // Colours round-trip through ToArgb, so White is stored as -1 (0xFFFFFFFF). It comes
            // back as an unnamed Color that matches White in ARGB but does not compare equal to
            // Color.White, because Color equality also checks the name.
            SyntaxBoxBGColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "BGColor", Color.White.ToArgb()));
            SyntaxBoxBracketBGColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "BracketBGColor", Color.LightSteelBlue.ToArgb()));
            // Transparent keeps its zero alpha, so it is stored as 16777215 (0x00FFFFFF).
            SyntaxBoxBracketBorderColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "BracketBorderColor", Color.Transparent.ToArgb()));
            SyntaxBoxBracketFGColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "BracketFGColor", Color.Black.ToArgb()));
            SyntaxBoxEOLMarkerColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "EOLColor", Color.Red.ToArgb()));
            SyntaxBoxLineNumBGColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "LineNumBGColor", Color.White.ToArgb()));
            SyntaxBoxLineNumFGColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "LineNumFGColor", Color.Teal.ToArgb()));
            SyntaxBoxLineNumBorderColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "LineNumBorderColor", Color.Teal.ToArgb()));
            SyntaxBoxSelectionBGColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "SelectionBGColor", SystemColors.Highlight.ToArgb()));
            SyntaxBoxSelectionFGColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "SelectionFGColor", SystemColors.HighlightText.ToArgb()));
            // No range check is applied, so zero or negative tab sizes are taken as they are.
            SyntaxBoxTabSize = System.Convert.ToInt32(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "TabSize", 4));
            // FromArgb(244, 243, 234) is fully opaque, so this default's ARGB value is 0xFFF4F3EA.
            SyntaxBoxTabGuideColor = System.Drawing.Color.FromArgb(DirectIniFile.ReadProfileValue(profileName, "EDITOR", "TabGuideColor", Color.FromArgb(244, 243, 234).ToArgb()));

            // Only exact lower-case "true" or "false" is accepted, because the comparison is
            // case-sensitive. Any other text leaves the field at the C# default of false, not at
            // the fallback string given here.
            string temp = DirectIniFile.ReadProfileValue(profileName, "EDITOR", "ShowTabGuides", "true");
            if ((temp == "true") || (temp == "false"))
            {
                SyntaxBoxShowTabGuides = System.Convert.ToBoolean(temp);
            }
            temp = DirectIniFile.ReadProfileValue(profileName, "EDITOR", "ShowLineNumbers", "true");
            if ((temp == "true") || (temp == "false"))
            {
                SyntaxBoxShowLineNumbers = System.Convert.ToBoolean(temp);
            }
            temp = DirectIniFile.ReadProfileValue(profileName, "EDITOR", "ShowEOLMarkers", "false");
            if ((temp == "true") || (temp == "false"))
            {
                SyntaxBoxShowEOLMarker = System.Convert.ToBoolean(temp);
            }
            temp = DirectIniFile.ReadProfileValue(profileName, "EDITOR", "TabsToSpaces", "false");
            if ((temp == "true") || (temp == "false"))
            {
                SyntaxBoxTabsToSpaces = System.Convert.ToBoolean(temp);
            }
        }

        /// <summary>
        /// Writes every field under the same keys the constructor reads. If a key is renamed here,
        /// it must be renamed there too, or the value falls back on the next load.
        /// </summary>
        public void SaveCurrentSettings()
        {
            SaveCurrentSettings(Application.StartupPath + "\\settings.conf");
        }

        public void SaveCurrentSettings(string profileName)
        {
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "BGColor", this.SyntaxBoxBGColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "BracketBGColor", this.SyntaxBoxBracketBGColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "BracketBorderColor", this.SyntaxBoxBracketBorderColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "BracketFGColor", this.SyntaxBoxBracketFGColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "EOLColor", this.SyntaxBoxEOLMarkerColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "LineNumBGColor", this.SyntaxBoxLineNumBGColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "LineNumFGColor", this.SyntaxBoxLineNumFGColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "LineNumBorderColor", this.SyntaxBoxLineNumBorderColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "SelectionBGColor", this.SyntaxBoxSelectionBGColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "SelectionFGColor", this.SyntaxBoxSelectionFGColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "TabGuideColor", this.SyntaxBoxTabGuideColor.ToArgb());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "TabSize", this.SyntaxBoxTabSize);
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "TabsToSpaces", this.SyntaxBoxTabsToSpaces.ToString().ToLower());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "ShowEOLMarkers", this.SyntaxBoxShowEOLMarker.ToString().ToLower());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "ShowLineNumbers", this.SyntaxBoxShowLineNumbers.ToString().ToLower());
            DirectIniFile.WriteProfileValue(profileName, "EDITOR", "ShowTabGuides", this.SyntaxBoxShowTabGuides.ToString().ToLower());
        }
    }

    /// <summary>
    /// Registers and removes an extension-to-program mapping under HKEY_CLASSES_ROOT. Writing there
    /// needs registry rights the user may not have.
    /// </summary>
    internal static class FileAssociate
    {
        // needed so that Explorer windows get refreshed after the registry is updated
        [DllImport("Shell32.dll")]
        private static extern void SHChangeNotify(int wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);
        /// <summary>
        /// With SHCNE_ASSOCCHANGED both item pointers are zero, so SHCNF_IDLIST with IntPtr.Zero is
        /// all the shell needs to reload association data.
        /// </summary>
        private const int SHCNE_ASSOCCHANGED = 0x8000000;
        private const int SHCNF_IDLIST = 0;

        /// <summary>
        /// Creates the ".ext" key with ProperName as its default value, then a ProperName key with
        /// an icon and an open command. CreateSubKey reuses existing keys, so a repeat call
        /// overwrites the same values.
        /// </summary>
        public static void Associate(string Extension, string ProperName)
        {
            // Any failure here, including a null argument, is replaced by a bare
            // SecurityException, so the original type and message do not reach the caller.
            try
            {
                //This makes sure that the extension begins with a dot
                if (!Extension.StartsWith("."))
                    Extension = "." + Extension;

                //This gets the path of the program, so that the shell can
                //call it with the file being opened as its argument.
                string pathname = Application.ExecutablePath;

                //This adds the extension as a key in HKEY_CLASSES_ROOT
                RegistryKey res = Registry.ClassesRoot.CreateSubKey(Extension);

                //This puts a default value into the key equal to the proper
                //file association name
                res.SetValue("", ProperName);

                //This puts a default Content Type value into the key equal to the
                //proper name of the program with "Application/" before the name.
                //So if this is run for extension "myp", a key would be created with
                //Content Type of Application/ProgramName
                res.SetValue("Content Type", "Application/" + ProperName);
                res.Close();

                //This adds the proper file association name as a key in HKEY_CLASSES_ROOT
                res = Registry.ClassesRoot.CreateSubKey(ProperName);
                //This puts a default value in key equal to proper file association name
                //so if this is run for extension "myp", a key with a default value of ProgramName would be created
                res.SetValue("", ProperName);
                res.Close();

                res = Registry.ClassesRoot.CreateSubKey(ProperName + @"\DefaultIcon");
                // The icon must sit beside the program and be named after the extension: ".myp"
                // gives StartupPath\mypfile.ico. Substring(1) drops the dot ensured above.
                res.SetValue("", Application.StartupPath + "\\" + Extension.Substring(1) + "file.ico");
                res.Close();

                res = Registry.ClassesRoot.CreateSubKey(ProperName + @"\shell\open\command");
                //Note the quotes around the %1; they are necessary in case
                //the long file name has embedded spaces.
                res.SetValue("", @"""" + pathname + @""" ""%1""");
                res.Close();

                //Notify Windows that file associations have changed
                SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
            }
            catch
            {
                //This should only cause exceptions if the permissions don't
                //allow the Registry editing; this can be stopped via group policy,
                //so the user might need an admin to either change the permissions
                //or to set the file association externally.
                throw new System.Security.SecurityException();
            }
        }

        /// <summary>
        /// Unlike Associate, this does not add the leading dot, so Extension must already include
        /// it.
        /// </summary>
        public static void RemoveAssociation(string Extension, string ProperName)
        {
            try
            {
                // A missing extension key is passed over, so ProperName is still deleted and the
                // shell notified.
                Registry.ClassesRoot.DeleteSubKeyTree(Extension, false);
                Registry.ClassesRoot.DeleteSubKeyTree(ProperName);

                //Notify Windows that file associations have changed
                SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
            }
            catch
            {
                //do nothing no error needed
            }
        }

        /// <summary>
        /// Returns the default value of the extension key. It returns "" for an empty extension or
        /// one with no key, and a null Extension throws.
        /// </summary>
        public static string GetProperName(string Extension)
        {
            // A key with no default value makes GetValue return null, so ToString throws and the
            // exception is passed on.
            try
            {
                //This checks to see if the extension is empty.  If it
                //is, the routine returns an empty string.
                if (Extension.Length > 0)
                {
                    //This makes sure that the extension begins with a dot
                    if (!Extension.StartsWith("."))
                        Extension = "." + Extension;

                    //This searches the registry for an existing key
                    //that matches the extension
                    using (RegistryKey Result = Registry.ClassesRoot.OpenSubKey(Extension))
                    {
                        //If a key is found, the routine returns the value
                        //associated with the Extension key.
                        if (Result != null)
                            return Result.GetValue("").ToString();
                    }
                }

                //If no extension is found, an empty string is returned.
                return "";
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
        }
    }
}

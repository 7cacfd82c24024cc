using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.IO;

namespace Core
{
    public class CServer
    {
        public static bool IsMTAServerRunning()
        {
            // Matches the process name without the ".exe" extension; any process with this name
            // counts, wherever it was started from.
            Process[] p = Process.GetProcessesByName("MTA Server");
            if (p.Length > 0)
                return true;
            else
                return false;
        }

        public static bool StartMTAServer()
        {
            // Returns false without starting a second copy when one is already running.
            if (CServer.IsMTAServerRunning())
                return false;

            ProcessStartInfo procInf = new ProcessStartInfo();
                // The working directory is set so the executable is found there and the server
                // resolves its own relative files from its folder.
                procInf.WorkingDirectory = MTAPaths.GetMTAServerPath();
                procInf.FileName = "MTA Server.exe";

            Process.Start(procInf);
            
            return true;
        }

        public static bool StopMTAServer()
        {

            Process[] runningProcs = Process.GetProcessesByName("MTA Server");
            foreach (Process p in runningProcs)
            {
                // Only the first matching process is killed; if several copies run, the rest stay
                // up and a later call is needed.
                if (p.ProcessName == "MTA Server")
                {
                    p.Kill();
                    return true;
                }
            }
            return false;
        }

        /// <summary>  
        /// Reads a setting from the server's configuration file.  
        /// </summary>
        public static string GetMtaServerSetting(string settingName)
        {
            String serverConfigFile = MTAPaths.GetMTAServerSettingsFile();
            if (File.Exists(serverConfigFile))
            {
                //Attempt to load an XML file.  If there are any errors, lets just get out of here and claim that there is no file.
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external DTDs and entities in the config file are never
                    // fetched.
                    doc.XmlResolver = null;
                    doc.Load(serverConfigFile);

                    //Obtain the information from the config file.
                    XmlNode node = doc.FirstChild.SelectSingleNode("/config/" + settingName);
                    if (node != null)
                        return node.InnerText;
                }
                catch
                {
                }
            }
            // Null means the file is missing, unreadable, the setting is absent or the XPath was
            // invalid, since every exception is swallowed above.
            return null;
        }

        /// <summary>  
        /// Reads a setting from the server's configuration file  
        /// </summary>
        public static string GetMtaServerSetting(string settingName, Int32 index)
        {
            String serverConfigFile = MTAPaths.GetMTAServerSettingsFile();
            if (File.Exists(serverConfigFile))
            {
                //Attempt to load an XML file.  If there are any errors, lets just get out of here and claim that there is no file.
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(serverConfigFile);

                    //Obtain the information from the config file.
                    XmlNode node = doc.SelectNodes("/config/" + settingName).Item(index);
                    if (node != null)
                        return node.InnerText;
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the list of startup resources from the server's configuration file
        /// </summary>
        public static List<MtaStartupResource> GetServerStartupResources()
        {
            List<MtaStartupResource> startupResourceList = new List<MtaStartupResource>();

            String serverConfigFile = MTAPaths.GetMTAServerSettingsFile();
            if (File.Exists(serverConfigFile))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(serverConfigFile);

                    //Check for any resource startups.  Let's cruise through all resources.
                    XmlNodeList resList = doc.SelectNodes("/config/resource");
                    // Every resource element yields an entry even with no attributes, so
                    // ResourceName can stay unset.
                    foreach (XmlNode res in resList)
                    {
                        MtaStartupResource resourceListing = new MtaStartupResource();
                        
                        // Default: "true" or "false", anything else counts as false.
                        XmlAttribute resAttribute = res.Attributes["default"];
                        if (resAttribute != null)
                        {
                           // Only lowercase "true" is read as true here, because other spellings
                           // fail the equality test before Convert is reached.
                           resourceListing.Default = resAttribute.Value == "true" ||
                                                       resAttribute.Value == "false" ?
                                                       Convert.ToBoolean(resAttribute.Value) :
                                                       false;
                        }

                        // Protected: "1" means protected, anything else counts as false.
                        resAttribute = res.Attributes["protected"];
                        if (resAttribute != null)
                        {
                            resourceListing.Protected = resAttribute.Value == "1" ? true : false;
                        }

                        // Startup: "1" means start this resource, anything else counts as false.
                        resAttribute = res.Attributes["startup"];
                        if (resAttribute != null)
                        {
                            resourceListing.Startup = resAttribute.Value == "1" ? true : false;
                        }

                        resAttribute = res.Attributes["src"];
                        if (resAttribute != null)
                        {
                            resourceListing.ResourceName = resAttribute.Value;
                        }

                        startupResourceList.Add(resourceListing);
                    }
                }
                catch (XmlException)
                {
                }
            }
            // An empty list means no file, bad XML or no resource elements; entries parsed before
            // an XmlException are kept.
            return startupResourceList;
        }

        /// <summary>
        /// Reads the list of startup modules from the server's configuration file
        /// </summary>
        public static List<string> GetStartupModules()
        {
            List<string> startupModules = new List<string>();

            String serverConfigFile = MTAPaths.GetMTAServerSettingsFile();
            if (File.Exists(serverConfigFile))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(serverConfigFile);

                    //Check for any modules that are loaded.  This will cruise through our list.
                    XmlNodeList modList = doc.SelectNodes("/config/module");
                    foreach (XmlNode module in modList)
                    {
                        // Module elements without src are skipped rather than added as empty
                        // names.
                        if (module.Attributes["src"] != null)
                        {
                            startupModules.Add(module.Attributes["src"].Value);
                        }
                    }
                }
                catch { }
            }
            return startupModules;
        }

        /// <summary>
        /// Queries the modules directory for all the modules located within the directory: *.dll and *.so
        /// </summary>
        public static List<string> GetAllAvailableModules()
        {
            List<String> availModules = new List<string>();
            // DirectoryInfo does not touch the disk, so a missing folder shows up only at
            // GetFiles.
            DirectoryInfo dir = new DirectoryInfo(MTAPaths.GetMTAServerModulesPath());
            try
            {
                FileInfo[] modList = dir.GetFiles("*.dll");
                foreach (FileInfo module in modList)
                {
                    availModules.Add(module.Name);
                }

                // Both patterns are listed so Windows and Linux builds show up; names are file
                // names only, without paths.
                modList = dir.GetFiles("*.so");
                foreach (FileInfo module in modList)
                {
                    availModules.Add(module.Name);
                }

                return availModules;
            }
            catch (DirectoryNotFoundException)
            {
                // Null here, unlike the empty list for an empty folder, tells the caller the
                // modules folder does not exist.
                return null;
            }
        }
    }
}

/*
 * Parses a resource's meta.xml once, at construction, into strings for author, version, name, type
 * and description, a list of resource files, settings, included resources and exported functions.
 * The file is looked up under the MTA resources folder by resource name. If it is absent, nothing
 * is filled; a malformed file shows a warning box and leaves every collection empty. Files are
 * appended in a fixed order, scripts, plain files, configs, maps, then html, and each path has its
 * backslashes turned into forward slashes. The properties expose the internal lists themselves,
 * not copies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace Core
{
    /// <summary>
    /// Value type holding a resource name and three flags; ToString returns the name so list
    /// controls display it.
    /// </summary>
    public struct MtaStartupResource
    {
        bool _Protected;
        bool _Default;
        bool _Startup;
        string _Name;

        public bool Protected
        {
            get { return _Protected; }
            set { _Protected = value; }
        }

        public bool Default
        {
            get { return _Default; }
            set { _Default = value; }
        }

        public bool Startup
        {
            get { return _Startup; }
            set { _Startup = value; }
        }

        public string ResourceName
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public override string ToString()
        {
            return _Name;
        }
    }

    /// <summary>
    /// All parsing happens in the constructor and there is no reload, so a changed meta.xml needs a
    /// new instance.
    /// </summary>
    public class MtaResourceMetaXML
    {
        /// <summary>
        /// Owning resource, stamped onto every file, setting, include and export created while
        /// parsing.
        /// </summary>
        MtaResource resourceIBelongTo = null;
        string _ResAuthor;
        string _ResVersion;
        string _ResFriendlyName;
        string _ResDescription;
        string _ResType;
        /// <summary>
        /// Set only after a successful parse, so it stays null when meta.xml was missing or failed
        /// to parse.
        /// </summary>
        string _FullPath;
        List<MtaResourceFile> _ResourceFiles = new List<MtaResourceFile>();
        MtaResourceSettings _Settings = new MtaResourceSettings();
        List<MtaIncludedResource> _DependecyResources = new List<MtaIncludedResource>();
        List<ExportedFunc> _ExportedFuncs = new List<ExportedFunc>();

        /// <summary>
        /// Per-export record stored by value in _ExportedFuncs, so editing an element read from the
        /// list changes only the copy.
        /// </summary>
        public struct ExportedFunc
        {
            public string FuncName;
            public string FuncType;
            public string FuncRetValue;
            public string FuncDescr;
            public string FuncParams;
            public bool IsAccessableViaHTTP;
            public MtaResource ExportedFrom;
        }

       

        /// <summary>
        /// Takes the owning resource: its Name locates the file and its Fullpath forms
        /// ResourceMetaXml.
        /// </summary>
        public MtaResourceMetaXML(MtaResource resource)
        {
            resourceIBelongTo = resource;

            //Try to find meta.xml
            string resourcesFolder = MTAPaths.GetMTAResourcesPath();
            if (!string.IsNullOrEmpty(resourcesFolder))
            {
                string metaXmlPath = "";
                // For a resource named race the path becomes <resources folder>\race\meta.xml; a
                // missing file leaves the instance empty and shows no message.
                if (File.Exists(metaXmlPath = resourcesFolder + "\\" + resource.Name + "\\meta.xml"))
                {
                    try
                    {
                        using (FileStream fStream = new FileStream(metaXmlPath, FileMode.Open, FileAccess.Read))
                        {
                            XmlNamespaceManager manager = new XmlNamespaceManager(new NameTable());
                            // Pre-declaring the edf prefix lets documents that use edf: names
                            // without declaring them load, instead of failing with an
                            // undeclared-prefix XmlException.
                            manager.AddNamespace("edf", "edf:definition");
                            XmlParserContext context = new XmlParserContext(null, manager, null, XmlSpace.None, Encoding.Default);
                            XmlTextReader reader = new XmlTextReader(fStream, XmlNodeType.Document, context);
                            // A null resolver stops the reader from fetching external DTDs or
                            // entities that the document references.
                            reader.XmlResolver = null;
                            
                            XmlDocument document = new XmlDocument();
                            // Load reads the whole file before any field is set, so an
                            // XmlException thrown here leaves all fields at their initial values.
                            document.Load(reader);
                            reader.Close();

                            fStream.Close();

                            // When the info element is missing, all five strings become empty
                            // rather than null.
                            XmlNode NodeInfo = document.SelectSingleNode("/meta/info");
                            this._ResAuthor = (NodeInfo != null && NodeInfo.Attributes["author"] != null) ? NodeInfo.Attributes["author"].Value : "";
                            this._ResDescription = (NodeInfo != null && NodeInfo.Attributes["description"] != null) ? NodeInfo.Attributes["description"].Value : "";
                            this._ResFriendlyName = (NodeInfo != null && NodeInfo.Attributes["name"] != null) ? NodeInfo.Attributes["name"].Value : "";
                            this._ResType = (NodeInfo != null && NodeInfo.Attributes["type"] != null) ? NodeInfo.Attributes["type"].Value : "";
                            this._ResVersion = (NodeInfo != null && NodeInfo.Attributes["version"] != null) ? NodeInfo.Attributes["version"].Value : "";


                            XmlNodeList scriptNodes = document.SelectNodes("/meta/script");
                            // The Count checks only skip empty loops; each node list is walked in
                            // document order, which fixes the order within _ResourceFiles.
                            if (scriptNodes.Count > 0)
                            {
                                foreach (XmlNode node in scriptNodes)
                                {
                                    // The attribute's InnerText is used as-is, without trimming,
                                    // so leading spaces stay in the path.
                                    string src = (node.Attributes["src"] != null) ? node.Attributes["src"].InnerText : "";
                                    // A missing type attribute means server, but type="" fails the
                                    // check below and the script is dropped.
                                    string type = (node.Attributes["type"] != null) ? node.Attributes["type"].InnerText : "server"; //default script type is server

                                    if (!(string.IsNullOrEmpty(src) || string.IsNullOrEmpty(type)))
                                    {
                                        // Normalises separators; for example, gui\main.lua becomes
                                        // gui/main.lua.
                                        src = src.Replace('\\', '/');
                                        // Side mapping is case-sensitive: server gives
                                        // SERVER_SIDE, client gives CLIENT_SIDE, and any other
                                        // text, such as shared or Client, gives SHARED_SIDE.
                                        MtaResourceFile file = new MtaResourceFile(src, "script", MtaResourceFile.FileType.LUA_FILE, (type == "server") ? MtaResourceFile.FileSide.SERVER_SIDE : ((type == "client") ? MtaResourceFile.FileSide.CLIENT_SIDE : MtaResourceFile.FileSide.SHARED_SIDE), this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }
                            XmlNodeList fileNodes = document.SelectNodes("/meta/file");
                            if (fileNodes.Count > 0)
                            {
                                foreach (XmlNode fileNode in fileNodes)
                                {
                                    string src = (fileNode.Attributes["src"] != null) ? fileNode.Attributes["src"].InnerText : "";

                                    // Entries with a missing or empty src are ignored.
                                    if (!string.IsNullOrEmpty(src))
                                    {
                                        src = src.Replace('\\', '/');
                                        // Plain file entries are always client-side and of the
                                        // DFF_COL_TXT_IMG kind, whatever their extension.
                                        MtaResourceFile file = new MtaResourceFile(src, "file", MtaResourceFile.FileType.DFF_COL_TXT_IMG_FILE, MtaResourceFile.FileSide.CLIENT_SIDE, this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }
                            XmlNodeList configNodes = document.SelectNodes("/meta/config");
                            if (configNodes.Count > 0)
                            {
                                foreach (XmlNode configNode in configNodes) 
                                {
                                    string src = (configNode.Attributes["src"] != null) ? configNode.Attributes["src"].InnerText : "";
                                    // Unlike scripts, an empty type attribute is not rejected
                                    // here; it matches neither server nor client and maps to
                                    // SHARED_SIDE.
                                    string type = (configNode.Attributes["type"] != null) ? configNode.Attributes["type"].InnerText : "server"; //default config type is server

                                    if (!string.IsNullOrEmpty(src))
                                    {
                                        src = src.Replace('\\', '/');
                                        MtaResourceFile file = new MtaResourceFile(src, "config", MtaResourceFile.FileType.CONFIG_FILE, (type == "server") ? MtaResourceFile.FileSide.SERVER_SIDE : ((type == "client") ? MtaResourceFile.FileSide.CLIENT_SIDE : MtaResourceFile.FileSide.SHARED_SIDE), this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }
                            XmlNodeList mapNodes = document.SelectNodes("/meta/map");
                            if (mapNodes.Count > 0)
                            {
                                foreach (XmlNode mapNode in mapNodes)
                                {
                                    string src = (mapNode.Attributes["src"] != null) ? mapNode.Attributes["src"].InnerText : "";

                                    if (!string.IsNullOrEmpty(src))
                                    {
                                        src = src.Replace('\\', '/');
                                        // Maps are always recorded as server-side.
                                        MtaResourceFile file = new MtaResourceFile(src, "map", MtaResourceFile.FileType.MAP_FILE, MtaResourceFile.FileSide.SERVER_SIDE, this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }
                            XmlNodeList htmlNodes = document.SelectNodes("/meta/html");
                            if (htmlNodes.Count > 0)
                            {
                                foreach (XmlNode htmlNode in htmlNodes)
                                {
                                    string src = (htmlNode.Attributes["src"] != null) ? htmlNode.Attributes["src"].InnerText : "";
                                    bool ishomepage = (htmlNode.Attributes["default"] != null) ? htmlNode.Attributes["default"].InnerText.Trim().ToLower() == "true" : false;
                                    bool israwasp = (htmlNode.Attributes["raw"] != null) ? htmlNode.Attributes["raw"].InnerText.Trim().ToLower() == "true" : false;
                                    if (!string.IsNullOrEmpty(src))
                                    {
                                        src = src.Replace('\\', '/');
                                        // Html entries are always recorded as server-side
                                        // HTML_FILE entries.
                                        MtaResourceFile file = new MtaResourceFile(src, "html", MtaResourceFile.FileType.HTML_FILE, MtaResourceFile.FileSide.SERVER_SIDE, this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }

                            // Replaces the instance made by the field initializer with a fresh,
                            // empty collection before settings are added.
                            this._Settings = new MtaResourceSettings();

                            XmlNodeList settingNodes = document.SelectNodes("/meta/settings/setting");
                            if (settingNodes != null && settingNodes.Count > 0)
                            {
                                foreach (XmlNode settingNode in settingNodes)
                                {
                                    string name = (settingNode.Attributes["name"] != null) ? settingNode.Attributes["name"].InnerText : "";
                                    string value = (settingNode.Attributes["value"] != null) ? settingNode.Attributes["value"].InnerText : "";
                                    // A setting needs both a non-empty name and a non-empty value,
                                    // so value="" drops the setting.
                                    if (!(string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value)))
                                    {
                                        this._Settings.AddSetting(new MtaResourceSetting(name, value, this.resourceIBelongTo));
                                    }
                                }
                            }

                            XmlNodeList includeNodes = document.SelectNodes("/meta/include");
                            if (includeNodes.Count > 0)
                            {
                                foreach (XmlNode includeNode in includeNodes)
                                {
                                    string includedResource = (includeNode.Attributes["resource"] != null) ? includeNode.Attributes["resource"].InnerText : "";
                                    // Absent version bounds are stored as the string "0" and are
                                    // not parsed into numbers.
                                    string minVersion = (includeNode.Attributes["minversion"] != null) ? includeNode.Attributes["minversion"].InnerText : "0";
                                    string maxVersion = (includeNode.Attributes["maxversion"] != null) ? includeNode.Attributes["maxversion"].InnerText : "0";
                                    // Includes without a resource attribute are skipped, and
                                    // repeated includes are all kept.
                                    if (!string.IsNullOrEmpty(includedResource))
                                    {
                                        // Version strings are passed on unvalidated;
                                        // minversion="1.2" stays "1.2".
                                        this._DependecyResources.Add(new MtaIncludedResource(includedResource, minVersion, maxVersion, this.resourceIBelongTo));
                                    }
                                }

                            }

                            XmlNodeList exportNodes = document.SelectNodes("/meta/export");
                            if (exportNodes.Count > 0)
                            {
                                foreach (XmlNode exportNode in exportNodes)
                                {
                                    // Every export element is added, even one without a function
                                    // attribute, which yields an empty FuncName.
                                    ExportedFunc exportedFunc = new ExportedFunc();
                                    exportedFunc.ExportedFrom = this.resourceIBelongTo;
                                    // Defaults are a void return value, server type, and empty
                                    // description and parameters.
                                    exportedFunc.FuncRetValue = (exportNode.Attributes["retval"] != null) ? exportNode.Attributes["retval"].InnerText : "void";
                                    exportedFunc.FuncDescr = (exportNode.Attributes["description"] != null) ? exportNode.Attributes["description"].InnerText : "";
                                    exportedFunc.FuncParams = (exportNode.Attributes["params"] != null) ? exportNode.Attributes["params"].InnerText : "";
                                    exportedFunc.FuncName = (exportNode.Attributes["function"] != null) ? exportNode.Attributes["function"].InnerText : "";
                                    exportedFunc.FuncType = (exportNode.Attributes["type"] != null) ? exportNode.Attributes["type"].InnerText : "server";
                                    // Only the exact strings true and false are converted, so
                                    // True, yes or 1 give false; the flag is true only for
                                    // http="true".
                                    exportedFunc.IsAccessableViaHTTP = (exportNode.Attributes["http"] != null) ? (exportNode.Attributes["http"].InnerText == "true" || exportNode.Attributes["http"].InnerText == "false") ? Convert.ToBoolean(exportNode.Attributes["http"].InnerText) : false : false;
                                    this._ExportedFuncs.Add(exportedFunc);
                                }
                            }

                            // Built from resource.Fullpath, not from the resources-folder path
                            // opened above.
                            this._FullPath = resource.Fullpath + "\\meta.xml";
                        }
                    }
                    catch (XmlException ex)
                    {
                        // Only XmlException is caught, so IO errors from opening the file
                        // propagate. The modal box blocks the constructor until the user dismisses
                        // it.
                        MessageBox.Show(ex.Message + "\nLine: " + ex.LineNumber + "  Column: " + ex.LinePosition + "\nIn: " + resource.Fullpath + "\\meta.xml\n\n" + "This resource (" + resource.Name + ") will not show any files in 'Resource explorer'.", "Error parsing meta.xml", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

           
        }

        /// <summary>
        /// These five strings are null when meta.xml was not found, and empty when the file was
        /// parsed but the attribute was absent.
        /// </summary>
        public string ResourceAuthor
        {
            get { return _ResAuthor; }
        }

        public string ResourceDescription
        {
            get { return _ResDescription; }
        }

        /// <summary>
        /// Returns the live list, so adding or removing through it changes this object's contents.
        /// </summary>
        public List<MtaResourceFile> ResourceFiles
        {
            get { return _ResourceFiles; }
        }

        public string ResourceFriendlyName
        {
            get { return _ResFriendlyName; }
        }

        public string ResourceType
        {
            get { return _ResType; }
        }

        public string ResourceVersion
        {
            get { return _ResVersion; }
        }

        public MtaResourceSettings ResourceSettings
        {
            get { return _Settings; }
        }

        public List<ExportedFunc> ResourceExportedFuncs
        {
            get { return _ExportedFuncs; }
        }

        /// <summary>
        /// Null unless meta.xml was found and parsed.
        /// </summary>
        public string ResourceMetaXml
        {
            get { return _FullPath; }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace Core
{
    /// <summary>
    /// This is a value type, so assigning or returning it copies it. Setting a property on a copy
    /// leaves the original unchanged.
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
    /// Holds the parsed contents of one resource's meta.xml. If the resources folder path is empty
    /// or the file is missing, nothing is parsed: every list stays empty and every string stays
    /// null.
    /// </summary>
    public class MtaResourceMetaXML
    {
        MtaResource resourceIBelongTo = null;
        string _ResAuthor;
        string _ResVersion;
        string _ResFriendlyName;
        string _ResDescription;
        string _ResType;
        string _FullPath;
        List<MtaResourceFile> _ResourceFiles = new List<MtaResourceFile>();
        MtaResourceSettings _Settings = new MtaResourceSettings();
        List<MtaIncludedResource> _DependecyResources = new List<MtaIncludedResource>();
        List<ExportedFunc> _ExportedFuncs = new List<ExportedFunc>();

        /// <summary>
        /// This is a value type, so items read from ResourceExportedFuncs are copies. ExportedFrom
        /// is always the resource that owns this meta.xml.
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
        /// The file is looked up as &lt;resources folder&gt;\&lt;resource name&gt;\meta.xml. For
        /// example, "C:\mta\resources" and "race" give "C:\mta\resources\race\meta.xml".
        /// </summary>
        public MtaResourceMetaXML(MtaResource resource)
        {
            resourceIBelongTo = resource;

            //Try to find meta.xml
            string resourcesFolder = MTAPaths.GetMTAResourcesPath();
            if (!string.IsNullOrEmpty(resourcesFolder))
            {
                string metaXmlPath = "";
                if (File.Exists(metaXmlPath = resourcesFolder + "\\" + resource.Name + "\\meta.xml"))
                {
                    try
                    {
                        using (FileStream fStream = new FileStream(metaXmlPath, FileMode.Open, FileAccess.Read))
                        {
                            // Declaring the "edf" prefix up front lets files that use edf:
                            // prefixed names load without an undeclared-prefix XmlException.
                            XmlNamespaceManager manager = new XmlNamespaceManager(new NameTable());
                            manager.AddNamespace("edf", "edf:definition");
                            XmlParserContext context = new XmlParserContext(null, manager, null, XmlSpace.None, Encoding.Default);
                            XmlTextReader reader = new XmlTextReader(fStream, XmlNodeType.Document, context);
                            // With no resolver, external DTDs and entities are never fetched while
                            // loading.
                            reader.XmlResolver = null;
                            
                            XmlDocument document = new XmlDocument();
                            document.Load(reader);
                            // The whole document is already in memory, so the reader can be closed
                            // before any node is read.
                            reader.Close();

                            fStream.Close();

                            // Once the file has loaded, a missing <info> element or a missing
                            // attribute gives an empty string here, never null.
                            XmlNode NodeInfo = document.SelectSingleNode("/meta/info");
                            this._ResAuthor = (NodeInfo != null && NodeInfo.Attributes["author"] != null) ? NodeInfo.Attributes["author"].Value : "";
                            this._ResDescription = (NodeInfo != null && NodeInfo.Attributes["description"] != null) ? NodeInfo.Attributes["description"].Value : "";
                            this._ResFriendlyName = (NodeInfo != null && NodeInfo.Attributes["name"] != null) ? NodeInfo.Attributes["name"].Value : "";
                            this._ResType = (NodeInfo != null && NodeInfo.Attributes["type"] != null) ? NodeInfo.Attributes["type"].Value : "";
                            this._ResVersion = (NodeInfo != null && NodeInfo.Attributes["version"] != null) ? NodeInfo.Attributes["version"].Value : "";


                            // Script type defaults to "server". "client" gives the client side,
                            // and any other value, including "shared", gives the shared side. An
                            // empty src or an empty type attribute skips the entry.
                            XmlNodeList NodeList = document.SelectNodes("/meta/script");
                            if (NodeList.Count > 0)
                            {
                                foreach (XmlNode node in NodeList)
                                {
                                    string src = (node.Attributes["src"] != null) ? node.Attributes["src"].InnerText : "";
                                    string type = (node.Attributes["type"] != null) ? node.Attributes["type"].InnerText : "server"; //default script type is server

                                    if (!(string.IsNullOrEmpty(src) || string.IsNullOrEmpty(type)))
                                    {
                                        // Separators are normalised to '/', so "client\gui.lua"
                                        // becomes "client/gui.lua".
                                        src = src.Replace('\\', '/');
                                        MtaResourceFile file = new MtaResourceFile(src, "script", MtaResourceFile.FileType.LUA_FILE, (type == "server") ? MtaResourceFile.FileSide.SERVER_SIDE : ((type == "client") ? MtaResourceFile.FileSide.CLIENT_SIDE : MtaResourceFile.FileSide.SHARED_SIDE), this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }
                            // Plain files are always client side; only a non-empty src is
                            // required.
                            XmlNodeList NodeList2 = document.SelectNodes("/meta/file");
                            if (NodeList2.Count > 0)
                            {
                                foreach (XmlNode node2 in NodeList2)
                                {
                                    string src = (node2.Attributes["src"] != null) ? node2.Attributes["src"].InnerText : "";

                                    if (!string.IsNullOrEmpty(src))
                                    {
                                        src = src.Replace('\\', '/');
                                        MtaResourceFile file = new MtaResourceFile(src, "file", MtaResourceFile.FileType.DFF_COL_TXT_IMG_FILE, MtaResourceFile.FileSide.CLIENT_SIDE, this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }
                            // Unlike scripts, a config with an empty type attribute is kept and
                            // falls through to the shared side.
                            XmlNodeList NodeList3 = document.SelectNodes("/meta/config");
                            if (NodeList3.Count > 0)
                            {
                                foreach (XmlNode node3 in NodeList3) 
                                {
                                    string src = (node3.Attributes["src"] != null) ? node3.Attributes["src"].InnerText : "";
                                    string type = (node3.Attributes["type"] != null) ? node3.Attributes["type"].InnerText : "server"; //default config type is server

                                    if (!string.IsNullOrEmpty(src))
                                    {
                                        src = src.Replace('\\', '/');
                                        MtaResourceFile file = new MtaResourceFile(src, "config", MtaResourceFile.FileType.CONFIG_FILE, (type == "server") ? MtaResourceFile.FileSide.SERVER_SIDE : ((type == "client") ? MtaResourceFile.FileSide.CLIENT_SIDE : MtaResourceFile.FileSide.SHARED_SIDE), this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }
                            // Maps are always server side.
                            XmlNodeList NodeList4 = document.SelectNodes("/meta/map");
                            if (NodeList4.Count > 0)
                            {
                                foreach (XmlNode node4 in NodeList4)
                                {
                                    string src = (node4.Attributes["src"] != null) ? node4.Attributes["src"].InnerText : "";

                                    if (!string.IsNullOrEmpty(src))
                                    {
                                        src = src.Replace('\\', '/');
                                        MtaResourceFile file = new MtaResourceFile(src, "map", MtaResourceFile.FileType.MAP_FILE, MtaResourceFile.FileSide.SERVER_SIDE, this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }
                            // HTML pages are always server side, whatever their other attributes
                            // say.
                            XmlNodeList NodeList5 = document.SelectNodes("/meta/html");
                            if (NodeList5.Count > 0)
                            {
                                foreach (XmlNode node5 in NodeList5)
                                {
                                    string src = (node5.Attributes["src"] != null) ? node5.Attributes["src"].InnerText : "";
                                    bool ishomepage = (node5.Attributes["default"] != null) ? node5.Attributes["default"].InnerText.Trim().ToLower() == "true" : false;
                                    bool israwasp = (node5.Attributes["raw"] != null) ? node5.Attributes["raw"].InnerText.Trim().ToLower() == "true" : false;
                                    if (!string.IsNullOrEmpty(src))
                                    {
                                        src = src.Replace('\\', '/');
                                        MtaResourceFile file = new MtaResourceFile(src, "html", MtaResourceFile.FileType.HTML_FILE, MtaResourceFile.FileSide.SERVER_SIDE, this.resourceIBelongTo);
                                        this._ResourceFiles.Add(file);
                                    }
                                }

                            }

                            // This replaces the instance made by the field initializer, so
                            // settings from a previous parse never carry over.
                            this._Settings = new MtaResourceSettings();

                            XmlNodeList NodeList6 = document.SelectNodes("/meta/settings/setting");
                            if (NodeList6 != null && NodeList6.Count > 0)
                            {
                                foreach (XmlNode node6 in NodeList6)
                                {
                                    string name = (node6.Attributes["name"] != null) ? node6.Attributes["name"].InnerText : "";
                                    string value = (node6.Attributes["value"] != null) ? node6.Attributes["value"].InnerText : "";
                                    // A setting with an empty name or an empty value is dropped.
                                    if (!(string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value)))
                                    {
                                        this._Settings.AddSetting(new MtaResourceSetting(name, value, this.resourceIBelongTo));
                                    }
                                }
                            }

                            // A missing minversion or maxversion becomes the string "0". Includes
                            // without a resource name are dropped.
                            XmlNodeList NodeList7 = document.SelectNodes("/meta/include");
                            if (NodeList7.Count > 0)
                            {
                                foreach (XmlNode node7 in NodeList7)
                                {
                                    string includedResource = (node7.Attributes["resource"] != null) ? node7.Attributes["resource"].InnerText : "";
                                    string minVersion = (node7.Attributes["minversion"] != null) ? node7.Attributes["minversion"].InnerText : "0";
                                    string maxVersion = (node7.Attributes["maxversion"] != null) ? node7.Attributes["maxversion"].InnerText : "0";
                                    if (!string.IsNullOrEmpty(includedResource))
                                    {
                                        this._DependecyResources.Add(new MtaIncludedResource(includedResource, minVersion, maxVersion, this.resourceIBelongTo));
                                    }
                                }

                            }

                            // Exports are kept even when the function name is empty. The return
                            // value defaults to "void" and the type to "server".
                            XmlNodeList NodeList8 = document.SelectNodes("/meta/export");
                            if (NodeList8.Count > 0)
                            {
                                foreach (XmlNode node8 in NodeList8)
                                {
                                    ExportedFunc exportedFunc = new ExportedFunc();
                                    exportedFunc.ExportedFrom = this.resourceIBelongTo;
                                    exportedFunc.FuncRetValue = (node8.Attributes["retval"] != null) ? node8.Attributes["retval"].InnerText : "void";
                                    exportedFunc.FuncDescr = (node8.Attributes["description"] != null) ? node8.Attributes["description"].InnerText : "";
                                    exportedFunc.FuncParams = (node8.Attributes["params"] != null) ? node8.Attributes["params"].InnerText : "";
                                    exportedFunc.FuncName = (node8.Attributes["function"] != null) ? node8.Attributes["function"].InnerText : "";
                                    exportedFunc.FuncType = (node8.Attributes["type"] != null) ? node8.Attributes["type"].InnerText : "server";
                                    // Only the exact text "true" gives true. "false", "True",
                                    // "yes" or a missing attribute all give false.
                                    exportedFunc.IsAccessableViaHTTP = (node8.Attributes["http"] != null) ? (node8.Attributes["http"].InnerText == "true" || node8.Attributes["http"].InnerText == "false") ? Convert.ToBoolean(node8.Attributes["http"].InnerText) : false : false;
                                    this._ExportedFuncs.Add(exportedFunc);
                                }
                            }

                            // This is built from resource.Fullpath, not from the path the file was
                            // read from. It is set only after every section parsed.
                            this._FullPath = resource.Fullpath + "\\meta.xml";
                        }
                    }
                    catch (XmlException ex)
                    {
                        // Only XmlException is caught here; any other exception reaches the
                        // caller. Because a malformed document fails in Load before any section is
                        // read, the lists stay empty.
                        MessageBox.Show(ex.Message + "\nLine: " + ex.LineNumber + "  Column: " + ex.LinePosition + "\nIn: " + resource.Fullpath + "\\meta.xml\n\n" + "This resource (" + resource.Name + ") will not show any files in 'Resource explorer'.", "Error parsing meta.xml", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

           
        }

        public string ResourceAuthor
        {
            get { return _ResAuthor; }
        }

        public string ResourceDescription
        {
            get { return _ResDescription; }
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by callers show up in this object.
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
        /// Stays null unless meta.xml was found and fully parsed.
        /// </summary>
        public string ResourceMetaXml
        {
            get { return _FullPath; }
        }
    }
}

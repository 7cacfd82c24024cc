/*
 * Represents one resource, either a folder or a .zip under the resources path, and keeps its
 * meta.xml in step with in-memory state. Construction builds an MtaResourceMetaXML for the
 * resource and copies its parsed info and settings into fields. Each edit method loads meta.xml
 * from disk, changes the DOM and writes the file back as tab-indented ASCII, so a property setter
 * or file operation reaches the disk at once. Creating, excluding and deleting files update both
 * the meta.xml elements and the metaXML.ResourceFiles list, and errors go to the user through
 * message boxes. LoadAllMTAResources discovers resources and fills a combo box whose indices match
 * the returned list.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using FarsiLibrary.Win;

namespace Core
{
    public class MtaResource
    {
        /// <summary>
        /// Set only when the name passed to a constructor ends with ".zip". In that case fullpath
        /// points at the archive and not at a folder.
        /// </summary>
        private bool isZipRes;
        private string name = "";
        private string fullpath = "";
        private string friendlyname = "";
        private string author = "";
        private string version = "";
        private string describtion = "";
        private string type = "";
        /// <summary>
        /// Replaced in ParseMetaXML by the settings that metaXML parsed. SaveSettings writes this
        /// object back into meta.xml.
        /// </summary>
        private MtaResourceSettings settings = new MtaResourceSettings();
        /// <summary>
        /// Stays -1 unless the indexed constructor or the setter supplies a combo-box position.
        /// </summary>
        private int comboBoxIndex = -1;
        private MtaResourceMetaXML metaXML;

        public MtaResource(string name)
        {
            if (name.EndsWith(".zip"))
                isZipRes = true;
            this.name = name;
            // If the resources path comes back empty, fullpath stays empty and the name is not
            // appended. The later meta.xml paths are then built from an empty prefix.
            fullpath = MTAPaths.GetMTAResourcesPath();
            if (fullpath.Length > 0)
                fullpath += "\\" + name;

            // metaXML has to exist before ParseMetaXML runs, because ParseMetaXML reads every info
            // value and the settings from it.
            metaXML = new MtaResourceMetaXML(this);
            ParseMetaXML();
        }

        public MtaResource(string name, int index)
        {
            this.name = name;
            if (name.EndsWith(".zip"))
                isZipRes = true;
            // Records where this resource sits in the combo box. LoadAllMTAResources passes the
            // index that the combo box returned when the name was added.
            comboBoxIndex = index;
            fullpath = MTAPaths.GetMTAResourcesPath();
            if (fullpath.Length > 0)
                fullpath += "\\" + name;

            metaXML = new MtaResourceMetaXML(this);
            ParseMetaXML();
        }

        public string Name
        {
            get { return name; }
        }

        public string Fullpath
        {
            get { return fullpath; }
        }

        public int ComboBoxIndex
        {
            get { return comboBoxIndex; }
            set { comboBoxIndex = value; }
        }

        public string FriendlyName
        {
            get { return friendlyname; }
            set 
            { 
                friendlyname = value;
                // Writes through to meta.xml straight away: sets the "name" attribute of the first
                // info element, or creates an info element if the file has none.
                ModifyMetaXML("info", "name", value, 0, true);
            }
        }

        public string Author
        {
            get { return author; }
            set
            {
                author = value;
                ModifyMetaXML("info", "author", value, 0, true);
            }
        }

        public string Version
        {
            get { return version; }
            set
            {
                version = value;
                ModifyMetaXML("info", "version", value, 0, true);
            }
        }

        public string Describtion
        {
            get { return describtion; }
            set
            {
                describtion = value;
                ModifyMetaXML("info", "description",value, 0, true);
            }
        }

        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                ModifyMetaXML("info", "type", value, 0, true);
            }
        }

        public int FileCount
        {
            // Counts the files that metaXML lists for this resource. CreateNewFile adds to this
            // list and ExcludeFile removes from it.
            get { return metaXML.ResourceFiles.Count; }
        }

        public List<MtaResourceFile> AllLoadedFiles
        {
            get { return metaXML.ResourceFiles; }
        }

        public MtaResourceSettings Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        public MtaResourceMetaXML MetaXML
        {
            get { return metaXML; }
        }

        /// <summary>
        /// Returns null when a folder of that name, in any letter case, already exists or could not
        /// be created;
        /// otherwise the new folder holds a meta.xml with an empty meta root.
        /// </summary>
        public static MtaResource CreateNewResource(string name)
        {
            string resfolder = MTAPaths.GetMTAResourcesPath();
            DirectoryInfo di = new DirectoryInfo(resfolder);

            // Check if already exists
            foreach (DirectoryInfo itemInfo in di.GetDirectories())
                if (string.Equals(itemInfo.Name, name, StringComparison.OrdinalIgnoreCase))
                    return null;
            // The case-insensitive scan above rejects names like "Race" when "race" already
            // exists. Only a new name reaches this point.
            DirectoryInfo dInfo = di.CreateSubdirectory(name);
            if (dInfo != null)
            {
                // Create meta xml file....
                FileStream newFs = System.IO.File.Create(dInfo.FullName + "/meta.xml");
                newFs.Close();

                // Add meta node
                try
                {
                    XmlDocument xDoc = new XmlDocument();
                    XmlNode newNode = xDoc.CreateNode(XmlNodeType.Element, "meta", null);
                    xDoc.AppendChild(newNode);
                    XmlTextWriter writer = new XmlTextWriter(dInfo.FullName + "/meta.xml", System.Text.Encoding.ASCII);
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.Indentation = 1;
                    writer.IndentChar = '\t';
                    xDoc.WriteTo(writer);
                    writer.Close();
                }
                catch (System.Xml.XmlException e)
                {
                    // An XML error only shows a message. The resource is still returned below,
                    // built over whatever meta.xml holds.
                    MessageBox.Show(e.Message);
                }
                return new MtaResource(name);
            }
            return null;
        }

        public bool AddNewFile(string filename, MtaResourceFile.FileType fileType, MtaResourceFile.FileSide side)
        {
            // If the user declines the overwrite, false comes back and nothing on disk or in
            // meta.xml changes. If the user accepts, CreateNewFile truncates the existing file,
            // but because the file already existed it adds no meta.xml entry and no list entry.
            bool exists = System.IO.File.Exists(fullpath + "/" + filename);
            if (exists)
            {
                DialogResult result = MessageBox.Show("File \"" + fullpath + "/" + filename + "\"\naready exists.\n\n" + "Do you want to continue and replace the existing file?", "File already exists!", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                return result == DialogResult.Yes && CreateNewFile(filename, fileType, side);
            }
            return CreateNewFile(filename, fileType, side);
        }

        public MtaResourceFile GetFileByPath(string path)
        {
            // Returns the first file whose MetaSource equals path exactly, with case counting.
            // Returns null when no file matches.
            foreach (MtaResourceFile file in this.metaXML.ResourceFiles)
            {
                if (file.MetaSource == path)
                {
                    return file;
                }
            }
            return null;
        }

        public List<MtaResourceFile> GetClientSideFiles(MtaResourceFile.FileType fileType)
        {
            List<MtaResourceFile> clientSideFiles = new List<MtaResourceFile>();
            // Keeps only files whose Type equals fileType and whose Side is exactly CLIENT_SIDE,
            // preserving their order in ResourceFiles.
            for (int i = 0; i < this.metaXML.ResourceFiles.Count; i++)
            {
                if (this.metaXML.ResourceFiles[i].Type == fileType && this.metaXML.ResourceFiles[i].Side == MtaResourceFile.FileSide.CLIENT_SIDE)
                    clientSideFiles.Add(this.metaXML.ResourceFiles[i]);
            }
            return clientSideFiles;
        }

        /// <summary>
        /// Appends one new element after the last child of the meta root. Attribute names and
        /// values are paired by position, so newTagValues must be at least as long as
        /// newTagAttributes or indexing throws. Example: ("script", {"src","type"},
        /// {"gui.lua","client"}) adds &lt;script src="gui.lua" type="client" /&gt;. Returns false
        /// when meta.xml is missing or an XmlException occurs.
        /// </summary>
        public bool ModifyMetaXML(string newTag, string[] newTagAttributes, string[] newTagValues)
        {
            if (System.IO.File.Exists(fullpath + "/meta.xml"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fullpath + "/meta.xml");             // load the file.

                    XmlNode root = doc.SelectSingleNode("/meta");
                    // When meta has no children, lastNode is null and InsertAfter puts the node
                    // first, which is also its only position.
                    XmlNode lastNode = root.LastChild;

                    XmlNode newXmlNode = doc.CreateNode(System.Xml.XmlNodeType.Element, newTag, null);
                    int i = 0;
                    foreach (string attr in newTagAttributes)
                    {
                        XmlAttribute newAttribute = doc.CreateAttribute(attr);
                        newAttribute.Value = newTagValues[i];
                        newXmlNode.Attributes.Append(newAttribute);
                        i++;
                    }
                    root.InsertAfter(newXmlNode, lastNode);

                    // Rewrites the whole file. Every edit method in this class uses the same tab
                    // indentation and ASCII encoding, so the saved layout stays consistent.
                    XmlTextWriter writer = new XmlTextWriter(fullpath + "/meta.xml", System.Text.Encoding.ASCII);
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.IndentChar = '\t';
                    writer.Indentation = 1;
                    doc.WriteTo(writer);
                    writer.Close();
                    return true;
                }
                catch (System.Xml.XmlException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Single attribute form of the append above.
        /// </summary>
        public bool ModifyMetaXML(string newTag, string newTagAttribute, string newTagValue)
        {
            if (System.IO.File.Exists(fullpath + "/meta.xml"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fullpath + "/meta.xml");             // load the file.

                    XmlNode root = doc.SelectSingleNode("/meta");
                    XmlNode lastNode = root.LastChild;

                    XmlNode newXmlNode = doc.CreateNode(System.Xml.XmlNodeType.Element, newTag, null);
                    XmlAttribute newAttribute = doc.CreateAttribute(newTagAttribute);
                    newAttribute.Value = newTagValue;
                    newXmlNode.Attributes.Append(newAttribute);
                    root.InsertAfter(newXmlNode, lastNode);

                    XmlTextWriter writer = new XmlTextWriter(fullpath + "/meta.xml", System.Text.Encoding.ASCII);
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.IndentChar = '\t';
                    writer.Indentation = 1;
                    doc.WriteTo(writer);
                    writer.Close();
                    return true;
                }
                catch (System.Xml.XmlException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Edits the attribute on the childId-th element named tagName under meta, counting from 0
        /// among same-named elements. If that attribute exists, its value is replaced. If it is
        /// missing, it is added and the element is appended to meta again, which moves an existing
        /// element to the end. createIfNotFound applies only when no such element exists at all.
        /// The file is rewritten and true returned even when nothing changed.
        /// </summary>
        public bool ModifyMetaXML(string tagName, string attribute, string newValue, int childId, bool createIfNotFound)
        {
            if (System.IO.File.Exists(fullpath + "/meta.xml"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fullpath + "/meta.xml");             // load the file.
                    // Selects only direct children of meta with this name. Example: tagName "info"
                    // matches <meta><info .../></meta> but not an info element nested deeper.
                    XmlNodeList infoTags = doc.SelectNodes("/meta/" + tagName);
                    if (infoTags.Count > 0)
                    {
                        XmlNode xNode = infoTags.Item(childId);
                        XmlAttribute xAttr = infoTags.Item(childId).Attributes[attribute];
                        if (xAttr != null && xNode != null)
                        {
                            infoTags.Item(childId).Attributes[attribute].Value = newValue;
                        }
                        else if (xNode == null)
                        {
                            xNode = doc.CreateNode(XmlNodeType.Element, tagName, "");
                        }
                        if (xAttr == null)
                        {
                            XmlAttribute xAttrNew = doc.CreateAttribute(attribute);
                            xAttrNew.Value = newValue;
                            xNode.Attributes.Append(xAttrNew);
                            // For an element that is already in the document this call moves it
                            // rather than copying it. Example: on <meta><info
                            // author="x"/><script/></meta>, setting "name" yields
                            // <meta><script/><info author="x" name="..."/></meta>.
                            doc.DocumentElement.AppendChild(xNode);
                        }
                    }
                    else
                    {
                        if (createIfNotFound)
                        {
                            XmlNode xNode = doc.CreateNode(XmlNodeType.Element, tagName, "");
                            XmlAttribute xAttrNew = doc.CreateAttribute(attribute);
                            xAttrNew.Value = newValue;
                            xNode.Attributes.Append(xAttrNew);
                            doc.DocumentElement.AppendChild(xNode);
                        }
                    }

                    XmlTextWriter writer = new XmlTextWriter(fullpath + "/meta.xml", System.Text.Encoding.ASCII);
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.IndentChar = '\t';
                    writer.Indentation = 1;
                    doc.WriteTo(writer);
                    writer.Close();
                    return true;
                }
                catch (System.Xml.XmlException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return false;
        }

        // allows to edit multiple tags with custom conditions for their editing
        // if within certain tag is attribute with a name same as tagAttribute parameter
        // and value in this attribute that matches given oldValue
        // then update attribute value with newValue
        public bool ModifyMetaXML(string tagName, string attribute, string newValue, string oldValue, bool createIfNotFound)
        {
            if (System.IO.File.Exists(fullpath + "/meta.xml"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fullpath + "/meta.xml");             // load the file.
                    XmlNodeList infoTags = doc.SelectNodes("/meta/" + tagName);
                    // Tracks whether the DOM actually changed. The file is rewritten only in that
                    // case, otherwise false is returned.
                    bool foundAndModifed = false;
                    if (infoTags.Count > 0)
                    {
                        bool found = false;
                        // Stops at the first element whose attribute equals oldValue, so later
                        // duplicates keep their old value. Example: tag "script", attribute "src",
                        // oldValue "a.lua" and newValue "b.lua" renames only the first matching
                        // script entry.
                        foreach (XmlNode xNode in infoTags)
                        {
                            if (xNode.Attributes.Count > 0 && xNode.Attributes[attribute] != null)
                            {
                                if (xNode.Attributes[attribute].Value == oldValue)
                                {
                                    xNode.Attributes[attribute].Value = newValue;
                                    found = foundAndModifed = true;
                                    break;
                                }
                            }
                        }
                        if (!found)
                        {
                            // With no match, a new element carrying only this one attribute is
                            // appended at the end of meta. None of the unmatched elements are
                            // touched.
                            if (createIfNotFound)
                            {
                                XmlNode xNode = doc.CreateNode(XmlNodeType.Element, tagName, "");
                                XmlAttribute xAttrNew = doc.CreateAttribute(attribute);
                                xAttrNew.Value = newValue;
                                xNode.Attributes.Append(xAttrNew);
                                doc.DocumentElement.AppendChild(xNode);
                                foundAndModifed = true;
                            }
                        }
                    }
                    else
                    {
                        if (createIfNotFound)
                        {
                            XmlNode xNode = doc.CreateNode(XmlNodeType.Element, tagName, "");
                            XmlAttribute xAttrNew = doc.CreateAttribute(attribute);
                            xAttrNew.Value = newValue;
                            xNode.Attributes.Append(xAttrNew);
                            doc.DocumentElement.AppendChild(xNode);
                            foundAndModifed = true;
                        }
                    }
                    if (foundAndModifed)
                    {
                        XmlTextWriter writer = new XmlTextWriter(fullpath + "/meta.xml", System.Text.Encoding.ASCII);
                        writer.Formatting = System.Xml.Formatting.Indented;
                        writer.IndentChar = '\t';
                        writer.Indentation = 1;
                        doc.WriteTo(writer);
                        writer.Close();
                        return true;
                    }
                    return false;
                }
                catch (System.Xml.XmlException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Works only on a file that belongs to this resource. It removes the file's meta.xml
        /// element (matched by tag and src), drops the file from the loaded list and closes its
        /// editor tab. The file on disk is left in place.
        /// </summary>
        public bool ExcludeFile(MtaResourceFile file)
        {
            if (file != null && file.ParentResource == this)
            {
                bool result = DeleteMetaTag(file.FileMetaTag, "src", file.MetaSource);
                // The file leaves the list even when no matching meta.xml element was found. In
                // that case the method still returns false.
                metaXML.ResourceFiles.Remove(file);
                if (file.IsOpened)
                {

                    // The tab's parent control is cast to FATabStrip. This relies on opened files
                    // living inside that tab strip.
                    FATabStrip tabStrip = (FATabStrip)((Control)file.Tab).Parent;
                    tabStrip.RemoveTab(file.Tab);
                }
                return result;
            }
            return false;
        }

        public bool DeleteFile(MtaResourceFile file)
        {
            if (file != null && file.ParentResource == this)
            {
                // The disk file is deleted only if ExcludeFile removed a meta.xml element.
                // Otherwise the file stays on disk, although it has already left the loaded list.
                bool result = ExcludeFile(file);
                if (result)
                {
                    try
                    {
                        // By this point the meta.xml entry is already gone, so a failed delete
                        // still leaves the file excluded from the resource.
                        File.Delete(file.FullPath);
                        return true;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, "Error while deleting file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the first element under meta with this tag whose attribute equals value, then
        /// rewrites the file. Returns false without writing when nothing matched, when meta.xml is
        /// missing, or when an XmlException occurs.
        /// </summary>
        public bool DeleteMetaTag(string tagName, string attribute, string value)
        {
            if (System.IO.File.Exists(fullpath + "/meta.xml"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fullpath + "/meta.xml");             // load the file.
                    XmlNodeList infoTags = doc.SelectNodes("/meta/" + tagName);
                    bool deleted = false;
                    if (infoTags.Count > 0)
                    {
                        foreach (XmlNode xNode in infoTags)
                        {
                            if (xNode.Attributes.Count > 0 && xNode.Attributes[attribute] != null)
                                if (xNode.Attributes[attribute].Value == value)
                                {
                                    // The selected elements are direct children of meta, so the
                                    // document element is their parent here.
                                    doc.DocumentElement.RemoveChild(xNode);
                                    deleted = true;
                                    break;
                                }
                        }
                    }
                    if (deleted)
                    {
                        XmlTextWriter writer = new XmlTextWriter(fullpath + "/meta.xml", System.Text.Encoding.ASCII);
                        writer.Formatting = System.Xml.Formatting.Indented;
                        writer.IndentChar = '\t';
                        writer.Indentation = 1;
                        doc.WriteTo(writer);
                        writer.Close();
                        return true;
                    }
                    return false;
                }
                catch (System.Xml.XmlException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the first settings element under meta with one rebuilt from the in-memory
        /// settings. If none exists, it appends a new one. Any further settings elements are left
        /// as they are. The file is always rewritten when it exists and parses.
        /// </summary>
        public bool SaveSettings()
        {
            if (System.IO.File.Exists(fullpath + "/meta.xml"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fullpath + "/meta.xml");             // load the file.
                    XmlNodeList settingsNodes = doc.SelectNodes("/meta/settings");

                    if (settingsNodes != null && settingsNodes.Count > 0)
                    {
                        XmlNode newSettingsNode = GenerateNewSettingsNode(doc);
                        settingsNodes[0].ParentNode.ReplaceChild(newSettingsNode, settingsNodes[0]);
                    }
                    else
                    {
                        XmlNode settingsNode = GenerateNewSettingsNode(doc);
                        doc.DocumentElement.AppendChild(settingsNode);
                    }

                    XmlTextWriter writer = new XmlTextWriter(fullpath + "/meta.xml", System.Text.Encoding.ASCII);
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.IndentChar = '\t';
                    writer.Indentation = 1;
                    doc.WriteTo(writer);
                    writer.Close();
                    return true;
                }
                catch (System.Xml.XmlException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the values that metaXML parsed into the backing fields rather than through the
        /// setters, so loading a resource does not rewrite meta.xml.
        /// </summary>
        private void ParseMetaXML()
        {
            if (fullpath.Length > 0)
                if (!System.IO.File.Exists(fullpath + "/meta.xml"))
                    if (isZipRes) { }

            // Info and settings come from the parsed meta.xml; the info setters would rewrite it.
            friendlyname = metaXML.ResourceFriendlyName ?? "";
            // The "?? \"\"" keeps each info field non-null when meta.xml lacks that attribute, so
            // the getters return empty text instead.
            author = metaXML.ResourceAuthor ?? "";
            version = metaXML.ResourceVersion ?? "";
            describtion = metaXML.ResourceDescription ?? "";
            type = metaXML.ResourceType ?? "";
            settings = metaXML.ResourceSettings;
        }

        /// <summary>
        /// Opens the path with FileMode.Create, which makes a new file or truncates an existing one
        /// to zero length. Only a file that did not exist beforehand is registered in the loaded
        /// list and in meta.xml. Errors are shown to the user and false is returned.
        /// </summary>
        private bool CreateNewFile(string filename, MtaResourceFile.FileType fileType, MtaResourceFile.FileSide fileSide)
        {
            // This local shadows the field. From here on fullpath means the file's own path, not
            // the resource folder.
            string fullpath = this.fullpath + "/" + filename;
            try
            {
                // Checked before the stream opens, because the stream would make the file exist in
                // either case.
                bool created = !File.Exists(fullpath);
                FileStream fs = new FileStream(fullpath, FileMode.Create, FileAccess.Write);
                if (fs != null)
                {
                    fs.Close();

                    // yay, we created a new file. Add it to the meta.xml file.
                    if (created)
                    {
                        string mtaTag = "";
                        // Maps the file type to its meta.xml element name, for example LUA_FILE to
                        // "script" and MAP_FILE to "map".
                        switch (fileType)
                        {
                            case MtaResourceFile.FileType.CONFIG_FILE:
                                mtaTag = "config";
                                break;
                            case MtaResourceFile.FileType.DFF_COL_TXT_IMG_FILE:
                                mtaTag = "file";
                                break;
                            case MtaResourceFile.FileType.HTML_FILE:
                                mtaTag = "html";
                                break;
                            case MtaResourceFile.FileType.LUA_FILE:
                                mtaTag = "script";
                                break;
                            case MtaResourceFile.FileType.MAP_FILE:
                                mtaTag = "map";
                                break;
                        }

                        // SERVER_SIDE and UNKNOWN are both written as "server", and every other
                        // side as "client". Example: "gui.lua", LUA_FILE, CLIENT_SIDE adds <script
                        // src="gui.lua" type="client" />.
                        string fileTag = fileSide == MtaResourceFile.FileSide.SERVER_SIDE || fileSide == MtaResourceFile.FileSide.UNKNOWN ? "server" : "client";
                        // The list entry is added before meta.xml is edited, so it is present even
                        // if the meta.xml append then reports failure.
                        this.metaXML.ResourceFiles.Add(new MtaResourceFile(filename, mtaTag, fileType, fileSide, this));
                        this.ModifyMetaXML(mtaTag, new string[] { "src", "type" }, new string[] { filename, fileTag });
                    }
                    return true;
                }
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("File: " + fullpath + "\n" + e.Message, "An error occured", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException e)
            {
                MessageBox.Show("File: " + fullpath + "\n" + e.Message, "An error occured", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                MessageBox.Show("File: " + fullpath + "\n" + e.Message, "An error occured", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// Builds a settings element in the given document, so it can be inserted there, with one
        /// setting child per entry in order. Each child carries that entry's name and value
        /// attributes. An empty settings collection gives an empty settings element.
        /// </summary>
        private XmlNode GenerateNewSettingsNode(XmlDocument xmlDoc)
        {
            XmlNode settingsNode = xmlDoc.CreateNode(XmlNodeType.Element, "settings", "");
            for (int i= 0; i < this.settings.Count; i++)
            {
                XmlNode settingNode = xmlDoc.CreateNode(XmlNodeType.Element, "setting", "");
                XmlAttribute attribute = xmlDoc.CreateAttribute("name");
                attribute.Value = this.settings.Settings[i].SettingName;
                settingNode.Attributes.Append(attribute);
                attribute = xmlDoc.CreateAttribute("value");
                attribute.Value = this.settings.Settings[i].SettingValue;
                settingNode.Attributes.Append(attribute);
                settingsNode.AppendChild(settingNode);
            }
            return settingsNode;
        }

        private void SaveAllOpenedModifiedFiles()
        {
            for (int i = 0; i < this.metaXML.ResourceFiles.Count; i++)
            {
            }
        }

        /// <summary>
        /// Folders whose names have no spaces and that contain a meta.xml come first, then .zip
        /// archives. Each resource's list index matches its combo-box index, apart from the shift
        /// caused by the separator entry.
        /// </summary>
        public static List<MtaResource> LoadAllMTAResources(ref ComboBox cbResourcesFolders, string zippedResourcesSeparator)
        {
            List<MtaResource> resources = new List<MtaResource>();
            string mtaResPath = MTAPaths.GetMTAResourcesPath();
            DirectoryInfo di = new DirectoryInfo(mtaResPath);
            FileInfo[] files = di.GetFiles("*.zip");

            // Now load all meta.xml files in resource folders
            foreach (DirectoryInfo itemInfo in di.GetDirectories())
            {
                // Names containing a space are skipped, both for folders here and for archives
                // below.
                if (!itemInfo.Name.Contains(" "))
                {
                    FileInfo[] metaXml = itemInfo.GetFiles("meta.xml");
                    if (metaXml.Length > 0)
                    {
                        int i = cbResourcesFolders.Items.Add(itemInfo.Name);
                        // Keeping the list index equal to the combo index needs the combo box to
                        // be empty on entry. With earlier items present, i would run past the
                        // list's end and Insert would throw.
                        resources.Insert(i, new MtaResource(itemInfo.Name, i));
                    }
                }
            }

            // Load zipped resources now...
            foreach (FileInfo itemInfo in files)
            {
                // Strip ".zip"
                string resName = itemInfo.Name.Substring(0, itemInfo.Name.Length - 4);
                // An archive is skipped when a folder of the same name was already added. Example:
                // race/ and race.zip load only the folder.
                if (!cbResourcesFolders.Items.Contains(resName))
                    if (!resName.Contains(" "))
                    {
                        // The separator is added once, just before the first archive that is
                        // loaded, and it has no resource of its own.
                        if (!cbResourcesFolders.Items.Contains(zippedResourcesSeparator))
                            cbResourcesFolders.Items.Add(zippedResourcesSeparator);
                        int i = cbResourcesFolders.Items.Add(resName);
                        // Inserts at i - 1 because the separator takes one combo slot. Example:
                        // folders at 0 and 1 and the separator at 2 put the first archive at combo
                        // 3 and list 2. The full ".zip" name is passed, so that resource is marked
                        // as an archive.
                        resources.Insert(i - 1, new MtaResource(itemInfo.Name, i));
                    }
            }

            return resources;
        }
    }
}

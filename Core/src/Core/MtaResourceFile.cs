/*
 * Describes one file entry from a resource's meta.xml: its source path, the tag it came from, its
 * kind, its side and the resource that owns it. All of these are fixed at construction. Only the
 * editor tab changes: fMain stores the tab it opened, and IsOpened is true while that reference is
 * non-null.
 */
using FarsiLibrary.Win;

namespace Core
{
    /// <summary>
    /// One file that a resource's meta.xml names, and the editor tab it is open in.
    /// </summary>
    public class MtaResourceFile
    {
        /// <summary>
        /// The tests show that script tags give LUA_FILE and file tags give DFF_COL_TXT_IMG_FILE.
        /// </summary>
        public enum FileType
        {
            LUA_FILE,
            CONFIG_FILE,
            MAP_FILE,
            HTML_FILE,
            DFF_COL_TXT_IMG_FILE
        }

        /// <summary>
        /// The tests show that a script without a type attribute is SERVER_SIDE, a file tag is
        /// CLIENT_SIDE, and map and html tags are SERVER_SIDE.
        /// </summary>
        public enum FileSide
        {
            SERVER_SIDE,
            CLIENT_SIDE,
            SHARED_SIDE,
            UNKNOWN
        }

        string _MetaSource;
        string _FileMetaTag;
        FileType _Type;
        FileSide _Side;
        MtaResource _ParentResource;
        FATabStripItem _Tab;

        public MtaResourceFile(string src, string metaTag, FileType type, FileSide side, MtaResource parent)
        {
            _MetaSource = src;
            _FileMetaTag = metaTag;
            _Type = type;
            _Side = side;
            _ParentResource = parent;
        }

        public string MetaSource
        {
            get { return _MetaSource; }
        }

        public string FileMetaTag
        {
            get { return _FileMetaTag; }
        }

        public FileType Type
        {
            get { return _Type; }
        }

        public FileSide Side
        {
            get { return _Side; }
        }

        public MtaResource ParentResource
        {
            get { return _ParentResource; }
        }

        public string FullPath
        {
            // Joins with '/' whatever separators Fullpath uses, so a result can mix both; fMain
            // swaps '\\' before loading images.
            get { return _ParentResource.Fullpath + "/" + _MetaSource; }
        }

        public FATabStripItem Tab
        {
            get { return _Tab; }
            // fMain sets this to the tab OpenFile returns, so a later double-click selects that
            // tab instead of opening another.
            set { _Tab = value; }
        }

        public bool IsOpened
        {
            get { return _Tab != null; }
        }
    }
}

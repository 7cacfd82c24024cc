using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Script_Editor.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Script_Editor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap bug
        {
            get { return (Bitmap)ResourceManager.GetObject("bug", resourceCulture); }
        }

        internal static Bitmap globe
        {
            get { return (Bitmap)ResourceManager.GetObject("globe", resourceCulture); }
        }

        internal static Bitmap loading
        {
            get { return (Bitmap)ResourceManager.GetObject("loading", resourceCulture); }
        }

        internal static Bitmap remove
        {
            get { return (Bitmap)ResourceManager.GetObject("remove", resourceCulture); }
        }

        internal static Bitmap res_available
        {
            get { return (Bitmap)ResourceManager.GetObject("res_available", resourceCulture); }
        }
    }
}

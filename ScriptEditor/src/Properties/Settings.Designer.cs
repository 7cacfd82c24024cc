using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace Script_Editor.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0.2a")]
        public string Version
        {
            get
            {
                return (string)this["Version"];
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("updates@mail.example")]
        public string mailun
        {
            get
            {
                return (string)this["mailun"];
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<MAIL_PASSWORD>")]
        public string mailpw
        {
            get
            {
                return (string)this["mailpw"];
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("smtp.gmail.com")]
        public string mailserver
        {
            get
            {
                return (string)this["mailserver"];
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("http://updates.example/currentversion.txt")]
        public string UpdateUrl
        {
            get
            {
                return (string)this["UpdateUrl"];
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("http://updates.example/files/")]
        public string DownloadDirUrl
        {
            get
            {
                return (string)this["DownloadDirUrl"];
            }
        }

        public Settings()
        {
        }
    }
}

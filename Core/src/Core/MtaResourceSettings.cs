/*
 * Holds settings read from a resource's meta.xml: each MtaResourceSetting pairs a name and value
 * with its owning resource, and MtaResourceSettings keeps them in the order added. AddSetting
 * appends without checking for duplicate names.
 */
using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// One setting of a resource's meta.xml settings element.
    /// </summary>
    public class MtaResourceSetting
    {
        string _Name;
        string _Value;
        MtaResource _Resource;

        public MtaResourceSetting(string name, string value, MtaResource resource)
        {
            _Name = name;
            _Value = value;
            _Resource = resource;
        }

        public string SettingName
        {
            get { return _Name; }
        }

        public string SettingValue
        {
            get { return _Value; }
        }
    }

    public class MtaResourceSettings
    {
        List<MtaResourceSetting> _Settings = new List<MtaResourceSetting>();

        public void AddSetting(MtaResourceSetting setting)
        {
            _Settings.Add(setting);
        }

        public int Count
        {
            get { return _Settings.Count; }
        }

        /// <summary>
        /// Returns the live list, so callers can add or remove entries without AddSetting, and
        /// Count follows those changes.
        /// </summary>
        public List<MtaResourceSetting> Settings
        {
            get { return _Settings; }
        }
    }
}

/*
 * Records an included resource by name, with optional minimum and maximum version strings,
 * together with the MtaResource passed to its constructor.
 */
namespace Core
{
    public class MtaIncludedResource
    {
        string _Name;
        /// <summary>
        /// Each version stays "0" when the constructor does not receive it. The two-argument form
        /// leaves both at "0", and the three-argument form leaves only the maximum at "0".
        /// </summary>
        string _Minversion="0";
        string _Maxversion="0";
        MtaResource _DependentResource;

        public MtaIncludedResource(string name, MtaResource dependant)
        {
            _Name = name;
            _DependentResource = dependant;
        }

        public MtaIncludedResource(string name, string minversion, MtaResource dependant)
        {
            _Name = name;
            _Minversion = minversion;
            _DependentResource = dependant;
        }

        public MtaIncludedResource(string name, string minversion, string maxversion, MtaResource dependant)
        {
            _Name = name;
            _Minversion = minversion;
            _Maxversion = maxversion;
            _DependentResource = dependant;
        }

        public string ResourceName
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string ResourceMinVersion
        {
            get { return _Minversion; }
            set { _Minversion = value; }
        }

        public string ResourceMaxVersion
        {
            get { return _Maxversion; }
            set { _Maxversion = value; }
        }
    }
}

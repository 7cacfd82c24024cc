/*
 * Plain data record for one function a resource exports; callers fill its public fields directly.
 */
namespace Core
{
    public class MtaResourceExportedFunc
    {
        public string FuncName;

        public string FuncType;

        public bool IsAccessableViaHTTP;

        public string FuncRetValue;

        public string FuncParameters;

        public string FuncDesc;

        public MtaResourceExportedFunc()
        {

        }
    }
}

/*
 * Keeps a named group of functions in the order they were added and reads them back by position,
 * from 0 up to FuncCount - 1.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Core
{
    public class MtaFunctionGroup
    {
        string _Name;
        List<MtaFunction> _Funcs = new List<MtaFunction>();

        public MtaFunctionGroup(string name)
        { 
            _Name = name;
        }
          
        public void AddFunction(MtaFunction func)
        {
            _Funcs.Add(func);
        }

        public MtaFunction GetFunctionAtIndex(int index)
        {
            // Copies the list into a new array on every call. An index outside 0 to FuncCount - 1
            // throws.
            return _Funcs.ToArray()[index];
        }

        public string GroupName
        {
            get { return _Name; }
        }

        public int FuncCount
        {
            get { return _Funcs.Count; }
        }
    }
}

/*
 * Holds the signature of one scripting function: its return value, name, side, description and a
 * list of typed parameters, each marked required or optional. Assigning FuncParamsList also builds
 * the readable parameter text that FuncParams returns. Callers therefore set the list and read
 * FuncParams back.
 */
using System;
using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// One typed, named parameter. When IsParamRequired is false, the owning function's FuncParams
    /// text opens its bracketed optional part at this parameter.
    /// </summary>
    public class MtaFunctionParameter
    {
        string _ParamType;
        string _ParamName;
        bool _ParamRequired;
        
        public MtaFunctionParameter(string type, string name, bool required)
        {
            _ParamType = type;
            _ParamName = name;
            _ParamRequired = required;
        }

        public string ParamType
        {
            get { return _ParamType; }
            set { _ParamType = value; }
        }

        public string ParamName
        {
            get { return _ParamName; }
            set { _ParamName = value; }
        }

        public bool IsParamRequired
        {
            get { return _ParamRequired; }
            set { _ParamRequired = value; }
        }
    }

    public class MtaFunction
    {
        public enum MTAFuncSide
        {
            SERVER_SIDE,
            CLIENT_SIDE,
            SERVER_AND_CLIENT_SIDE
        }
        string _FuncName="";
        string _FuncParams = "";
        /// <summary>
        /// Stays null until FuncParamsList is assigned, because neither constructor sets it.
        /// </summary>
        List<MtaFunctionParameter> _FuncParamsList;
        MTAFuncSide _FuncSide;
        string _FuncReturnVal = "";
        string _Description = "";

        public MtaFunction() { }

        public MtaFunction(string retVal, string funcName)
        {
            _FuncReturnVal = retVal;
            _FuncName = funcName;
        }

        public string FuncName
        {
            get { return _FuncName; }
            set { _FuncName = value; }
        }

        public string FuncParams
        {
            get{ return _FuncParams; }
            set { _FuncParams = value; }
        }

        public MTAFuncSide FuncSide
        {
            get { return _FuncSide; }
            set { _FuncSide = value; }
        }

        public string FuncReturnVal
        {
            get { return _FuncReturnVal; }
            set { _FuncReturnVal = value; }
        }

        public string FuncDescribtion
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public List<MtaFunctionParameter> FuncParamsList
        {
            get { return _FuncParamsList; }
            set 
            {
                // Walks the list once. The first optional parameter opens "[ ", and every later
                // parameter, required or not, lands inside that bracket. At the last element the
                // trailing ", " is trimmed, and " ]" closes the bracket if one was opened.
                // Example: int a (required), string b and bool c (optional) give "int a, [ string
                // b, bool c ]". The text is appended to whatever FuncParams already holds, so a
                // second assignment adds to the first result. A null list throws in the foreach.
                bool isOptional = false;
                foreach (MtaFunctionParameter p in value)
                {
                    if (!isOptional && !p.IsParamRequired)
                    {
                        _FuncParams += "[ " + p.ParamType + " " + p.ParamName + ", ";
                        isOptional = true;

                        // This is a reference comparison, so the final trim and the closing
                        // bracket happen at the element that is the same object as the list's last
                        // entry.
                        if (p == value[value.Count - 1])
                        {
                            _FuncParams = _FuncParams.TrimEnd(new char[] { ',', ' ' });
                            if (isOptional)
                                _FuncParams += " ]";
                        }
                    }
                    else
                    {
                        _FuncParams += p.ParamType + " " + p.ParamName + ", ";
                        if (p == value[value.Count - 1])
                        {
                            _FuncParams = _FuncParams.TrimEnd(new char[] { ',', ' ' });
                            if (isOptional)
                                _FuncParams += " ]";
                        }
                    }
                }
                _FuncParams = _FuncParams.TrimEnd(new char[] { ',' });

                _FuncParamsList = value;
            }
        }
    }
}

using System;
using UnityEngine;

namespace Lanlezo.Util
{
    /// <summary>
    /// Writes a class's log lines, each tagged with the class name, and hands out a FuncLogPrinter per function.
    /// </summary>
    public class LogClassPrinter
    {
        public readonly string ClassName;
        public readonly string Color;

        public LogClassPrinter(string className, string color = null)
        {
            ClassName = className;
            Color = color;
        }

        public FuncLogPrinter GetFuncPrinter([System.Runtime.CompilerServices.CallerMemberName] string funcName = "")
        {
            return new FuncLogPrinter(this, funcName);
        }

        /// <summary>
        /// Starts the printer afresh for this class, as a callback that resumes a function's log does.
        /// </summary>
        public void SetFuncPrinter(ref FuncLogPrinter printer)
        {
            printer = new FuncLogPrinter(this, printer.FuncName);
        }

        /// <summary>
        /// The name of the value's type and the value, for a "{0} : {1}" format.
        /// </summary>
        public object[] GetFormatString(Enum value)
        {
            return new object[] { value.GetType().Name, value };
        }

        public void Log(string format, params object[] args)
        {
            Debug.Log($"[{ClassName}] " + string.Format(format, args));
        }
    }
}

using System.Text;
using UnityEngine;

namespace Lanlezo.Util
{
    /// <summary>
    /// Gathers one function's values and prints them as one log line tagged with the class and the function.
    /// </summary>
    public struct FuncLogPrinter
    {
        public readonly string FuncName;
        private readonly LogClassPrinter _classPrinter;
        private readonly StringBuilder _text;

        /// <summary>
        /// Where Finally sends the gathered lines; Debug.Log when nothing is added.
        /// </summary>
        public System.Action<string> Print;

        public FuncLogPrinter(LogClassPrinter classPrinter, string funcName)
        {
            _classPrinter = classPrinter;
            FuncName = funcName;
            _text = new StringBuilder();
        }

        /// <summary>
        /// Makes the class printer, named after the function, when there is none yet.
        /// </summary>
        public FuncLogPrinter(ref LogClassPrinter classPrinter, string funcName)
            : this(classPrinter ??= new LogClassPrinter(funcName), funcName)
        {
        }

        public void Process(string text) => _text.AppendLine(text);

        public void Log(string text) => _text.AppendLine(text);

        public void Finally()
        {
            if (Print == null)
            {
                DoPrint();
                return;
            }
            Print($"[{_classPrinter?.ClassName}.{FuncName}] {_text}");
            _text.Clear();
        }

        public void Append(string name, object value)
        {
            _text.Append($"{name} : {value}, ");
        }

        public void AppendEnd(string name, object value)
        {
            _text.Append($"{name} : {value}. ");
        }

        public void log(string text)
        {
            Debug.Log($"[{_classPrinter?.ClassName}.{FuncName}] {text}");
        }

        public void DoPrint()
        {
            Debug.Log($"[{_classPrinter?.ClassName}.{FuncName}] {_text}");
            _text.Clear();
        }
    }
}

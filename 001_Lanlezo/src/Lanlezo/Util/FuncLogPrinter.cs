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

        public FuncLogPrinter(LogClassPrinter classPrinter, string funcName)
        {
            _classPrinter = classPrinter;
            FuncName = funcName;
            _text = new StringBuilder();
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

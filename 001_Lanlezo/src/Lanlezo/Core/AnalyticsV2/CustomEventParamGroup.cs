/*
 * Collects named values as TParam objects made through the parameterless constructor. ToList
 * returns the internal list itself, so later Add calls still show up in it.
 */
using System.Collections.Generic;

namespace Lanlezo.Core.AnalyticsV2
{
    public class CustomEventParamGroup<TParam, TValue> where TParam : CustomEventParam<TValue>, new()
    {
        private List<TParam> _list = new();

        public void Add(string name, TValue value)
        {
            _list.Add(new TParam()
            {
                name = name,
                value = value,
            });
        }

        public List<TParam> ToList()
        {
            return _list;
        }
    }
}

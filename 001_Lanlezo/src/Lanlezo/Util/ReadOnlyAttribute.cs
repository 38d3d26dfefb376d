/*
 * A Unity property attribute limited to fields, with a read-only RuntimeOnly flag.
 */
using System;
using UnityEngine;

namespace Lanlezo.Util
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public class ReadOnlyAttribute : PropertyAttribute
    {
        public readonly bool RuntimeOnly;
    }
}

/*
 * A serializable record that pairs a key with class name and namespace strings.
 */
using System;

namespace Lanlezo.UIv2
{
    [Serializable]
    public class TokenData
    {
        public string Key;
        public string ClassName;
        public string Namespace;
    }
}

/*
 * A Unity property attribute that carries integer minimum and maximum pairs for X, Y and Z only,
 * with no W.
 */
using UnityEngine;

namespace Lanlezo.Util
{
    public class RangeVectorIntAttribute : PropertyAttribute
    {
        public int              minX;
        public int              maxX;
        public int              minY;
        public int              maxY;
        public int              minZ;
        public int              maxZ;
    }
}

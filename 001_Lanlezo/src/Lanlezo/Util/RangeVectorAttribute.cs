/*
 * A Unity property attribute that carries a float minimum and maximum for each of X, Y, Z and W.
 * Any bound left unset stays 0.
 */
using UnityEngine;

namespace Lanlezo.Util
{
    public class RangeVectorAttribute : PropertyAttribute
    {
        public float            minX;
        public float            maxX;
        public float            minY;
        public float            maxY;
        public float            minZ;
        public float            maxZ;
        public float            minW;
        public float            maxW;
    }
}

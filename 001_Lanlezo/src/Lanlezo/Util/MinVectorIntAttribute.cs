/*
 * A Unity property attribute that carries integer minimums for the X, Y, Z and W components.
 */
using UnityEngine;

namespace Lanlezo.Util
{
    public class MinVectorIntAttribute : PropertyAttribute
    {
        public int              minX;
        public int              minY;
        public int              minZ;
        public int              minW;
    }
}

/*
 * A Unity property attribute that carries float minimums for the X, Y, Z and W components.
 */
using UnityEngine;

namespace Lanlezo.Util
{
    public class MinVectorAttribute : PropertyAttribute
    {
        public float            minX;
        public float            minY;
        public float            minZ;
        public float            minW;       
    }
}

/*
 * Declares a Unity component holding a lifetime, a reset flag and saved transform values, plus
 * serializable pairs of colors, doubles, ints and vectors, each stored as two public fields that
 * Unity can serialize.
 */
using System;
using UnityEngine;

namespace JalvaNix.Utils
{
    public class AutoRecycle : MonoBehaviour
    {
        public bool resetPos;
        public float lifeTimeSecs;
        private Coroutine _coroutine;
        private Transform _transform;
        private Vector3 initialPos;
        private Vector3 initialScale;
        private Quaternion initialQuat;
    }
}
[Serializable]
public class DuoColor
{
    public Color32 firstValue;
    public Color32 secondValue;
}
[Serializable]
public class DuoDouble
{
    public double firstValue;
    public double secondValue;
    /// <summary>
    /// Static, so one generator is shared by every DuoDouble instance.
    /// </summary>
    private static System.Random random;
}
[Serializable]
public class DuoInt
{
    public int firstValue;
    public int secondValue;
}
[Serializable]
public class DuoVector3
{
    public Vector3 firstValue;
    public Vector3 secondValue;
}

/*
 * A Unity component that attaches a string key to its GameObject.
 */
using UnityEngine;

namespace Lanlezo.Util.SimpleTF
{
    public class SimpleTransformInfo : MonoBehaviour
    {
       public string Key; 
    }
}

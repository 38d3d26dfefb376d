// Stand-in for Coffee.UIExtensions' UIParticleAttractor (the UIParticle package): draws UI particles to itself; nothing is
// drawn here, so it is only switched on and off.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIParticleAttractor : MonoBehaviour
    {
    }
}

// Stand-in for the EpicToonFX demo scripts the effect controller reaches: the camera's mouse orbit and a light's flicker.
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXMouseOrbit : MonoBehaviour
    {
        public bool mouseOrbitOn;
    }

    public class ETFXLightFlickerEffect : MonoBehaviour
    {
    }
}

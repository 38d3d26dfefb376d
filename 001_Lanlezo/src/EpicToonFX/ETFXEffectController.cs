/*
 * Shows an array of effect prefabs one at a time, spawning each at this object's position and
 * rotation and writing its name and 1-based number into two child Text labels. A coroutine named
 * EffectLoop does the spawning. NextEffect, PreviousEffect and InitializeLoop each destroy the
 * current instance, stop that coroutine and start it again, moving to a wrapped index in the first
 * two. Awake must find the labels and clamp the delays before the loop reads them. Update turns
 * the main camera's orbit script on only while the left mouse button is held.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace EpicToonFX
{
	public class ETFXEffectController : MonoBehaviour {

		public GameObject[] effects;

		private int effectIndex;

		[Header("Spawn Settings")]
		[Space(10)]

		public bool disableLights;
		public bool disableSound;
		public float startDelay;
		public float respawnDelay;
		public bool slideshowMode;
		public bool autoRotation;
		[Range(0.001f, 0.5f)]
		public float autoRotationSpeed;

		private GameObject currentEffect;
		private Text effectNameText;
		private Text effectIndexText;

		private ETFXMouseOrbit etfxMouseOrbit;

		void Awake () {
			effectNameText = transform.Find("Effect Name Text").GetComponent<Text>();
			effectIndexText = transform.Find("Effect Index Text").GetComponent<Text>();
			
			// With an empty array the labels show placeholder text instead of indexing into
			// effects.
			if (effects.Length <= 0) {
				effectNameText.text = "Effect Name: No particle effect assigned";
				effectIndexText.text = "Effect number: " + effectIndex + "/" + "0";
			} else {
				effectNameText.text = "Effect Name: " + effects[effectIndex].name;
				// The label is 1-based, so index 0 of three effects reads "1/3".
				effectIndexText.text = "Effect number: " + (effectIndex+1) + "/" + effects.Length;
			}
			
			
            // Delays below these floors are raised: a startDelay of 0 becomes 0.05 seconds and a
            // respawnDelay of 0 becomes 0.02 seconds.
            if (startDelay < 0.05f)
            {
                startDelay = 0.05f;
            }

            if (respawnDelay < 0.02f)
            {
                respawnDelay = 0.02f;
            }

            etfxMouseOrbit = Camera.main.GetComponent<ETFXMouseOrbit>();
        }

		// Use this for initialization
		void Start () {
					StartCoroutine("EffectLoop");
		}

        // Update is called once per frame
        void Update()
        {
            if (etfxMouseOrbit != null)
            {
                if (Input.GetMouseButton(0) == true)
                {
                    etfxMouseOrbit.mouseOrbitOn = true;
                }
                else
                {
                    etfxMouseOrbit.mouseOrbitOn = false;
                }
            }
        }

	void FixedUpdate (){
	}

        public void InitializeLoop()
        {
            CleanCurrentEffect();
            StartCoroutine("EffectLoop");
        }

        public void NextEffect () {
			CleanCurrentEffect();
			// Wraps forward: with five effects, index 4 goes to 0.
			effectIndex = (effectIndex + 1) % effects.Length;
			StartCoroutine("EffectLoop");
		}
		public void PreviousEffect () {
			CleanCurrentEffect();
			// Adding Length first keeps the dividend non-negative, because C# % keeps the
			// dividend's sign: with five effects, index 0 gives (0+5-1)%5 = 4.
			effectIndex = (effectIndex + effects.Length - 1) % effects.Length;
			StartCoroutine("EffectLoop");
		}

		private void CleanCurrentEffect () {
			if (currentEffect)
			{
				Destroy(currentEffect);
			}
			// EffectLoop is stopped by name, so it can be restarted by the same string.
			StopCoroutine("EffectLoop");
        }

	private IEnumerator EffectLoop () {
            while (true)
            {

                yield return new WaitForSeconds(0.1f);
                if (effects.Length > 0) {
					effectNameText.text = "Effect Name: " + effects[effectIndex].name;
					effectIndexText.text = "Effect number: " + (effectIndex+1) + "/" + effects.Length;
					currentEffect = (GameObject)Instantiate(effects[effectIndex], transform.position, transform.rotation);

					if (disableLights) {
						// GetComponentsInChildren also searches the spawned root, not only its
						// children.
						ETFXLightFlickerEffect[] lights = currentEffect.GetComponentsInChildren<ETFXLightFlickerEffect>();
						foreach (var light in lights) {
							light.enabled = false;
						}
					}
					if (disableSound) {
						AudioSource[] soundFX = currentEffect.GetComponentsInChildren<AudioSource>();
						foreach (var sounds in soundFX) {
							sounds.enabled = false;
						}
					}

					// Only prefabs with children get the wait below. A prefab without children
					// falls straight through, and the outer loop spawns another copy after 0.1
					// seconds.
					if (effects[effectIndex].transform.childCount > 0) {
						if (!slideshowMode) {
							yield return new WaitForSeconds(startDelay);
						}

						// Polls every respawnDelay until the spawned instance's first child has no
						// children left.
						while (currentEffect.transform.GetChild(0).transform.childCount > 0) {
							yield return new WaitForSeconds(respawnDelay);
						}
						// In slideshow mode, the last effect ends the loop. Otherwise the index
						// advances and CleanCurrentEffect runs.
						if (slideshowMode){
							if (effectIndex + 1 >= effects.Length) {
								StopCoroutine ("EffectLoop");
							} else {
							effectIndex++;
							CleanCurrentEffect();
							}
						}
					}
				}
			}
		}
	}
}

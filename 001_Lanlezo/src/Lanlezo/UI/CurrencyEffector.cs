using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.UI
{
    /// <summary>
    /// Flies currency icons into a HUD: each icon obtained from the pool is put where it must arrive, then Absorb
    /// flies it there from the start point (or from around the spread point, once one is set) and reports its arrival.
    /// Points are in the UI's space, where a screen point is a position on an overlay canvas.
    /// </summary>
    public class CurrencyEffector : MonoBehaviour
    {
        public class Icon : MonoBehaviour
        {
            public CurrencyEffector Owner;
            public Image Image;

            public void SetIcon(Sprite sprite) => Image.sprite = sprite;

            public void SetSize(Vector2 size) => Image.rectTransform.sizeDelta = size;

            /// <summary>
            /// Takes between minTime and maxTime at the given speed (units per second); the first icon of an obtain
            /// leaves from the exact start, the others from within the spread radius of it.
            /// </summary>
            public void Absorb(Action onArrive, float speed, float minTime, float maxTime, bool first = false)
                => StartCoroutine(Co_Absorb(onArrive, speed, minTime, maxTime, first));

            private IEnumerator Co_Absorb(Action onArrive, float speed, float minTime, float maxTime, bool first)
            {
                Vector3 target = transform.position;
                Vector3 from = Owner.From(first);
                float duration = Mathf.Clamp(Vector3.Distance(from, target) / speed, minTime, maxTime);
                for (float t = 0f; t < duration; t += Time.deltaTime)
                {
                    transform.position = Vector3.Lerp(from, target, t / duration);
                    yield return null;
                }
                transform.position = target;
                gameObject.SetActive(false);
                onArrive?.Invoke();
            }
        }

        private readonly List<Icon> _pool = new List<Icon>();
        private Vector3 _startPoint;
        private Vector3? _spreadPoint;
        private float _spreadRadius;

        /// <summary>
        /// An inactive icon under this object, made when none is free.
        /// </summary>
        public Icon Obtain()
        {
            var icon = _pool.Find(i => !i.gameObject.activeSelf);
            if (icon == null)
            {
                var go = new GameObject("CurrencyIcon");
                go.SetActive(false);
                go.transform.SetParent(transform, false);
                icon = go.AddComponent<Icon>();
                icon.Owner = this;
                icon.Image = go.AddComponent<Image>();
                _pool.Add(icon);
            }
            return icon;
        }

        public void SetStartPoint(Vector3 screenPoint)
        {
            _startPoint = GetPoint(screenPoint);
        }

        public void SetSpreadPoint(Vector3 point, float radius)
        {
            _spreadPoint = point;
            _spreadRadius = radius;
        }

        public Vector3 GetPoint(Vector3 screenPoint) => new Vector3(screenPoint.x, screenPoint.y, transform.position.z);

        public Vector3 GetPoint(Vector2 canvasPoint) => new Vector3(canvasPoint.x, canvasPoint.y, transform.position.z);

        private Vector3 From(bool first)
        {
            Vector3 center = _spreadPoint ?? _startPoint;
            float r = first ? 0f : _spreadRadius;
            return center + new Vector3(UnityEngine.Random.Range(-r, r), UnityEngine.Random.Range(-r, r), 0f);
        }
    }
}

/*
 * Shows a long currency amount in the UI and, when it grows, animates the gain with particles that
 * fly to the icon before the text catches up. A static table keyed by each concrete subclass type
 * tracks the enabled instances, so RefreshAll and GetFocusedHUD act on every HUD of one kind.
 * OnRefresh compares each new value with the stored one. Drops and skipped gains show at once,
 * while an animated gain is queued in _obtainInfos and played by Co_PlayFx. While a gain is
 * queued, the text shows the value minus all queued amounts, and the coroutine shows the full
 * value when it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.UI
{
    public abstract class CurrencyHUDBase_Long : MonoBehaviour
    {
        /// <summary>
        /// Shared by every instance of every subclass: one entry per concrete type, created on
        /// first enable and never removed, whose list holds that type's enabled HUDs in the order
        /// they were enabled.
        /// </summary>
        private static Dictionary<Type, HUDInfos> _hudDict = new Dictionary<Type, HUDInfos>(4);

        [SerializeField] private bool _useAbsorbFx = true;
        [SerializeField] private int _minFxMaxCountPerObtain = 1;
        [SerializeField] private int _maxFxMaxCountPerObtain = 10;
        [SerializeField] private float _fxCountPerValue = 0.1f;
        [SerializeField] private CurrencyEffector _fx = null;
        [Space(10)]
        [SerializeField] private Image _icon = null;
        [SerializeField] private Animation _iconAnim = null;
        [SerializeField] private TextMeshProUGUI _valueTMP = null;

        private long _value;
        private float _lastAnimAt;
        private float _lastHapticAt;

        private Sprite _fxIcon;
        private Vector2 _fxSize;
        /// <summary>
        /// Gains still being animated; each node's Target is the amount added, and
        /// Calc_CurrentValue subtracts all of them from _value to get the number on screen.
        /// </summary>
        private LinkedList<ObtainInfo> _obtainInfos = new LinkedList<ObtainInfo>();

        public bool UseAbsorbFx { get => _useAbsorbFx; set => _useAbsorbFx = value; }
        protected virtual float Interval_Anim { get; }
        protected virtual float Interval_Haptic { get; }

        private class HUDInfos
        {
            public int LastRefreshFrame;
            public List<CurrencyHUDBase_Long> List;
        }

        private struct ObtainInfo
        {
            public float Current;
            public long Target;
        }

        private void Awake()
        {
            // Event values reach RefreshAll with force false, which refreshes every active HUD of
            // this type without particles.
            RegistEvent(RefreshAll_CurrentType);
            _Awake();
        }

        protected virtual void _Awake()
        {

        }

        private void OnDestroy()
        {
            UnregistEvent(RefreshAll_CurrentType);
            _OnDestroy();
        }
        protected abstract void _OnDestroy();

        private void OnEnable()
        {
            // Appends this HUD, so the most recently enabled one is the last entry that
            // GetFocusedHUD prefers, then shows the user-data value without animation.
            var infos = AddGetHUDInfos(GetType());
            infos.List.Add(this);
            Refresh(true);
            _OnEnable();
        }

        protected virtual void _OnEnable()
        {

        }

        private void OnDisable()
        {
            if (_hudDict.TryGetValue(GetType(), out var infos))
                infos.List.Remove(this);
            // Dropping queued gains makes the next refresh measure from the full _value.
            _obtainInfos.Clear();
            _OnDisable();
        }

        protected virtual void _OnDisable()
        {

        }

        private static HUDInfos AddGetHUDInfos(Type key)
        {
            if (!_hudDict.TryGetValue(key, out var res))
            {
                res = new HUDInfos() { List = new List<CurrencyHUDBase_Long>() };
                _hudDict.Add(key, res);
            }
            return res;
        }

        public static CurrencyHUDBase_Long GetFocusedHUD(Type key)
        {
            if (!_hudDict.TryGetValue(key, out var res) || res.List.Count == 0)
                return null;

            // After a refresh this frame, the last-enabled HUD wins if it is active. Otherwise the
            // loop picks the active HUD nearest Camera.main, or index 0 when none is active.
            if (res.List.Count == 1
                || (res.LastRefreshFrame == Time.frameCount && res.List[res.List.Count - 1].isActiveAndEnabled))
                return res.List[res.List.Count - 1];

            float minDistance = float.MaxValue;
            var camPos = Camera.main.transform.position;
            var goodId = 0;
            for (int i = res.List.Count - 1; i >= 0; --i)
            {
                if (res.List[i].isActiveAndEnabled)
                {
                    // Reached only when the last entry was inactive; the active entry closest to
                    // the end of the list wins instead of the nearest one.
                    if (res.LastRefreshFrame == Time.frameCount)
                    {
                        goodId = i;
                        break;
                    }

                    var dist = Vector3.Distance(camPos, res.List[i].transform.position);
                    if (dist < minDistance)
                    {
                        goodId = i;
                        minDistance = dist;
                    }
                }
            }
            return res.List[goodId];
        }

        private void Start()
        {
            _Start();
        }

        protected abstract void _Start();

        private void OnAbsorbParticle()
        {
            _OnAbsorbParticle();
        }

        protected abstract void _OnAbsorbParticle();

        protected virtual void PlayIconAnim()
        {
            _iconAnim.Stop();
            _iconAnim.Play("Bang");
        }

        protected abstract void PlayHaptic();

        protected abstract void RegistEvent(Action<long> callback);
        protected abstract void UnregistEvent(Action<long> callback);

        protected void RefreshAll_CurrentType(long value)
            => RefreshAll(GetType(), value, false);

        public static void RefreshAll(Type key, long value, bool force)
        {
            if (_hudDict.TryGetValue(key, out var infos))
            {
                var frame = Time.frameCount;
                infos.LastRefreshFrame = frame;
                foreach (var hud in infos.List)
                {
                    // Inactive HUDs keep their old _value and catch up on their next OnEnable.
                    // Only force true, which gives useSkipAnim false, can start particles.
                    if (hud.gameObject.activeInHierarchy)
                    {
                        hud.OnRefresh(value, !force);
                    }
                }
            }
        }

        public void Refresh(bool useSkipAnim)
            => OnRefresh(GetCurrencyValue_FromUserData(), useSkipAnim);

        public void Refresh(long value, bool useSkipAnim)
            => OnRefresh(value, useSkipAnim);

        private void OnRefresh(long value, bool useSkipAnim)
        {
            // Runs before _value changes, so the text first shows the old stored value minus
            // queued gains.
            _ApplyValue_ForUI(Calc_CurrentValue());
            // The delta is taken against the old value clamped at 0, so with an old value of 100,
            // a new 150 gives 50 and a new 80 gives -20.
            var dValue = value - Calc_TargetValue();
            _value = value;

            if (dValue == 0)
                return;

            if (dValue < 0)
            {
                // A drop cancels queued gains so the text jumps to the new value; coroutines
                // already running still finish and show _value later.
                _obtainInfos.Clear();
                ApplyValue_ForUI();
                return;
            }

            if (useSkipAnim || !UseAbsorbFx)
            {
                _obtainInfos.Clear();
                _ApplyValue_ForUI(value);
            }
            else
            {
                // Queues the gain with its start time; until the coroutine removes the node, the
                // text stays 50 below _value in the example above.
                var node = _obtainInfos.AddLast(new ObtainInfo { Current = Time.time, Target = dValue });

                StartCoroutine(Co_PlayFx(node));
            }
        }

        private IEnumerator Co_PlayFx(LinkedListNode<ObtainInfo> node)
        {
            var delta = node.Value.Target;
            // The count is the gain times _fxCountPerValue, then kept within min..max because
            // Mathf.Lerp clamps t to 0..1. With the defaults 1, 10 and 0.1, a gain of 50 gives 5,
            // a gain of 5 gives 0 and becomes 1, and a gain of 500 gives 10.
            var fxCount = Mathf.Min(_maxFxMaxCountPerObtain, (int)(delta * _fxCountPerValue));
            fxCount = (int)Mathf.Lerp(
                    _minFxMaxCountPerObtain,
                    _maxFxMaxCountPerObtain,
                    ((float)(fxCount - _minFxMaxCountPerObtain)) / (_maxFxMaxCountPerObtain - _minFxMaxCountPerObtain)
                    );

            if (fxCount > 0)
            {
                var minAbsorbTime = 0.2f;
                var maxAbsorbTime = 0.8f;

                var fx = _fx.Obtain();
                if (_fxIcon == null)
                {
                    fx.SetIcon(_icon.sprite);
                }
                else
                {
                    fx.SetIcon(_fxIcon);
                    fx.SetSize(_fxSize);
                }
                // Only the first particle takes true as the last Absorb argument; later ones reuse
                // this position with the _fx z depth.
                fx.gameObject.SetActive(true);
                var vec = _icon.transform.position;
                vec.z = _fx.transform.position.z;
                fx.transform.position = vec;
                fx.Absorb(
                    delegate
                    {
                        _OnAbsorbParticle();
                    },
                    500f,
                    minAbsorbTime,
                    maxAbsorbTime,
                    true
                    );

                bool isWait = true;
                // The first extra particle waits 0.6 s and later ones 0.3 s while less than
                // 1/(_fxCountPerValue*10) seconds have passed since queuing (1 s at the default
                // 0.1). After that, one particle spawns per frame, so the waits begin near 0, 0.6
                // and 0.9 s, and spawning turns per-frame from about 1.2 s.
                var waitTime = (minAbsorbTime + maxAbsorbTime) * 0.6f;
                for (int i = 1; i < fxCount; ++i)
                {
                    fx = _fx.Obtain();
                    if (_fxIcon == null)
                    {
                        fx.SetIcon(_icon.sprite);
                    }
                    else
                    {
                        fx.SetIcon(_fxIcon);
                        fx.SetSize(_fxSize);
                    }
                    fx.transform.position = vec;
                    fx.gameObject.SetActive(true);
                    fx.Absorb(
                        delegate
                        {
                            _OnAbsorbParticle();
                        },
                        500f,
                        minAbsorbTime,
                        maxAbsorbTime
                        );
                    var timeLength = Time.time - node.Value.Current;
                    var uiEffMaxCountPerSec = _fxCountPerValue * 10f;
                    if (timeLength < (1 / uiEffMaxCountPerSec))
                    {
                        isWait = true;
                    }

                    if (isWait)
                    {
                        isWait = false;
                        yield return new WaitForSeconds(waitTime);
                        waitTime = (minAbsorbTime + maxAbsorbTime) * 0.3f;
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }

            // Holds the full value back until 0.75 s after queuing; if the particles took longer,
            // the wait is not positive and adds no hold.
            yield return new WaitForSeconds(node.Value.Current + 0.75f - Time.time);
            _ApplyValue_ForUI(_value);
            // A drop or a skipped refresh may have cleared the list, and this node with it.
            if (node.List != null)
                _obtainInfos.Remove(node);
        }

        private void ApplyValue_ForUI()
        {
            // Only the drop branch of OnRefresh calls this, after clearing the queue, so current
            // equals target and the icon animation is skipped; the haptic still plays at most once
            // per Interval_Haptic of unscaled time.
            var currentValue = Calc_CurrentValue();
            long targetValue = Calc_TargetValue();
            bool playIconAnim = targetValue != currentValue;
            _ApplyValue_ForUI(currentValue);

            if (_lastHapticAt + Interval_Haptic < Time.realtimeSinceStartup)
            {
                _lastHapticAt = Time.realtimeSinceStartup;
                PlayHaptic();
            }

            var time = Time.realtimeSinceStartup;
            if (_lastAnimAt + Interval_Anim < time && playIconAnim)
            {
                _lastAnimAt = time;

                PlayIconAnim();
            }
        }

        protected abstract void _ApplyValue_ForUI(long value);
        protected virtual string ValueToString(long value) => CurrencyHUD_LongUtil.ShortenString(value);

        protected abstract long GetCurrencyValue_FromUserData();

        /// <summary>
        /// Stored value minus every queued gain, floored at 0: a _value of 150 with queued gains of
        /// 50 and 30 shows 70.
        /// </summary>
        private long Calc_CurrentValue()
        {
            long result = _value;
            foreach (var info in _obtainInfos)
            {
                result -= info.Target;
            }
            return result > 0 ? result : 0;
        }

        private long Calc_TargetValue()
        {
            var result = _value;
            return result > 0 ? result : 0;
        }

        public void SetAbsorbPoint_FromUI(Vector3 worldPosition)
        {
            _fx.SetStartPoint(Camera.main.WorldToScreenPoint(worldPosition));
        }

        public void SetSpreadPoint_FromUI(Vector3 worldPosition)
        {
            _fx.SetSpreadPoint(_fx.GetPoint(Camera.main.WorldToScreenPoint(worldPosition)), 0.8f);
        }

        public void SetSpreadPoint_FromWorld(Vector3 worldPos, Camera worldCamera, RectTransform uiCanvasRect)
        {
            // Viewport 0..1 times the canvas rect size, divided by its scale; for example,
            // viewport x 0.5 on a 1080-wide rect at scale 1 gives 540.
            Vector3 scale = uiCanvasRect.localScale;
            Vector3 viewportPos = worldCamera.WorldToViewportPoint(worldPos);
            _fx.SetSpreadPoint(
                    _fx.GetPoint(
                        new Vector2(
                            uiCanvasRect.rect.width * viewportPos.x / scale.x,
                            uiCanvasRect.rect.height * viewportPos.y / scale.y
                            )
                        ),
                    0.8f
                    );
        }

        public void SetIcon(Sprite icon)
        {
            // ReferenceEquals tests only for an unassigned field, not Unity's destroyed-object
            // null.
            if (!ReferenceEquals(_icon, null))
            {
                _icon.sprite = icon;
            }
        }

        public void SetFxInfo(Sprite icon, Vector2 size)
        {
            _fxIcon = icon;
            _fxSize = size;
        }

        public void ClearFxInfo()
        {
            // _fxSize is kept, but it goes unused while _fxIcon is null, because particles then
            // take _icon's sprite with no size call.
            _fxIcon = default;
        }

    }
}

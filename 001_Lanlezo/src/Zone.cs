using UnityEngine;

// 특정 장소에 도달했을 때 정해진 액션을 수행하는 클래스
public abstract class Zone : MonoBehaviour
{
    #region Variables

    [Tooltip("구역 설정용 구역 오브젝트")] [SerializeField]
    protected GameObject _zoneObject;

    [Tooltip("제어할 구역의 구역 여부 확인")] [SerializeField]
    protected ZoneCollider _zoneCollider;

    protected bool _zoneConditionsMet;

    [Tooltip("플레이어가 존 안에있는지 여부")] protected bool _isPlayerHere;

    [Tooltip("플레이어가 구역을 활성화 중인지 여부")] protected bool _playerActivateZone;

    [Tooltip("구역 활성화 여부")] protected bool _isZoneForcedDisable;
    #endregion

    #region Getter

    public bool PlayerActivatingZone => _playerActivateZone;
    public bool IsZoneForcedDisable => _isZoneForcedDisable;
    #endregion

    #region Methods

    /// <summary>
    /// Presence is read from the collider every frame. ProcessZone runs on every frame the
    /// condition holds. PlayerLeavesZone runs once, on the first frame it fails.
    /// </summary>
    protected virtual void Update()
    {
        _isPlayerHere = _zoneCollider.IsPlayerHere;

        // 구역 활성화 조건을 충족했는지 판단함
        if (CheckZoneCondition())
        {
            _playerActivateZone = true;

            ProcessZone();
            return;
        }

        // 조건 활성화가 끝난 시점에 수행되는 메서드들
        if (_playerActivateZone)
        {
            _playerActivateZone = false;

            PlayerLeavesZone();
        }
    }

    /// <summary>
    /// 구역 활성화 조건을 확인하는 메서드
    /// </summary>
    protected virtual bool CheckZoneCondition()
    {
        // The default never activates, so subclasses must override to do anything.
        return false;
    }

    /// <summary>
    /// 구역 활성화 시 실행될 메서드
    /// </summary>
    protected abstract void ProcessZone();

    /// <summary>
    /// 구역 활성화가 끝났을 시 수행되는 메서드
    /// </summary>
    protected virtual void PlayerLeavesZone()
    {
    }

    public virtual void EnableZone()
    {
        _zoneObject.SetActive(true);
    }

    public virtual void DisableZone()
    {
        _zoneObject.SetActive(false);
    }

    public void ForceEnableZone()
    {
        _isZoneForcedDisable = false;
    }

    public void ForceDisableZone()
    {
        _isZoneForcedDisable = true;
    }
    #endregion
}

using Lanlezo.LaunchOps.Ads;
using UnityEngine;

public class AdPopUpZone : MonoBehaviour
{
    public ERewardedPlacement Placement;
    [SerializeField] private int _rewardAmount;

    private Collider _zoneCollider;

    private void Awake()
    {
        // Needs a Collider on this same object. GetRandomPos relies on it.
        _zoneCollider = GetComponent<Collider>();
    }

    /// <summary>
    /// Runs on every entry by an object tagged as the player: the zone goes and shows a rewarded ad at its
    /// placement, which pays its reward when watched.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(TagKey.PLAYER))
        {
            gameObject.SetActive(false);
            AdController.Instance.GetZoneReward(Placement, () => PlayerManager.Instance.IncreaseMoney(_rewardAmount));
        }
    }

    /// <summary>
    /// The zone appears on the floor (again).
    /// </summary>
    public void SetAdPopUpZone()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Centred on transform.position, using half the collider's bounds. For example, a width of 4
    /// at x=10 gives x in [8, 12]. The height is fixed at 0.2 above the zone.
    /// </summary>
    public Vector3 GetRandomPos()
    {
        float halfX = _zoneCollider.bounds.size.x / 2;
        float halfZ = _zoneCollider.bounds.size.z / 2;

        Vector3 randomPos = new Vector3(Random.Range(transform.position.x - halfX, transform.position.x + halfX), 0f,
            Random.Range(transform.position.z - halfZ, transform.position.z + halfZ));

        return new Vector3(randomPos.x, transform.position.y + 0.2f, randomPos.z);
    }
}

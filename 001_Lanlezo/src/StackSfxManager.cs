using UnityEngine;

/// <summary>
/// The sounds of picking up a bed and giving it back.
/// </summary>
public class StackSfxManager : Singleton<StackSfxManager>
{
    [SerializeField] private AudioSource _getBed;
    [SerializeField] private AudioSource _giveBackBed;

    public void GetBedSfx()
    {
        _getBed.Play();
    }

    public void GiveBackBedSfx()
    {
        _giveBackBed.Play();
    }
}

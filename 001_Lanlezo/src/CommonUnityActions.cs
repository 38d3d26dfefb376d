using System;

/// <summary>
/// Events the scene raises for the game: a star particle reached the star bar's attractor.
/// </summary>
public class CommonUnityActions : Singleton<CommonUnityActions>
{
    public event Action OnParticleAttract;

    /// <summary>
    /// Wired in the scene to what gives a star.
    /// </summary>
    public void ParticleAttracted()
    {
        OnParticleAttract?.Invoke();
    }
}

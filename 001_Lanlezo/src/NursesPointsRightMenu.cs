using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The nurse points given to each area of the hospital.
/// </summary>
public class NursesPointsRightMenu : Singleton<NursesPointsRightMenu>
{
    [SerializeField] private int _erPoints;

    public Dictionary<ManagerArea, int> Points => new Dictionary<ManagerArea, int> { { ManagerArea.ER, _erPoints } };
}

/*
 * String names of popups and views, grouped by kind; each value begins with the name of its kind.
 */
using UnityEngine;

public class ViewType
{
    #region Popup
    public const string STAFF_UPGRADE = "Popup - UpgradeStaff";
    #endregion Popup

    #region View
    public const string GAMEPLAY = "View - Gameplay";
    public const string RESULT = "View - Result";
    #endregion View
}

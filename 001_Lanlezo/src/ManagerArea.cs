/// <summary>
/// The hospital areas that nurse points are given to; ER is the only one.
/// </summary>
public enum ManagerArea
{
    ER
}

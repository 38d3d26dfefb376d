/// <summary>
/// Animator parameter names and timings shared by the bed zones.
/// </summary>
public static class Constants
{
    public const string InBedAnim = "InBed";
    public const string SittingBedAnim = "SittingBed";
    public const string DoneBedRepairAnim = "Done";
    public const string IsERBed = "IsERBed";
    public const string ForceBedProcessing = "ForceProcessing";
    public const float ResetGaugeDuration = 0.2f;
    public const float FinishBedProcessDelay = 1f;
}

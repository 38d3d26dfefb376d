public enum SpeedType
{
    ER_NURSE
}

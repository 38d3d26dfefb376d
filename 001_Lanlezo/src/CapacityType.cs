public enum CapacityType
{
    NURSE_MED
}

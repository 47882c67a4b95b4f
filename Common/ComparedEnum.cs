/*
 * Comparison states, each with an explicit number so reordering members keeps every value.
 */
namespace Common
{
    public enum ComparedEnum
    {
        Equal = 0,
        Modified = 1,
        NotCompared = 2,
        New = 3,
        Deleted = 4,
        DoNotCompare = 5
    }
}

/*
 * Result codes and row counts for a data comparison, bundled together in one struct.
 */
namespace Common
{
    public enum DataCompareResult
    {
        /// <summary>
        /// OK is 0, so a default DataCompareStatisticResult reads as OK with all four counts at
        /// zero.
        /// </summary>
        OK,
        PK_Different,
        FK_Corrupted,
        PK_Missing,
        PK_NotUnique
    }

    public struct DataCompareStatistic
    {
        public int CountModified;
        public int CountAdded;
        public int CountDeleted;
        public int CountIdentical;
    }

    public struct DataCompareStatisticResult
    {
        public DataCompareResult DataCompareResult;
        public DataCompareStatistic DataCompareStatistic;
    }
}

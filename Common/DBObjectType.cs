/*
 * Database object kinds numbered implicitly from TABLES as 0 to SCHEMES as 12, so inserting a
 * member shifts later numbers.
 */
namespace Common
{
    public enum DBObjectType
    {
        TABLES,
        VIEWS,
        COLUMNS,
        PROCEDURES,
        FUNCTIONS,
        ROUTINES,
        PARAMETERS,
        CONSTRAINTS,
        CONSTRAINT_COLUMNS,
        INDEXES,
        INDEX_COLUMNS,
        TRIGGERS,
        SCHEMES
    };
}

/*
 * Shared enums for the kinds of schema objects, the server types and the comparison outcome, and
 * ObjectSelector, one flag per object kind to include.
 */
namespace BrineRo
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
    };

    /// <summary>
    /// Only SQLServer has a code path in the readers (SchemaReaders.cs).
    /// </summary>
    public enum DBServerType
    {
        SQLServer,
        Oracle,
        mySql
    };

    public enum ComparedEnum
    {
        Equal,
        Modified,
        New
    }

    /// <summary>
    /// A default ObjectSelector has every flag false.
    /// </summary>
    public struct ObjectSelector
    {
        public bool Tables;
        public bool StoredProcedures;
        public bool Functions;
        public bool Views;
        public bool Constraints;
        public bool Indexes;
    }
}

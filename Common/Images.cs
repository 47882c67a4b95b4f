namespace Common
{
    /// <summary>
    /// Positions of the object icons in the image list of an object tree.
    /// </summary>
    public enum Images
    {
        TableIcon,
        ColumnsRoot,
        ColumnIcon,
        ConstraintsRoot,
        ConstraintsIcon,
        CheckConstraint,
        DefaultConstraint,
        PrimaryKeyConstraint,
        PrimaryKeyColumn,
        ForeignKeyConstraint,
        ViewIcon,
        StoredProceduresIcon,
        FunctionIcon,
        TriggerIcon
    }
}

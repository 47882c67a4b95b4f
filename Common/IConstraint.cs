/*
 * IDbCompare adds a single Compare flag; IConstraint inherits it and pairs its own columns with a
 * referenced table's columns.
 */
using System;
using System.Xml.Serialization;
using Common.Collections;

namespace Common
{
    public interface IDbCompare
    {
        bool Compare { get; set; }
    }

    public interface IConstraint : IDbCompare
    {
        ConstraintType Type { get; set; }
        ConstraintColumnCollection Columns { get; set; }
        string ReferencedTableName { get; set; }
        /// <summary>
        /// Same collection type as Columns, holding the referenced side's columns.
        /// </summary>
        ConstraintColumnCollection ReferencedColumns { get; set; }
    }
    public interface IConstraintColumn
    {
        int OrdinalPosition { get; set; }
        string CheckClause { get; set; }
    }

}

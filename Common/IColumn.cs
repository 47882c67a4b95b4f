/*
 * Column metadata contract whose sizes, precisions, defaults and nullability are all strings,
 * while four flags are booleans.
 */
using System.Xml.Serialization;

namespace Common
{
    public interface IColumn
    {
        string ColumnDefault { get; set; }
        /// <summary>
        /// Nullability is held as text rather than a bool, unlike the four flags below.
        /// </summary>
        string IsNullable { get; set; }
        string DataType { get; set; }
        string UserDefinedTypeName { get; set; }
        string UserDefinedTypeNameSchema { get; set; }
        string CharacterMaximumLength { get; set; }
        string NumericPrecision { get; set; }
        string NumericScale { get; set; }
        string DateTimePrecision { get; set; }
        string CollationCatalog { get; set; }
        string CollationSchema { get; set; }
        string CollationName { get; set; }
        string ColumnType { get; set; }
        string Extra { get; set; }

        bool IsRowguidcol { get; set; }
        bool IsComputed { get; set; }
        bool IsIdentity { get; set; }
        bool IsNotForReplication { get; set; }

        /// <summary>
        /// Seed and increment are strings too, so callers must parse them before doing arithmetic.
        /// </summary>
        string SeedValue { get; set; }
        string IncrementValue { get; set; }

    }
}

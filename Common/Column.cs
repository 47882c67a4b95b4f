/*
 * Holds one column's metadata as loaded from SQL Server, MySQL or Oracle and turns it into a
 * column definition for a target server. SQLScript splits the ScriptMode name into source and
 * target, picks the quoting and clause order of the target, and asks TypeMSSQL, TypeMySQL or
 * TypeOracle for the type. Each of those handles the same-server case first, then maps the other
 * sources. Length, Precision, IsMax and IntegerDigits derive size text from the string-valued
 * length, precision and scale fields, and keywords are wrapped in RTF colour switches.
 */
using System.Xml.Serialization;

namespace Common
{
    /// <summary>
    /// A table column. SQLScript gives its definition in the target dialect of a ScriptMode: the
    /// quoted name, the type mapped from the source server, identity and nullability. Defaults are
    /// written only between two MySQL or two Oracle servers; SQL Server keeps them as DEFAULT
    /// constraints.
    /// </summary>
    public class Column : SQLObject, IColumn, IDbCompare
    {
        private string _columnDefault;
        private string _isNullable;
        private string _dataType;
        private string _userDefinedTypeName;
        private string _userDefinedTypeNameSchema;
        /// <summary>
        /// Kept as text. "-1" is read as an unbounded length by IsMax and Length, and null means no
        /// length is known.
        /// </summary>
        private string _characterMaximumLength;
        private string _numericPrecision;
        private string _numericScale;
        private string _dateTimePrecision;
        private string _collationCatalog;
        private string _collationSchema;
        private string _collationName;
        private string _columnType;
        /// <summary>
        /// Starts empty, and the Extra setter turns null into empty, so SQLScript can call
        /// Extra.ToLower() without a null check.
        /// </summary>
        private string _extra = string.Empty;
        private bool _isRowguidcol;
        private bool _isComputed;
        private bool _isIdentity;
        private bool _isNotForReplication;
        private string _seedValue;
        private string _incrementValue;
        /// <summary>
        /// Columns join a data comparison unless switched off.
        /// </summary>
        private bool _compare = true;
        private bool _isDataComparisonKey;

        private Column()
        {
        }

        public Column(string name) : this(name, ComparedEnum.New)
        {
        }

        public Column(string name, ComparedEnum compared) : base(name, compared)
        {
        }

        /// <summary>
        /// Of this class's own members, only DataType, Compare and IsDataComparisonKey are written
        /// by XmlSerializer, besides the inherited Name. Everything marked XmlIgnore keeps its
        /// default after a read.
        /// </summary>
        [XmlIgnore] public string ColumnDefault { get { return _columnDefault; } set { _columnDefault = value; } }
        [XmlIgnore] public string IsNullable { get { return _isNullable; } set { _isNullable = value; } }
        [XmlAttribute] public string DataType { get { return _dataType; } set { _dataType = value; } }
        [XmlIgnore] public string UserDefinedTypeName { get { return _userDefinedTypeName; } set { _userDefinedTypeName = value; } }
        [XmlIgnore] public string UserDefinedTypeNameSchema { get { return _userDefinedTypeNameSchema; } set { _userDefinedTypeNameSchema = value; } }
        [XmlIgnore] public string CharacterMaximumLength { get { return _characterMaximumLength; } set { _characterMaximumLength = value; } }
        [XmlIgnore] public string NumericPrecision { get { return _numericPrecision; } set { _numericPrecision = value; } }
        [XmlIgnore] public string NumericScale { get { return _numericScale; } set { _numericScale = value; } }
        [XmlIgnore] public string DateTimePrecision { get { return _dateTimePrecision; } set { _dateTimePrecision = value; } }
        [XmlIgnore] public string CollationCatalog { get { return _collationCatalog; } set { _collationCatalog = value; } }
        [XmlIgnore] public string CollationSchema { get { return _collationSchema; } set { _collationSchema = value; } }
        [XmlIgnore] public string CollationName { get { return _collationName; } set { _collationName = value; } }
        [XmlIgnore] public string ColumnType { get { return _columnType; } set { _columnType = value; } }
        [XmlIgnore] public string Extra { get { return _extra; } set { _extra = value ?? string.Empty; } }
        [XmlIgnore] public bool IsRowguidcol { get { return _isRowguidcol; } set { _isRowguidcol = value; } }
        [XmlIgnore] public bool IsComputed { get { return _isComputed; } set { _isComputed = value; } }
        [XmlIgnore] public bool IsIdentity { get { return _isIdentity; } set { _isIdentity = value; } }
        [XmlIgnore] public bool IsNotForReplication { get { return _isNotForReplication; } set { _isNotForReplication = value; } }
        [XmlIgnore] public string SeedValue { get { return _seedValue; } set { _seedValue = value; } }
        [XmlIgnore] public string IncrementValue { get { return _incrementValue; } set { _incrementValue = value; } }

        /// <summary>
        /// Whether the column takes part in a data comparison, and whether it is part of the key
        /// the rows are matched on.
        /// </summary>
        [XmlAttribute] public bool Compare { get { return _compare; } set { _compare = value; } }
        [XmlAttribute] public bool IsDataComparisonKey { get { return _isDataComparisonKey; } set { _isDataComparisonKey = value; } }

        [XmlIgnore]
        public string DisplayDescription
        {
            // Uses ColumnType when it is set and DataType otherwise, giving for example "Id
            // (int)".
            get { return Name + " (" + (ColumnType ?? DataType) + ")"; }
        }

        public string SQLScript(ScriptMode mode)
        {
            // Not an ALTER definition, so an identity column keeps its IDENTITY clause.
            return SQLScript(mode, false);
        }

        /// <summary>
        /// bAlter marks a definition for ALTER COLUMN: SQL Server does not take IDENTITY there.
        /// </summary>
        public string SQLScript(ScriptMode mode, bool bAlter)
        {
            // The mode names read SOURCE2TARGET, so the text before the first '2' is the source
            // server: ORACLE2MYSQL gives "ORACLE", which the Type methods compare against.
            string source = mode.ToString().Split('2')[0];
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                case ScriptMode.MYSQL2MSSQL:
                case ScriptMode.ORACLE2MSSQL:
                    // \cf3 and \cf0 switch the RTF colour for keywords. A missing seed or
                    // increment becomes 1: with IsIdentity set, SeedValue null and IncrementValue
                    // "5", the clause reads IDENTITY(1,5).
                    return "[" + Name + "] " + TypeMSSQL(source)
                        + (IsIdentity && !bAlter ? @" \cf3 IDENTITY\cf0 (" + (SeedValue ?? "1") + "," + (IncrementValue ?? "1") + ")" : "")
                        + Nullability();
                case ScriptMode.MSSQL2MYSQL:
                case ScriptMode.MYSQL2MYSQL:
                case ScriptMode.ORACLE2MYSQL:
                    // The order is type, nullability, default, then auto_increment. The default is
                    // kept only between two MySQL servers, and auto_increment comes either from an
                    // identity column or from Extra holding auto_increment in any case.
                    return "`" + Name + "` " + TypeMySQL(source) + Nullability()
                        + (mode == ScriptMode.MYSQL2MYSQL ? DefaultClause() : "")
                        + (IsIdentity || Extra.ToLower() == "auto_increment" ? @" \cf3 auto_increment\cf0 " : "");
                case ScriptMode.MSSQL2ORACLE:
                case ScriptMode.MYSQL2ORACLE:
                case ScriptMode.ORACLE2ORACLE:
                    // Oracle wants DEFAULT before NULL or NOT NULL, so the clause order differs
                    // from the MySQL branch. Defaults are kept only for ORACLE2ORACLE.
                    return "\"" + Name + "\" " + TypeOracle(source)
                        + (mode == ScriptMode.ORACLE2ORACLE ? DefaultClause() : "") + Nullability();
            }
            // Reached only for a mode outside the nine pairs above.
            return string.Empty;
        }

        private string Nullability()
        {
            // "NO" and "N" are the only values read as not nullable. Anything else, null included,
            // writes NULL explicitly.
            return IsNullable == "NO" || IsNullable == "N" ? @" \cf3 NOT NULL\cf0 " : @" \cf3 NULL\cf0 ";
        }

        private string DefaultClause()
        {
            // No clause is written for a missing, blank or literal NULL default, compared trimmed
            // and case-blind: " null " writes nothing.
            if (ColumnDefault == null || ColumnDefault.Trim() == string.Empty || ColumnDefault.Trim().ToUpper() == "NULL")
                return string.Empty;
            return @" \cf3 DEFAULT\cf0 " + ColumnDefault.Trim();
        }

        private string Length(string fallback)
        {
            // Example: length "50" gives (50). A length of "-1" or null gives the fallback, so
            // Length("max") yields (max) and Length("255") yields (255).
            return "(" + (CharacterMaximumLength == null || CharacterMaximumLength == "-1" ? fallback : CharacterMaximumLength) + ")";
        }

        private string Precision()
        {
            // Example: precision 10 and scale 2 give (10,2), and a null or empty scale gives (10).
            return "(" + NumericPrecision + (string.IsNullOrEmpty(NumericScale) ? "" : "," + NumericScale) + ")";
        }

        private bool IsMax
        {
            get { return CharacterMaximumLength == "-1"; }
        }

        /// <summary>
        /// Oracle NUMBER with no scale is an integer; its precision picks the integer type.
        /// </summary>
        private int IntegerDigits
        {
            get
            {
                int p;
                // A scale that is empty or 0, with a parseable precision, counts as an integer.
                // Any other case returns 0, which the callers treat as not an integer:
                // NUMBER(12,0) gives 12, and NUMBER(12,2) gives 0.
                if ((string.IsNullOrEmpty(NumericScale) || NumericScale == "0") && int.TryParse(NumericPrecision, out p))
                    return p;
                return 0;
            }
        }

        private string TypeMSSQL(string source)
        {
            string type = (DataType ?? string.Empty).ToLower();
            if (source == "MSSQL")
            {
                // A user-defined type takes precedence over DataType and is written by its
                // bracketed name alone.
                if (UserDefinedTypeName != null)
                    return "[" + UserDefinedTypeName + "]";
                switch (type)
                {
                    // Sized types of the same server keep their length, and a length of -1 is
                    // written as max, as in nvarchar(max).
                    case "char": case "varchar": case "nchar": case "nvarchar": case "binary": case "varbinary":
                        return type + Length("max");
                    case "decimal": case "numeric":
                        return type + Precision();
                }
                return type;
            }
            // MySQL FLOAT is four bytes and DOUBLE eight, while SQL Server real is four and float
            // eight, hence the swap below. Enum and set lose their value lists as varchar(255),
            // and unmatched types pass through lowercased.
            if (source == "MYSQL")
            {
                switch (type)
                {
                    case "tinyint": case "smallint": case "bigint": case "bit": case "date": case "time":
                        return type;
                    case "mediumint": case "int": case "integer": case "year": return "int";
                    case "char": case "varchar": case "binary": case "varbinary": return type + Length("max");
                    case "enum": case "set": return "varchar(255)";
                    case "tinytext": case "text": case "mediumtext": case "longtext": case "json": return "nvarchar(max)";
                    case "tinyblob": case "blob": case "mediumblob": case "longblob": return "varbinary(max)";
                    case "float": return "real";
                    case "double": case "real": return "float";
                    case "decimal": case "numeric": return "decimal" + Precision();
                    case "datetime": case "timestamp": return "datetime";
                }
                return type;
            }
            // What remains is an Oracle source.
            switch (type)
            {
                case "number":
                    if (NumericPrecision == null) return "float";
                    // NUMBER with no precision becomes float. Otherwise the integer digits pick
                    // the type: NUMBER(9) is int, NUMBER(10) is bigint, and NUMBER(20) or
                    // NUMBER(12,2) becomes numeric.
                    return IntegerDigits > 0 && IntegerDigits <= 9 ? "int" : IntegerDigits > 0 && IntegerDigits <= 18 ? "bigint" : "numeric" + Precision();
                case "varchar2": return "varchar" + Length("max");
                case "nvarchar2": return "nvarchar" + Length("max");
                // An Oracle char with no known length defaults to one character.
                case "char": case "nchar": return type + Length("1");
                case "date": return "datetime";
                case "clob": case "long": return "varchar(max)";
                case "nclob": return "nvarchar(max)";
                case "blob": return "varbinary(max)";
                case "raw": return "varbinary" + Length("max");
                case "binary_float": return "real";
                case "float": case "binary_double": return "float";
            }
            // StartsWith also catches suffixed forms such as timestamp(6). Any other unmatched
            // type passes through lowercased.
            return type.StartsWith("timestamp") ? "datetime2" : type;
        }

        private string TypeMySQL(string source)
        {
            string type = (DataType ?? string.Empty).ToLower();
            // Between MySQL servers, the full ColumnType text is reused when present, falling back
            // to the lowercased DataType.
            if (source == "MYSQL")
                return ColumnType ?? type;
            if (source == "MSSQL")
            {
                switch (type)
                {
                    case "int": case "bigint": case "smallint": case "tinyint": case "date": case "time":
                        return type;
                    case "bit": return "tinyint(1)";
                    case "char": case "nchar": return "char" + Length("255");
                    // Unbounded text (length -1) becomes longtext. Otherwise it is varchar, with
                    // 255 when no length is known.
                    case "varchar": case "nvarchar": return IsMax ? "longtext" : "varchar" + Length("255");
                    case "text": case "ntext": case "xml": return "longtext";
                    case "datetime": case "smalldatetime": case "datetime2": case "datetimeoffset": return "datetime";
                    case "decimal": case "numeric": return "decimal" + Precision();
                    case "money": case "smallmoney": return "decimal(19,4)";
                    case "float": return "double";
                    case "real": return "float";
                    case "binary": return "binary" + Length("255");
                    case "varbinary": return IsMax ? "longblob" : "varbinary" + Length("255");
                    case "image": return "longblob";
                    // uniqueidentifier becomes char(36), the length of a GUID in its hyphenated
                    // text form.
                    case "uniqueidentifier": return "char(36)";
                    // rowversion and timestamp are eight-byte values in SQL Server, hence
                    // binary(8).
                    case "timestamp": case "rowversion": return "binary(8)";
                }
                return type;
            }
            // What remains is an Oracle source. The NUMBER rules match TypeMSSQL, with double and
            // decimal in place of float and numeric.
            switch (type)
            {
                case "number":
                    if (NumericPrecision == null) return "double";
                    return IntegerDigits > 0 && IntegerDigits <= 9 ? "int" : IntegerDigits > 0 && IntegerDigits <= 18 ? "bigint" : "decimal" + Precision();
                case "varchar2": case "nvarchar2": return "varchar" + Length("255");
                case "char": case "nchar": return "char" + Length("1");
                case "date": return "datetime";
                case "clob": case "nclob": case "long": return "longtext";
                case "blob": return "longblob";
                case "raw": return "varbinary" + Length("255");
                case "binary_float": return "float";
                case "float": case "binary_double": return "double";
            }
            return type.StartsWith("timestamp") ? "datetime" : type;
        }

        private string TypeOracle(string source)
        {
            string type = (DataType ?? string.Empty).ToLower();
            // Same-server types keep DataType as given rather than the lowercased copy, and sized
            // types missing a length get (1).
            if (source == "ORACLE")
            {
                switch (type)
                {
                    case "varchar2": case "nvarchar2": case "char": case "nchar": case "raw":
                        return DataType + Length("1");
                    case "number":
                        // A NUMBER without precision is left bare.
                        return NumericPrecision == null ? DataType : DataType + Precision();
                }
                return DataType;
            }
            switch (type)
            {
                case "tinyint": return "NUMBER(3)";
                case "smallint": return "NUMBER(5)";
                case "mediumint": case "int": case "integer": return "NUMBER(10)";
                case "bigint": return "NUMBER(19)";
                case "bit": return "NUMBER(1)";
                case "year": return "NUMBER(4)";
                case "decimal": case "numeric": return "NUMBER" + Precision();
                case "money": case "smallmoney": return "NUMBER(19,4)";
                // SQL Server float is eight bytes and real four, while MySQL float is four bytes
                // and real is by default eight, so these two depend on the source.
                case "float": return source == "MSSQL" ? "BINARY_DOUBLE" : "BINARY_FLOAT";
                case "real": return source == "MSSQL" ? "BINARY_FLOAT" : "BINARY_DOUBLE";
                case "double": return "BINARY_DOUBLE";
                case "char": return "CHAR" + Length("1");
                case "nchar": return "NCHAR" + Length("1");
                case "varchar": return IsMax ? "CLOB" : "VARCHAR2" + Length("255");
                case "nvarchar": return IsMax ? "NCLOB" : "NVARCHAR2" + Length("255");
                case "enum": case "set": return "VARCHAR2(255)";
                // Oracle has no time-of-day type, so time is stored as text.
                case "time": return "VARCHAR2(16)";
                case "text": case "tinytext": case "mediumtext": case "longtext": case "xml": case "json": return "CLOB";
                case "ntext": return "NCLOB";
                case "date": case "datetime": case "smalldatetime": return "DATE";
                case "datetime2": case "timestamp": case "datetimeoffset": return "TIMESTAMP";
                case "binary": case "varbinary": return IsMax ? "BLOB" : "RAW" + Length("255");
                case "image": case "tinyblob": case "blob": case "mediumblob": case "longblob": return "BLOB";
                case "uniqueidentifier": return "RAW(16)";
            }
            // Unmatched types keep DataType as given.
            return DataType;
        }
    }
}

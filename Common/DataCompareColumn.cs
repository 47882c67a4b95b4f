/*
 * Describes one column for a data comparison: its name, its data type text, and whether it is part
 * of the primary key, an identity column or a computed column. Each value sits in a protected
 * field behind a plain read/write property with no checks. The constructors chain from two to five
 * arguments, and each flag that is left out defaults to false.
 */
namespace Common
{
    #region --------- DataCompareColumn -------------
    public class DataCompareColumn
    {
        protected string _name;
        protected string _dataType;
        /// <summary>
        /// Backs IsPrimaryKeyColumn; it is set from the isPrimaryKeyPart argument.
        /// </summary>
        protected bool _IsPrimaryKeyColumn;
        protected bool _isIdentity;
        protected bool _isComputed;

        public bool IsPrimaryKeyColumn
        {
            get
            {
                return _IsPrimaryKeyColumn;
            }
            set
            {
                _IsPrimaryKeyColumn = value;
            }
        }


        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                _dataType = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public bool IsIdentity
        {
            get
            {
                return _isIdentity;
            }
            set
            {
                _isIdentity = value;
            }
        }
        public bool IsComputed
        {
            get
            {
                return _isComputed;
            }
            set
            {
                _isComputed = value;
            }
        }


        /// <summary>
        /// new DataCompareColumn("Id", "int") yields a column with all three flags false.
        /// </summary>
        public DataCompareColumn(string name, string dataType) :
            this(name, dataType, false)
        {
        }
        /// <summary>
        /// This form sets only the primary-key flag; identity and computed stay false.
        /// </summary>
        public DataCompareColumn(string name, string dataType, bool isPrimaryKeyPart) :
            this(name, dataType, isPrimaryKeyPart, false, false)
        {
        }
        /// <summary>
        /// Stores every argument as given, with no null or empty check on name or dataType.
        /// </summary>
        public DataCompareColumn(string name, string dataType, bool isPrimaryKeyPart, bool isIdentity, bool isComputed)
        {
            _name = name;
            _dataType = dataType;
            _IsPrimaryKeyColumn = isPrimaryKeyPart;
            _isIdentity = isIdentity;
            _isComputed = isComputed;
        }
    }
    #endregion 
}

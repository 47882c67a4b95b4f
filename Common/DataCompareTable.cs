/*
 * Describes one table to compare by schema, name and an optional condition, along with its column
 * list, search condition, identity and computed-column flags and a comparison result. The shorter
 * constructors chain down to the three-argument one, so every instance starts with an OK result
 * and an empty column list.
 */
using System.Collections.Generic;

namespace Common
{
    public class DataCompareTable
    {
        #region Class Members

        protected string _schema;
        protected string _name;
        protected string _condition;
        /// <summary>
        /// Created in the constructor and set to DataCompareResult.OK, so it is not null after
        /// construction and reads OK until something replaces or changes it.
        /// </summary>
        protected DataCompareStatisticResult _comparedResult;

        protected bool _containsIdentityColumns = false;
        protected bool _containsComputedColumns = false;
        /// <summary>
        /// No constructor sets this, so it is null until assigned.
        /// </summary>
        protected SearchCondition _searchCondition;

        public List<DataCompareColumn> Columns;

        /// <summary>
        /// Schema and condition both become empty strings on this path.
        /// </summary>
        public DataCompareTable(string Name): this(string.Empty, Name)
        {
        }
        public DataCompareTable(string Schema, string Name) : this(Schema, Name, string.Empty)
        {
        }

        public DataCompareTable(string Schema, string Name, string Condition)
        {
            _schema = Schema;
            _name = Name;
            _condition = Condition;
            _comparedResult = new DataCompareStatisticResult();
            _comparedResult.DataCompareResult = DataCompareResult.OK;
            Columns = new List<DataCompareColumn>();
        }

        #endregion Class Members

        #region Properties

        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        public bool ContainsIdentityColumns
        {
            get { return _containsIdentityColumns; }
            set { _containsIdentityColumns = value; }
        }

        public bool ContainsComputedColumns
        {
            get { return _containsComputedColumns; }
            set { _containsComputedColumns = value; }
        }

        public SearchCondition SearchCondition
        {
            get { return _searchCondition; }
            set { _searchCondition = value; }
        }

        public Common.DataCompareStatisticResult ComparedResult
        {
            get { return _comparedResult; }
            set { _comparedResult = value; }
        }

        #endregion Properties

        /// <summary>
        /// Wraps each part in brackets: schema dbo and name Orders give [dbo].[Orders], and an
        /// empty schema gives [].[Orders].
        /// </summary>
        public override string ToString()
        {
            return "[" + this.Schema + "].[" + this.Name + "]";
        }
   }
}

/*
 * Models one database table (its columns, constraints and indexes) and turns it into RTF-formatted
 * SQL text for nine source-to-target modes, such as MSSQL2MYSQL. The RTF control words \cf3 and
 * \cf0 switch the text colour around keywords, and \par breaks lines. SQLScript is the entry
 * point: it calls SQLDrop, SQLCreate or SQLAlter, and each of these dispatches on the ScriptMode
 * to a mode-specific builder. The builders return the main script. As a side effect they also fill
 * three string fields, read back later through SQLForeignKeysScript, SQLDropChangedConstraints and
 * SQLDropChangedForeignKeyConstraints, so a caller must read those properties after the builder
 * call that fills them. SQLDropConstraints and SQLDropColumns are separate dispatchers; they use
 * the ComparedEnum state of each constraint and column.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common
{
    /// <summary>
    /// 数据表
    /// </summary>
    public class Table: SQLObject, ITable, IDbCompare, ISQLScriptable
    {
        #region-- private field --

        /// <summary>
        /// 字段集合
        /// </summary>
        private List<Column> _columns;

        /// <summary>
        /// 约束集合
        /// </summary>
        private List<Constraint> _constraints;

        /// <summary>
        /// 索引集合
        /// </summary>
        private List<Index> _indexes;

        /// <summary>
        /// 是否具有自动增量字段
        /// </summary>
        protected bool _containsIdentityColumns;

        /// <summary>
        /// 是否具有自定义计算的字段
        /// </summary>
        protected bool _containsComputedColumns;

        /// <summary>
        /// 架构
        /// </summary>
        private string _schema;

        /// <summary>
        /// 外键脚本
        /// </summary>
        private string _sqlForeignKeys;

        /// <summary>
        /// 删除变动的约束的脚本
        /// </summary>
        private string _sqlDropChangedConstraints;

        /// <summary>
        /// 删除变动的外键约束的脚本
        /// </summary>
        private string _sqlDropChangedForeignKeyConstraints;
        #endregion

        /// <summary>
        /// 是否对比，默认都需要对比
        /// </summary>
        protected bool _compare = true;


        /// <summary>
        /// 初始化Table类实例
        /// </summary>
        private Table()
        {
        }

        /// <summary>
        /// 根据表名初始化Table类实例
        /// </summary>
        /// <param name="name">表名</param>
        public Table(string name) : this(name, ComparedEnum.New)
        {
        }

        /// <summary>
        /// 根据表名和对比状态初始化Table类实例
        /// </summary>
        /// <param name="name">表名</param>
        /// <param name="compared"> 对比状态</param>
        public Table(string name, ComparedEnum compared) : base(name, compared)
        {
            // All three collections start empty rather than null, so every foreach in the builders
            // can run on a freshly constructed table without a guard.
            _columns = new List<Column>();
            _constraints = new List<Constraint>();
            _indexes = new List<Index>();
            // The "dbo" default matters only to builders that read the Schema property. Several
            // MSSQL-target builders write [dbo] literally and ignore this value.
            _schema = "dbo";
            // The three script fields start as empty strings, not null. The properties therefore
            // return "" before any builder has run, and the builders can append with += or compare
            // against string.Empty straight away.
            _sqlForeignKeys = string.Empty;
            _sqlDropChangedConstraints = string.Empty;
            _sqlDropChangedForeignKeyConstraints = string.Empty;

        }

        #region-- public property --

        /// <summary>
        /// 编辑外键的脚本
        /// </summary>
        public string SQLForeignKeysScript
        {
            get { return _sqlForeignKeys; }
        }

        /// <summary>
        /// 删除变动的约束的脚本
        /// </summary>
        [XmlIgnore]
        public string SQLDropChangedConstraints
        {
            // Each SQLAlter* builder appends the drop statements for modified non-foreign-key
            // constraints here, and nothing in this class clears the field after construction. It
            // therefore grows with every alter call on the same instance. The alter script re-adds
            // those constraints under the same names, so this text has to be executed before the
            // alter script.
            get { return _sqlDropChangedConstraints; }
        }

        /// <summary>
        /// 删除变动的外键约束的脚本
        /// </summary>
        [XmlIgnore]
        public string SQLDropChangedForeignKeyConstraints
        {
            // Filled the same way as SQLDropChangedConstraints, but only for modified foreign
            // keys. The matching re-add statements go into SQLForeignKeysScript, so this drop text
            // has to run before that add text for the same constraint names.
            get { return _sqlDropChangedForeignKeyConstraints; }
        }

        /// <summary>
        /// Serialized as an XML attribute. Used in [schema].[table] identifiers only by the
        /// builders that read this.Schema.
        /// </summary>
        [XmlAttribute]
        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }


        /// <summary>
        /// 获取和设置字段集合
        /// </summary>
        public List<Column> Columns
        {
            // The setter replaces the whole list. Every builder iterates this list with foreach,
            // so assigning null makes the next script call throw a NullReferenceException.
            get { return _columns; }
            set { _columns = value; }
        }

        /// <summary>
        /// 获取和设置约束集合
        /// </summary>
        public List<Constraint> Constraints
        {
            // Same rule as Columns: the builders iterate this list without a null check, so it
            // must not be set to null. The order of the list decides the order of the constraints
            // in the generated text.
            get { return _constraints; }
            set { _constraints = value; }
        }

        /// <summary>
        /// 获取或设置索引集合
        /// </summary>
        public List<Index> Indexes
        {
            // Must not be null. Index scripts are appended in list order by the builders that emit
            // indexes.
            get { return _indexes; }
            set { _indexes = value; }
        }

        /// <summary>
        /// 是否具有自动增量字段
        /// </summary>
        [XmlIgnore]
        public bool ContainsIdentityColumns
        {
            // XmlIgnore keeps this flag out of XML, so a table rebuilt by XmlSerializer has false
            // here until something sets it again.
            get { return _containsIdentityColumns; }
            set { _containsIdentityColumns = value; }
        }

        /// <summary>
        /// 是否具有自定义计算的字段
        /// </summary>
        [XmlIgnore]
        public bool ContainsComputedColumns
        {
            // Also XmlIgnore'd, so it reverts to false after an XML round trip.
            get { return _containsComputedColumns; }
            set { _containsComputedColumns = value; }
        }
        #endregion

        #region-- public method --
        /// <summary>
        /// 获取数据表建立的SQL脚本
        /// </summary>
        /// <param name="mode">脚本模式</param>
        /// <param name="bNotExistInMaster">表是否存在于主库，如果不存在，则默认以删表脚本处理不同库的数据表</param>
        /// <returns>返回数据表建立的SQL脚本</returns>
        public string SQLScript(ScriptMode mode, bool bNotExistInMaster)
        {
            // The result stays empty when no branch below produces text.
            string result = string.Empty;
            // Cleared because the create and alter builders only append to _sqlForeignKeys.
            // Without this reset, a second SQLScript call on the same table would repeat the
            // earlier foreign-key text.
            _sqlForeignKeys = string.Empty;

            // The drop path wins over the comparison state. A table flagged New or Modified is
            // still scripted as a DROP TABLE when bNotExistInMaster is true.
            if (bNotExistInMaster)
            {
                result = SQLDrop(mode);
            }
            else
            {
                // _compared comes from the base class. New goes to CREATE and Modified to ALTER.
                // Any other state, Deleted included, matches no case, so the method returns "" and
                // leaves _sqlForeignKeys empty.
                switch (_compared)
                {
                    case ComparedEnum.New:
                        result = SQLCreate(mode);
                        break;
                    case ComparedEnum.Modified:
                        result = SQLAlter(mode);
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取数据表建立的SQL脚本
        /// </summary>
        /// <param name="mode">脚本模式</param>
        /// <returns>返回数据表建立的SQL脚本</returns>
        public string SQLCreate(ScriptMode mode)
        {
            // Called directly rather than through SQLScript, this method does not clear
            // _sqlForeignKeys, so repeated direct calls keep appending foreign-key text.
            string result = string.Empty;
            // A mode value with no case leaves result empty, so the caller gets "" rather than an
            // exception.
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    result = SQLCreateMSSQL2MSSQL();
                    break;

                case ScriptMode.MSSQL2MYSQL:
                    result = SQLCreateMSSQL2MYSQL();
                    break;

                case ScriptMode.MYSQL2MSSQL:
                    result = SQLCreateMYSQL2MSSQL();
                    break;

                case ScriptMode.MYSQL2MYSQL:
                    result = SQLCreateMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    result = SQLCreateMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    result = SQLCreateMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    result = SQLCreateORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    result = SQLCreateORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    result = SQLCreateORACLE2ORACLE();
                    break;
            }
            return result;
        }

        /// <summary>
        /// 获取数据表修改的SQL脚本
        /// </summary>
        /// <param name="mode">脚本模式</param>
        /// <returns>返回数据表建立的SQL脚本</returns>
        public string SQLAlter(ScriptMode mode)
        {
            // Unlike SQLScript, this dispatcher resets none of the side-effect fields.
            // SQLForeignKeysScript and both drop-changed properties accumulate over every call.
            string result = string.Empty;

            // Each case calls the builder for that source/target pair. An unmatched mode returns
            // "".
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    result = SQLAlterMSSQL2MSSQL();
                    break;

                case ScriptMode.MSSQL2MYSQL:
                    result = SQLAlterMSSQL2MYSQL();
                    break;

                case ScriptMode.MYSQL2MSSQL:
                    result = SQLAlterMYSQL2MSSQL();
                    break;

                case ScriptMode.MYSQL2MYSQL:
                    result = SQLAlterMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    result = SQLAlterMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    result = SQLAlterMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    result = SQLAlterORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    result = SQLAlterORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    result = SQLAlterORACLE2ORACLE();
                    break;
                  
            }

            return result;
        }



        /// <summary>
        /// 获取数据表删除的SQL脚本
        /// </summary>
        /// <param name="mode">脚本模式</param>
        /// <returns>返回数据表删除的SQL脚本</returns>
        public string SQLDrop(ScriptMode mode)
        {
            // Each SQLDrop* builder replaces _sqlForeignKeys with a single statement that drops
            // every foreign key of this table. Only the DROP TABLE text is returned.
            string result = string.Empty;
            // An unmatched mode returns "" and leaves _sqlForeignKeys as it was.
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    result = SQLDropMSSQL2MSSQL();
                    break;

                case ScriptMode.MSSQL2MYSQL:
                    result = SQLDropMSSQL2MYSQL();
                    break;

                case ScriptMode.MYSQL2MSSQL:
                    result = SQLDropMYSQL2MSSQL();
                    break;

                case ScriptMode.MYSQL2MYSQL:
                    result = SQLDropMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    result = SQLDropMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    result = SQLDropMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    result = SQLDropORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    result = SQLDropORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    result = SQLDropORACLE2ORACLE();
                    break;
            }
            return result;
        }

        /// <summary>
        /// 获取配置表的变动约束删除的SQL脚本
        /// </summary>
        /// <param name="mode">脚本模式</param>
        public string SQLDropConstraints(ScriptMode mode)
        {


            // Every builder reached from here first overwrites _sqlForeignKeys with drop
            // statements and returns separate re-add text. That includes the private ORACLE2ORACLE
            // one, which is reachable only through this dispatcher.
            string result = string.Empty;
            // An unmatched mode leaves both the result and _sqlForeignKeys unchanged.
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    result = SQLDropConstraintsMSSQL2MSSQL();
                    break;

                case ScriptMode.MSSQL2MYSQL:
                    result = SQLDropConstraintsMSSQL2MYSQL();
                    break;

                case ScriptMode.MYSQL2MSSQL:
                    result = SQLDropConstraintsMYSQL2MSSQL();
                    break;

                case ScriptMode.MYSQL2MYSQL:
                    result = SQLDropConstraintsMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    result = SQLDropConstraintsMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    result = SQLDropConstraintsMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    result = SQLDropConstraintsORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    result = SQLDropConstraintsORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    result = SQLDropConstraintsORACLE2ORACLE();
                    break;


            }

            return result;


        }
        /// <summary>
        /// 获取配置表的需删除字段的SQL脚本
        /// </summary>
        /// <param name="mode">脚本模式</param>
        /// <returns>返回数据表删除的SQL脚本</returns>
        public string SQLDropColumns(ScriptMode mode)
        {
            // The builders reached here write one DROP COLUMN per column whose Compared state is
            // New. None of them touch the side-effect fields.
            string result = string.Empty;
            // The private ORACLE2ORACLE builder is reachable only through this switch.
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    result = SQLDropColumnsMSSQL2MSSQL();
                    break;

                case ScriptMode.MSSQL2MYSQL:
                    result = SQLDropColumnsMSSQL2MYSQL();
                    break;

                case ScriptMode.MYSQL2MSSQL:
                    result = SQLDropColumnsMYSQL2MSSQL();
                    break;

                case ScriptMode.MYSQL2MYSQL:
                    result = SQLDropColumnsMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    result = SQLDropColumnsMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    result = SQLDropColumnsMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    result = SQLDropColumnsORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    result = SQLDropColumnsORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    result = SQLDropColumnsORACLE2ORACLE();
                    break;
            }
            return result;
        }

        
        #endregion

        #region-- 获取数据表建立的SQL脚本 --
        /// <summary>
        /// Builds CREATE TABLE with the primary key inline. Foreign key, CHECK and DEFAULT
        /// constraints are deferred into one ALTER TABLE ... ADD statement appended to
        /// _sqlForeignKeys. Every index follows after a GO batch separator.
        /// </summary>
        public string SQLCreateMSSQL2MSSQL()
        {
            // The table is addressed as [schema].[name] from the Schema property, so a table with
            // Schema "sales" and Name "Order" starts as CREATE TABLE [sales].[Order] (.
            string sql = @"\cf3 CREATE TABLE \cf0 [" + this.Schema + "].[" + Name + "] (\\par \t";
            string sqlForeignKeys = string.Empty;

            // Every column script is followed by ",\par \t", so columns sit one per line; the
            // extra separator after the last column is stripped right after the loop.
            foreach (Column column in _columns)
            {
                sql = sql + column.SQLScript(ScriptMode.MSSQL2MSSQL) + ",\\par \t";
            }
            // TrimEnd takes a character set, not a suffix. Every trailing ',', '\\', 'p', 'a',
            // 'r', space or tab is removed, so "x int,\par \t" becomes "x int".
            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            // Puts a line break between the column list and the inline primary-key text that may
            // follow.
            sql += " \\par ";
            // foreignKeyCount counts deferred constraints written so far, and executeCount counts
            // all of them. Together they let the loop end the last one with ";" instead of a
            // separator.
            int foreignKeyCount = 0;
            int executeCount = 0;
            // The first pass only counts. The second pass needs the total in advance to know which
            // deferred constraint is the last one.
            foreach (Constraint constraint in _constraints)
            {
                if ((constraint.Type == ConstraintType.FOREIGN_KEY) || 
                    (constraint.Type == ConstraintType.DEFAULT) ||
                    (constraint.Type == ConstraintType.CHECK))
                {
                    executeCount++;
                }
            }
            // With executeCount 3, the first two deferred constraints get "\par \t, " after them.
            // The third (foreignKeyCount 2 equals 3 - 1) gets "; \par", which closes the single
            // ALTER statement.
            foreach (Constraint constraint in _constraints)
            {

                // FOREIGN_KEY, CHECK and DEFAULT fall through to the same deferred handling.
                // PRIMARY_KEY goes inline. Any other constraint type writes nothing in this mode.
                switch (constraint.Type)
                {
                    case ConstraintType.FOREIGN_KEY:
                    case ConstraintType.CHECK:
                    case ConstraintType.DEFAULT:
                        sqlForeignKeys = sqlForeignKeys + constraint.SQLScript(ScriptMode.MSSQL2MSSQL);
                        if (foreignKeyCount == executeCount - 1)
                        {
                            sqlForeignKeys += "; \\par ";
                        }
                        else
                        {
                            sqlForeignKeys += "\\par \t, ";
                        }
                        foreignKeyCount++;
                        break;
                    case ConstraintType.PRIMARY_KEY:
                        // The primary key is concatenated straight after the trimmed column list
                        // and its line break, inside the CREATE TABLE parentheses.
                        sql += constraint.SQLScript(ScriptMode.MSSQL2MSSQL);
                        break;
                }
            }
            // The ALTER TABLE ... ADD prefix is written only when at least one constraint was
            // deferred. With two foreign keys the field receives ALTER TABLE [s].[T] ADD fk1\par
            // \t, fk2; \par.
            if (sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] \\cf3 ADD \\cf0 \\par \t " + sqlForeignKeys;
            }
            // GO is the SQL Server tool batch separator. It ends the CREATE batch before the index
            // statements.
            sql += ");\\par";
            sql += @"\par GO \par";
            // In create mode every index is scripted, whatever its Compared state, because the
            // whole table is new.
            foreach (Index index in Indexes)
            {
                sql += " \\par " + index.SQLScript(ScriptMode.MSSQL2MSSQL, false);
            }
            return sql;
        }

        /// <summary>
        /// MySQL CREATE TABLE with backtick quoting and no schema. Only foreign keys are deferred.
        /// CHECK and DEFAULT constraints are left out, and neither GO nor index statements are
        /// produced.
        /// </summary>
        public string SQLCreateMSSQL2MYSQL()
        {

            string sql = @"\cf3 CREATE TABLE \cf0 `" + Name + "` (\\par \t";
            string sqlForeignKeys = string.Empty;

            foreach (Column column in _columns)
            {

                sql = sql + column.SQLScript(ScriptMode.MSSQL2MYSQL) + ",\\par \t";
            }
            // No line break is added after the trim here. Any break before inline constraints
            // comes only from the index check in the constraint loop.
            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            int foreignKeyCount = 0;
            int executeCount = 0;
            // Only foreign keys count toward executeCount here, because CHECK and DEFAULT are
            // never written in this mode.
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    executeCount++;
                }
            }

            // index counts every constraint in the list, not just the emitted ones. The "\par\t"
            // break is therefore written only when the very first listed constraint is an inline,
            // non-foreign-key one.
            int index = 0;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY )
                {

                    sqlForeignKeys = sqlForeignKeys + constraint.SQLScript(ScriptMode.MSSQL2MYSQL);
                    if (foreignKeyCount == executeCount - 1)
                    {
                        sqlForeignKeys += "; \\par ";
                    }
                    else
                    {
                        // The separator between deferred foreign keys here is ", \par \t ", with
                        // the comma before the break.
                        sqlForeignKeys += ", \\par \t ";
                    }
                    foreignKeyCount++;

                }
                else
                {
                    // CHECK and DEFAULT are dropped silently in this mode. They appear neither
                    // inline nor in _sqlForeignKeys.
                    if (constraint.Type != ConstraintType.CHECK && constraint.Type != ConstraintType.DEFAULT)
                    {
                        if (index == 0)
                        {

                            sql += "\\par\t";
                        }
                        sql += constraint.SQLScript(ScriptMode.MSSQL2MYSQL);
                    }
                }
                index++;
            }
            if (sqlForeignKeys != string.Empty)
            {
                // Backtick-quoted table name and no schema. The collected foreign keys become one
                // ALTER TABLE ... ADD statement.
                _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0 \\par \t " + sqlForeignKeys;
            }
            // Closes the CREATE statement. Unlike the MSSQL-target builders, no GO and no indexes
            // follow.
            sql += ");\\par";

            return sql;
        }

        /// <summary>
        /// SQL Server CREATE TABLE from a MySQL source. Every non-foreign-key constraint goes
        /// inline. Foreign keys are deferred into a WITH NOCHECK ALTER statement, and indexes
        /// follow the GO.
        /// </summary>
        public string SQLCreateMYSQL2MSSQL()
        {
            // The schema is written as a literal [dbo], so the Schema property has no effect on
            // this output.
            string sql = @"\cf3 CREATE TABLE \cf0 [dbo].[" + Name + "] (\\par \t";
            string sqlForeignKeys = string.Empty;

            foreach (Column column in _columns)
            {

                sql = sql + column.SQLScript(ScriptMode.MYSQL2MSSQL) + ",\\par \t";
            }

            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            int foreignKeyCount = 0;
            int executeCount = 0;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    executeCount++;
                }
            }
            // CHECK and DEFAULT go inline here together with the primary key, unlike the
            // MSSQL2MSSQL builder, which defers them.
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type != ConstraintType.FOREIGN_KEY)
                {
                    sql += constraint.SQLScript(ScriptMode.MYSQL2MSSQL);
                }
                else
                {
                    sqlForeignKeys = sqlForeignKeys + constraint.SQLScript(ScriptMode.MYSQL2MSSQL);
                    if (foreignKeyCount == executeCount - 1)
                    {
                        sqlForeignKeys += "; \\par ";
                    }
                    else
                    {
                        sqlForeignKeys += "\\par \t, ";
                    }
                    foreignKeyCount++;
                }
            }
            if (sqlForeignKeys != string.Empty)
            {
                // In SQL Server, WITH NOCHECK adds the foreign keys without validating rows
                // already in the table.
                _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 WITH NOCHECK ADD \\cf0 \\par \t " + sqlForeignKeys;
            }
            sql += ");\\par";
            sql += @"\par GO \par";
            // Every index is appended after the GO, one per line, whatever its Compared state.
            foreach (Index index in Indexes)
            {
                sql += " \\par " + index.SQLScript(ScriptMode.MYSQL2MSSQL, false);
            }
            return sql;
        }

        /// <summary>
        /// MySQL-to-MySQL CREATE TABLE. Non-foreign-key constraints go inline, indexes follow the
        /// statement, and foreign keys are deferred to _sqlForeignKeys.
        /// </summary>
        public string SQLCreateMYSQL2MYSQL()
        {
            string sql = @"\cf3 CREATE TABLE \cf0 `" + Name + "` (\\par \t";
            string sqlForeignKeys = string.Empty;

            foreach (Column column in _columns)
            {
                sql = sql + column.SQLScript(ScriptMode.MYSQL2MYSQL) + ",\\par \t";
            }
            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            int foreignKeyCount = 0;
            int executeCount = 0;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    executeCount++;
                }
            }
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type != ConstraintType.FOREIGN_KEY)
                {
                    sql += constraint.SQLScript(ScriptMode.MYSQL2MYSQL);
                }
                else
                {
                    sqlForeignKeys = sqlForeignKeys + constraint.SQLScript(ScriptMode.MYSQL2MYSQL);
                    if (foreignKeyCount == executeCount - 1)
                    {
                        sqlForeignKeys += "; \\par ";
                    }
                    else
                    {
                        // The separator between deferred foreign keys is "\par ,\t ", which puts
                        // the comma at the start of the next line.
                        sqlForeignKeys += "\\par ,\t ";
                    }
                    foreignKeyCount++;
                }
            }

            sql += ");\\par";
            // bExistsIndex records whether any index was written, so the trailing line break is
            // added once, and only when indexes exist.
            bool bExistsIndex = false;
            foreach (Index index in Indexes)
            {
                sql += " \\par " + index.SQLScript(ScriptMode.MYSQL2MYSQL, false);
                bExistsIndex = true;
            }
            if (bExistsIndex)
            {
                sql += " \\par ";
            }
            // The foreign-key text is built after the indexes, but it goes to the separate field,
            // so its position in the returned script is unaffected.
            if (sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0 \\par " + sqlForeignKeys;
            }
            return sql;
        }

        /// <summary>
        /// Oracle CREATE TABLE with double-quoted identifiers. Every non-foreign-key constraint is
        /// inline, foreign keys are deferred, and no GO or index statements are produced.
        /// </summary>
        public string SQLCreateMSSQL2ORACLE()
        {
            string sql = "\\cf3 CREATE TABLE \\cf0 \"" + Name + "\" (\\par \t";
            string sqlForeignKeys = string.Empty;

            foreach (Column column in _columns)
            {
                sql = sql + column.SQLScript(ScriptMode.MSSQL2ORACLE) + ",\\par \t";
            }
            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            int foreignKeyCount = 0;
            int executeCount = 0;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    executeCount++;
                }
            }
            // Inline constraints are concatenated straight after the trimmed column list, with no
            // line break added between them.
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type != ConstraintType.FOREIGN_KEY)
                {
                    sql += constraint.SQLScript(ScriptMode.MSSQL2ORACLE);
                }
                else
                {
                    sqlForeignKeys = sqlForeignKeys + constraint.SQLScript(ScriptMode.MSSQL2ORACLE);
                    if (foreignKeyCount == executeCount - 1)
                    {
                        sqlForeignKeys += "; \\par ";
                    }
                    else
                    {
                        sqlForeignKeys += ", \\par \t ";
                    }
                    foreignKeyCount++;
                }
            }
            if (sqlForeignKeys != string.Empty)
            {
                // The double-quoted table name matches the CREATE statement, so the deferred ALTER
                // refers to the same identifier.
                _sqlForeignKeys += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0 \\par " + sqlForeignKeys;
            }
            sql += ");\\par";
            return sql;
        }

        /// <summary>
        /// Same shape as MSSQL2ORACLE, with every column and constraint rendered in MYSQL2ORACLE
        /// mode.
        /// </summary>
        public string SQLCreateMYSQL2ORACLE()
        {
            string sql = "\\cf3 CREATE TABLE \\cf0 \"" + Name + "\" (\\par \t";
            string sqlForeignKeys = string.Empty;

            foreach (Column column in _columns)
            {
                sql = sql + column.SQLScript(ScriptMode.MYSQL2ORACLE) + ",\\par \t";
            }
            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            int foreignKeyCount = 0;
            int executeCount = 0;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    executeCount++;
                }
            }
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type != ConstraintType.FOREIGN_KEY)
                {
                    sql += constraint.SQLScript(ScriptMode.MYSQL2ORACLE);
                }
                else
                {
                    sqlForeignKeys = sqlForeignKeys + constraint.SQLScript(ScriptMode.MYSQL2ORACLE);
                    if (foreignKeyCount == executeCount - 1)
                    {
                        sqlForeignKeys += "; \\par ";
                    }
                    else
                    {
                        sqlForeignKeys += ", \\par \t ";
                    }
                    foreignKeyCount++;
                }
            }
            if (sqlForeignKeys != string.Empty)
            {
                // This mode's prefix already contains ADD CONSTRAINT, so each deferred foreign-key
                // script follows that keyword.
                _sqlForeignKeys += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD CONSTRAINT\\cf0 \\par \t " + sqlForeignKeys;
            }
            sql += ");\\par";
            return sql;
        }
        /// <summary>
        /// SQL Server CREATE TABLE from an Oracle source, with a literal [dbo] schema. It ends with
        /// GO but, unlike the other MSSQL-target builders, emits no index statements.
        /// </summary>
        public string SQLCreateORACLE2MSSQL()
        {
            string sql = @"\cf3 CREATE TABLE \cf0 [dbo].[" + Name + "] (\\par \t";
            string sqlForeignKeys = string.Empty;

            foreach (Column column in _columns)
            {

                sql = sql + column.SQLScript(ScriptMode.ORACLE2MSSQL) + ",\\par \t";
            }

            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            int foreignKeyCount = 0;
            int executeCount = 0;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    executeCount++;
                }
            }
            foreach (Constraint constraint in _constraints)
            {
                // All constraints other than foreign keys, CHECK and DEFAULT included, go inside
                // the CREATE TABLE parentheses.
                if (constraint.Type != ConstraintType.FOREIGN_KEY)
                {
                    sql += constraint.SQLScript(ScriptMode.ORACLE2MSSQL);
                }
                else
                {
                    sqlForeignKeys = sqlForeignKeys + constraint.SQLScript(ScriptMode.ORACLE2MSSQL);
                    if (foreignKeyCount == executeCount - 1)
                    {
                        sqlForeignKeys += "; \\par ";
                    }
                    else
                    {
                        sqlForeignKeys += "\\par \t, ";
                    }
                    foreignKeyCount++;
                }
            }
            if (sqlForeignKeys != string.Empty)
            {
                // Foreign keys are added WITH NOCHECK in one ALTER statement, as in the
                // MYSQL2MSSQL builder.
                _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 WITH NOCHECK ADD \\cf0 \\par \t " + sqlForeignKeys;
            }
            sql += ");\\par";
            sql += @"\par GO \par";
            return sql;
        }

        /// <summary>
        /// MySQL CREATE TABLE from an Oracle source. CHECK and DEFAULT are left out as in
        /// MSSQL2MYSQL, and no line break is added before inline constraints.
        /// </summary>
        public string SQLCreateORACLE2MYSQL()
        {
            string sql = @"\cf3 CREATE TABLE \cf0 `" + Name + "` (\\par \t";
            string sqlForeignKeys = string.Empty;

            foreach (Column column in _columns)
            {
                sql = sql + column.SQLScript(ScriptMode.ORACLE2MYSQL) + ",\\par \t";
            }
            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            int foreignKeyCount = 0;
            int executeCount = 0;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    executeCount++;
                }
            }
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type != ConstraintType.FOREIGN_KEY)
                {
                    // Only constraint types other than CHECK and DEFAULT reach the inline text
                    // here, which in practice means the primary key and any other remaining type.
                    if (constraint.Type != ConstraintType.CHECK && constraint.Type != ConstraintType.DEFAULT)
                    {
                        sql += constraint.SQLScript(ScriptMode.ORACLE2MYSQL);
                    }
                }
                else
                {
                    sqlForeignKeys = sqlForeignKeys + constraint.SQLScript(ScriptMode.ORACLE2MYSQL);
                    if (foreignKeyCount == executeCount - 1)
                    {
                        sqlForeignKeys += "; \\par ";
                    }
                    else
                    {
                        sqlForeignKeys += ", \\par \t ";
                    }
                    foreignKeyCount++;
                }
            }
            // The collected foreign keys become a single backtick-quoted ALTER TABLE ... ADD
            // statement.
            if (sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0 \\par \t " + sqlForeignKeys;
            }
            sql += ");\\par";
            return sql;
        }
        /// <summary>
        /// Oracle-to-Oracle CREATE TABLE. Unlike the other create builders, it writes each foreign
        /// key as its own ALTER TABLE statement instead of joining them into one.
        /// </summary>
        public string SQLCreateORACLE2ORACLE()
        {
            string sql = "\\cf3 CREATE TABLE \\cf0 \"" + Name + "\" (\\par \t";
            string sqlForeignKeys = string.Empty;
            foreach (Column column in _columns)
            {
                sql = sql + column.SQLScript(ScriptMode.ORACLE2ORACLE) + ",\\par \t";
            }
            sql = sql.TrimEnd((",\\par \t").ToCharArray());
            int executeCount = 0;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    executeCount++;
                }
            }
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type != ConstraintType.FOREIGN_KEY)
                {
                    sql += constraint.SQLScript(ScriptMode.ORACLE2ORACLE);
                }
                else
                {
                    // Resetting the local string for each foreign key makes every key produce a
                    // separate statement. Two foreign keys give two ALTER TABLE "T" ADD ...; lines
                    // in _sqlForeignKeys.
                    sqlForeignKeys = string.Empty;
                    sqlForeignKeys += constraint.SQLScript(ScriptMode.ORACLE2ORACLE);
                    // A foreign key whose script comes back empty adds nothing, so no bare ALTER
                    // TABLE prefix is written.
                    if (sqlForeignKeys != string.Empty)
                    {
                        _sqlForeignKeys += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0 \\par \t " + sqlForeignKeys + "; \\par";
                    }
                }
            }
            sql += ");\\par";
            return sql;

        }

        #endregion
        #region-- 获取数据表修改的SQL脚本 --
        /// <summary>
        /// Builds ALTER statements for changed columns, non-foreign-key constraints and indexes of
        /// a SQL Server table. Foreign-key additions go to _sqlForeignKeys, and the drops needed
        /// before re-adding modified constraints go to the two drop-changed fields.
        /// </summary>
        public string SQLAlterMSSQL2MSSQL()
        {
            bool bGenerated = false;
            // This prefix is reused for every column, so each changed column becomes its own
            // complete ALTER TABLE statement ending in ";\par".
            string sqlAlterTable = @"\cf3 ALTER TABLE \cf0 [" + _schema + "].[" + _name + "] ";
            string sql = string.Empty;
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;
            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                // New columns are emitted as ADD and Modified columns as ALTER COLUMN. Columns in
                // any other state produce nothing here; SQLDropColumns deals with New columns
                // separately.
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + sqlAlterTable + @"\cf3 ADD \cf0 " + tc.SQLScript(ScriptMode.MSSQL2MSSQL, false) + ";\\par";
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    // The Modified path passes true as the second SQLScript argument, where the
                    // New path passes false, so the column text can differ between ADD and ALTER
                    // COLUMN.
                    sql = sql + sqlAlterTable + " \\cf3 ALTER COLUMN \\cf0 " + tc.SQLScript(ScriptMode.MSSQL2MSSQL, true) + ";\\par";
                    bExecute = true;

                }

                if (bExecute)
                {
                    bGenerated = true;
                }
            }
            if (!bGenerated)
            {
                sql = string.Empty;
            }

            // Constraints are routed by type and state: foreign keys go to _sqlForeignKeys, all
            // others go into the returned script, and Modified ones also queue a DROP CONSTRAINT
            // by name in the matching drop-changed text.
            foreach (Constraint constraint in _constraints)
            {

                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        // Trim strips ',', tab, '\\', 'p', 'a' and 'r' from both ends of the
                        // constraint text before it is wrapped in its own statement, so
                        // ",\tCONSTRAINT x,\par" becomes "CONSTRAINT x".
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0 \par " + constraint.SQLScript(ScriptMode.MSSQL2MSSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {

                        // A modified foreign key is re-added under its name here, and its DROP
                        // goes into the drop-changed foreign-key text on the next line. That drop
                        // must run first, or the ADD would collide with the existing name.
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0 \par " + constraint.SQLScript(ScriptMode.MSSQL2MSSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + " ; \\par ";
                    }
                }

                else
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        sql += @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0 \par " + constraint.SQLScript(ScriptMode.MSSQL2MSSQL).Trim((",\t\\par").ToCharArray()) + " ; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        // The drop goes to the drop-changed constraint text and the re-add stays
                        // in the returned script, which splits one change across two outputs that
                        // must run in that order.
                        sqlDropChangedConstraints += @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + " ; \\par ";
                        sql += @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0 \par " + constraint.SQLScript(ScriptMode.MSSQL2MSSQL).Trim((",\t\\par").ToCharArray()) + " ; \\par";
                    }
                }
            }
            // GO is added only when column or constraint statements were produced. Index
            // statements can therefore follow without a preceding GO when nothing else changed.
            if (sql != string.Empty)
            {
                sql += @" \par GO \par ";
            }
            // Only indexes flagged New, Modified or Deleted are scripted. Unchanged indexes are
            // left out of the alter script.
            foreach (Index index in Indexes)
            {
                if (index.Compared == ComparedEnum.New ||
                    index.Compared == ComparedEnum.Modified ||
                    index.Compared == ComparedEnum.Deleted)
                {
                    sql += " \\par " + index.SQLScript(ScriptMode.MSSQL2MSSQL, false);
                }
            }
            // The local drop text is appended to the fields rather than assigned, so drops
            // collected by earlier alter calls on this instance are kept.
            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;
        }

        /// <summary>
        /// MySQL alter script. All column changes form one ALTER TABLE statement with
        /// comma-separated ADD and MODIFY COLUMN clauses. Constraint changes follow as separate
        /// statements, then changed indexes.
        /// </summary>
        public string SQLAlterMSSQL2MYSQL()
        {
            bool bGenerated = false;
            // sql starts with the shared ALTER TABLE header, so it is non-empty even when nothing
            // changed. That is why the later check resets it to empty.
            string sql = @"\cf3 ALTER TABLE \cf0 `" + _name + "` \\par ";
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;
            int index = 0;
            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                if (tc.Compared == ComparedEnum.New)
                {
                    // New columns become ADD clauses, and Modified columns become MODIFY COLUMN
                    // clauses (MySQL syntax) rendered with the true flag.
                    sql = sql + " \t \\cf3 ADD \\cf0 " + tc.SQLScript(ScriptMode.MSSQL2MYSQL);
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    sql = sql + " \t \\cf3 MODIFY COLUMN \\cf0 " + tc.SQLScript(ScriptMode.MSSQL2MYSQL, true);
                    bExecute = true;
                }
                if (bExecute)
                {
                    // index counts every column, so a comma is skipped only when the changed
                    // column is last in the whole list. Columns [a New, b unchanged] give "... ADD
                    // a,\par", and the trim below removes that ",\par".
                    if (index != _columns.Count - 1)
                    {
                        sql += ",";
                    }
                    sql += "\\par";
                    bGenerated = true;
                }
                index++;
            }
            // With no changed column, the header is discarded so it never stands alone as an empty
            // ALTER TABLE.
            if (!bGenerated)
            {
                sql = string.Empty;
            }
            else
            {
                // The character-set trim removes the trailing ",\par" characters before the
                // statement is closed with ";".
                sql = sql.TrimEnd((",\\par").ToCharArray());
                sql += "; \\par ";
            }
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {

                    if (constraint.Compared == ComparedEnum.New)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD\\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                    }
                }
                else if ((constraint.Type == ConstraintType.CHECK) || (constraint.Type == ConstraintType.DEFAULT))
                {
                    //不建立对CHECK和DEFAULT约束的修改
                }
                else
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        // MySQL removes a primary key with DROP PRIMARY KEY and no constraint
                        // name, so the modified primary key gets that form. Other modified
                        // constraints are dropped by name.
                        if (constraint.Type == ConstraintType.PRIMARY_KEY)
                        {
                            sqlDropChangedConstraints = sqlDropChangedConstraints + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP PRIMARY KEY; \\par ";
                            sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                        else
                        {
                            sqlDropChangedConstraints += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                            sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD\\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                    }
                }
            }
            foreach (Index item in Indexes)
            {
                if (item.Compared == ComparedEnum.New ||
                    item.Compared == ComparedEnum.Modified ||
                    item.Compared == ComparedEnum.Deleted)
                {
                    // Each changed index script gets its own ";" so it stands as a separate
                    // statement.
                    sql += " \\par " + item.SQLScript(ScriptMode.MSSQL2MYSQL, false) + ";";
                }
            }
            // The final line break is added only when something was generated, so an unchanged
            // table returns "".
            if (sql != string.Empty)
            {
                sql = sql + " \\par";
            }
            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;

        }

        /// <summary>
        /// SQL Server alter script for a table that comes from a MySQL source. It uses a literal
        /// [dbo] schema, one ALTER TABLE statement per changed column, the same constraint routing
        /// as MSSQL2MSSQL, and no index handling.
        /// </summary>
        public string SQLAlterMYSQL2MSSQL()
        {
            bool bGenerated = false;
            string sqlAlterTable = @"\cf3 ALTER TABLE \cf0 [dbo].[" + _name + "] ";
            string sql = string.Empty;
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;
            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                if (tc.Compared == ComparedEnum.New)
                {
                    // New columns become ADD and Modified ones ALTER COLUMN, both rendered through
                    // the single-argument SQLScript overload.
                    sql = sql + sqlAlterTable + @"\cf3 ADD \cf0 " + tc.SQLScript(ScriptMode.MYSQL2MSSQL) + ";\\par";
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    sql = sql + sqlAlterTable + @"\cf3 ALTER COLUMN \cf0 " + tc.SQLScript(ScriptMode.MYSQL2MSSQL) + ";\\par";
                    bExecute = true;
                }

                if (bExecute)
                {
                    // Every generated column statement is followed by an extra blank line.
                    sql += "\\par";
                    bGenerated = true;
                }
            }
            if (!bGenerated)
            {
                sql = string.Empty;
            }
            else
            {
                // When any column changed, one more line break separates the column statements
                // from the constraint statements.
                sql += "\\par ";
            }

            foreach (Constraint constraint in _constraints)
            {

                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        // New foreign keys are queued in _sqlForeignKeys with WITH NOCHECK, so
                        // existing rows are not validated when the key is added.
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0\par " + constraint.SQLScript(ScriptMode.MYSQL2MSSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD  \cf0\par " + constraint.SQLScript(ScriptMode.MYSQL2MSSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + " ; \\par ";
                    }
                }

                else
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        sql += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0\par " + constraint.SQLScript(ScriptMode.MYSQL2MSSQL).Trim((",\t\\par").ToCharArray()) + " ; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        // Modified non-foreign-key constraints are dropped by name in the
                        // drop-changed text and re-added WITH NOCHECK in the returned script.
                        sqlDropChangedConstraints += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + " ; \\par ";
                        sql += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0\par " + constraint.SQLScript(ScriptMode.MYSQL2MSSQL).Trim((",\t\\par").ToCharArray()) + " ; \\par";
                    }
                }
            }
            // GO is appended unconditionally, so this builder returns a non-empty string even when
            // no column or constraint changed.
            sql += @"\par GO \par";
            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;
        }

        /// <summary>
        /// MySQL-to-MySQL alter script with the same single-statement column handling as
        /// MSSQL2MYSQL. Here CHECK and DEFAULT constraints are handled by the general branch
        /// instead of being skipped.
        /// </summary>
        public string SQLAlterMYSQL2MYSQL()
        {
            bool bGenerated = false;
            string sql = @"\cf3 ALTER TABLE \cf0 `" + _name + "` \\par ";
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;
            int index = 0;
            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + " \t \\cf3 ADD \\cf0 " + tc.SQLScript(ScriptMode.MYSQL2MYSQL);
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    sql = sql + " \t \\cf3 MODIFY COLUMN \\cf0 " + tc.SQLScript(ScriptMode.MYSQL2MYSQL, true);
                    bExecute = true;
                }
                if (bExecute)
                {
                    // As in MSSQL2MYSQL, the comma test uses the position in the full column list,
                    // and the TrimEnd after the loop cleans up a trailing ",\par".
                    if (index != _columns.Count - 1)
                    {
                        sql += ",";
                    }
                    sql += "\\par";
                    bGenerated = true;
                }
                index++;
            }
            if (!bGenerated)
            {
                sql = string.Empty;
            }
            else
            {
                sql = sql.TrimEnd((",\\par").ToCharArray());
                sql += "; \\par ";
            }
            foreach (Constraint constraint in _constraints)
            {

                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MYSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD\\cf0\\par " + constraint.SQLScript(ScriptMode.MYSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                    }
                }
                else
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MYSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        // A modified primary key is dropped with DROP PRIMARY KEY. Other modified
                        // constraints, CHECK and DEFAULT included here, are dropped by name and
                        // re-added.
                        if (constraint.Type == ConstraintType.PRIMARY_KEY)
                        {
                            sqlDropChangedConstraints = sqlDropChangedConstraints + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP PRIMARY KEY; \\par ";
                            sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MYSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                        else
                        {
                            sqlDropChangedConstraints += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                            sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD\\cf0\\par " + constraint.SQLScript(ScriptMode.MYSQL2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                    }
                }
            }
            foreach (Index item in Indexes)
            {
                if (item.Compared == ComparedEnum.New ||
                    item.Compared == ComparedEnum.Modified ||
                    item.Compared == ComparedEnum.Deleted)
                {
                    sql += " \\par " + item.SQLScript(ScriptMode.MYSQL2MYSQL, false) + ";";
                }
            }
            // The trailing line break is added unconditionally, so the result always ends with "
            // \par".
            sql = sql + " \\par";
            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;
        }
        
        /// <summary>
        /// Oracle alter script. New columns are grouped into one ALTER TABLE ... ADD ( ... ) and
        /// Modified columns into one ALTER TABLE ... MODIFY ( ... ). DEFAULT constraints are left
        /// out, and other constraints become ADD or drop-and-re-add statements.
        /// </summary>
        public string SQLAlterMSSQL2ORACLE()
        {
            bool bGenerated = false;
            string sql = "";

            string sqlAlterColumn = "\\cf3 ALTER TABLE \\cf0 \"" + _name + "\" ";
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;

            string sqlAdd = string.Empty;
            string sqlModify = string.Empty;

            int index = 0;
            // addIndex and modifyIndex count the columns in each group. Their main use is deciding
            // whether a group exists and whether a line needs a leading tab.
            int addIndex = 0;
            int modifyIndex = 0;
            string addColumns = string.Empty;
            string modifyColumns = string.Empty;

            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                if (tc.Compared == ComparedEnum.New)
                {
                    addIndex++;
                    // Only the second and later columns of a group get a tab, because the first
                    // one follows the tab written after the opening parenthesis.
                    string strTab = addIndex > 1 ? "\t" : string.Empty;
                    addColumns = addColumns + strTab + tc.SQLScript(ScriptMode.MSSQL2ORACLE) + ",\\par";
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    modifyIndex++;
                    string strTab = modifyIndex > 1 ? "\t" : string.Empty;
                    modifyColumns = modifyColumns + strTab + tc.SQLScript(ScriptMode.MSSQL2ORACLE) + ",\\par";
                    bExecute = true;

                }
                if (bExecute)
                {
                    bGenerated = true;
                }
                index++;
            }
            if (!bGenerated)
            {
                sql = string.Empty;
            }
            else
            {
                // Two New columns a and b build "a,\par\tb,\par". The trim leaves "a,\par\tb", and
                // the result is ALTER TABLE "T" ADD \par\t (a,\par\tb);.
                if (addIndex > 0)
                {
                    addColumns = addColumns.TrimEnd((",\\par").ToCharArray());
                    sqlAdd = sqlAlterColumn + " \\cf3 ADD \\cf0\\par\t (" + addColumns + "); \\par\\par";
                }
                if (modifyIndex > 0)
                {
                    modifyColumns = modifyColumns.TrimEnd((",\\par").ToCharArray());
                    sqlModify = sqlAlterColumn + " \\cf3 MODIFY \\cf0\\par\t (" + modifyColumns + "); \\par\\par";
                }
                // The ADD group comes before the MODIFY group, and either one is empty when no
                // column of that state exists.
                sql = sqlAdd + sqlModify;
            }

            foreach (Constraint constraint in _constraints)
            {

                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        _sqlForeignKeys += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        _sqlForeignKeys += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                    }
                }
                else
                {
                    // DEFAULT constraints are skipped. Every other non-foreign-key type, CHECK
                    // included, is added or dropped and re-added.
                    if (constraint.Type != ConstraintType.DEFAULT)
                    {
                        if (constraint.Compared == ComparedEnum.New)
                        {
                            sql += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                        else if (constraint.Compared == ComparedEnum.Modified)
                        {
                            // In this builder the dropped constraint name is double-quoted, the
                            // Oracle form for a case-sensitive identifier.
                            sqlDropChangedConstraints += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 \"" + constraint.Name + "\"; \\par ";
                            sql += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                    }
                }
            }
            // The drops collected here are appended to the fields. The caller must run them before
            // the returned script, which re-adds the same names.
            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;
        }
        /// <summary>
        /// Oracle alter script from a MySQL source. Columns are grouped into ADD and MODIFY lists
        /// as in MSSQL2ORACLE, CHECK and DEFAULT constraints are not scripted, and other
        /// constraints use ADD CONSTRAINT statements.
        /// </summary>
        public string SQLAlterMYSQL2ORACLE()
        {
            bool bGenerated = false;
            string sql = "";
            string sqlAlterColumn = "\\cf3 ALTER TABLE \\cf0 \"" + _name + "\" ";
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;

            string sqlAdd = string.Empty;
            string sqlModify = string.Empty;
            int index = 0;
            int addIndex = 0;
            int modifyIndex = 0;
            string addColumns = string.Empty;
            string modifyColumns = string.Empty;
            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                if (tc.Compared == ComparedEnum.New)
                {
                    addIndex++;
                    sql = sql + " \t \\cf3 ADD \\cf0 " + tc.SQLScript(ScriptMode.MYSQL2ORACLE);
                    // Columns in this builder's groups get no tab prefix, so every column after
                    // the first starts directly after the \par break.
                    addColumns = addColumns + tc.SQLScript(ScriptMode.MYSQL2ORACLE) + ",\\par";
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    modifyIndex++;
                    modifyColumns = modifyColumns + tc.SQLScript(ScriptMode.MYSQL2ORACLE) + ",\\par";
                    bExecute = true;
                }
                if (bExecute)
                {
                    bGenerated = true;
                }
                index++;
            }
            if (!bGenerated)
            {
                sql = string.Empty;
            }
            else
            {
                if (addIndex > 0)
                {
                    addColumns = addColumns.TrimEnd((",\\par").ToCharArray());
                    // The ADD group is built only when at least one New column exists, and it is
                    // closed with "); \par\par".
                    sqlAdd = sqlAlterColumn + " \\cf3 ADD \\cf0\\par\t (" + addColumns + "); \\par\\par";
                }
                if (modifyIndex > 0)
                {
                    modifyColumns = modifyColumns.TrimEnd((",\\par").ToCharArray());
                    sqlModify = sqlAlterColumn + " \\cf3 MODIFY \\cf0\\par\t (" + modifyColumns + "); \\par\\par";
                }
                // The ADD group is written before the MODIFY group.
                sql = sqlAdd + sqlModify;
            }
            foreach (Constraint constraint in _constraints)
            {

                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        // In this builder the foreign-key statements write the table name without
                        // double quotes, while the drop text on the Modified branch quotes it.
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 " + Name + " \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MYSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 " + Name + " \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.MYSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                    }
                }
                else if (constraint.Type == ConstraintType.CHECK || constraint.Type == ConstraintType.DEFAULT)
                {
                    //不创建对CHECK和DEFAULT的修改
                }
                else
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        sql += @"\cf3 ALTER TABLE \cf0 " + Name + " \\cf3 ADD CONSTRAINT \\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        // A modified primary key is dropped by constraint name, because Oracle has
                        // no nameless primary-key drop like MySQL's.
                        if (constraint.Type == ConstraintType.PRIMARY_KEY)
                        {
                            sqlDropChangedConstraints = sqlDropChangedConstraints + "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                            sql += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD CONSTRAINT\\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                        else
                        {
                            sqlDropChangedConstraints += @"\cf3 ALTER TABLE \cf0 " + Name + " \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                            sql += @"\cf3 ALTER TABLE \cf0 " + Name + " \\cf3 ADD CONSTRAINT\\cf0\\par " + constraint.SQLScript(ScriptMode.MSSQL2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                    }
                }
            }


            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;
        }

        /// <summary>
        /// SQL Server alter script from an Oracle source, shaped like MYSQL2MSSQL: one statement
        /// per changed column and literal [dbo]. Foreign keys are added WITH NOCHECK into
        /// _sqlForeignKeys, and there is no index handling.
        /// </summary>
        public string SQLAlterORACLE2MSSQL()
        {
            bool bGenerated = false;
            string sqlAlterTable = @"\cf3 ALTER TABLE \cf0 [dbo].[" + _name + "] ";
            string sql = string.Empty;
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;
            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + sqlAlterTable + @"\cf3 ADD \cf0 " + tc.SQLScript(ScriptMode.ORACLE2MSSQL) + ";\\par";
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    sql = sql + sqlAlterTable + "\\cf3 ALTER COLUMN \\cf0 " + tc.SQLScript(ScriptMode.ORACLE2MSSQL) + ";\\par";
                    bExecute = true;

                }

                if (bExecute)
                {
                    bGenerated = true;
                }
            }
            if (!bGenerated)
            {
                sql = string.Empty;
            }
            else
            {
                // When columns changed, a line break separates their statements from the
                // constraint statements that follow.
                sql += "\\par ";
            }

            foreach (Constraint constraint in _constraints)
            {

                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0\par " + constraint.SQLScript(ScriptMode.ORACLE2MSSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD  \cf0\par " + constraint.SQLScript(ScriptMode.ORACLE2MSSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + " ; \\par ";
                    }


                }

                else
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        sql += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0\par " + constraint.SQLScript(ScriptMode.ORACLE2MSSQL).Trim((",\t\\par").ToCharArray()) + " ; \\par";

                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        sqlDropChangedConstraints += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + " ; \\par ";
                        sql += @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] " + @"\cf3 WITH NOCHECK ADD \cf0\par " + constraint.SQLScript(ScriptMode.ORACLE2MSSQL).Trim((",\t\\par").ToCharArray()) + " ; \\par";
                    }


                }
            }
            // GO is appended without a leading line break and regardless of content, so the result
            // is never empty.
            sql += "GO \\par";
            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;
        }
        /// <summary>
        /// MySQL alter script from an Oracle source. Column changes form a single ALTER TABLE
        /// statement as in MSSQL2MYSQL, CHECK and DEFAULT are not scripted, and no index statements
        /// are produced.
        /// </summary>
        public string SQLAlterORACLE2MYSQL()
        {
            bool bGenerated = false;
            string sql = @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\par ";
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;
            int index = 0;
            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + " \t \\cf3 ADD \\cf0 " + tc.SQLScript(ScriptMode.ORACLE2MYSQL);
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    sql = sql + " \t \\cf3 MODIFY COLUMN \\cf0 " + tc.SQLScript(ScriptMode.ORACLE2MYSQL, true);
                    bExecute = true;
                }
                if (bExecute)
                {
                    // The comma rule depends on the position in the full column list, and the
                    // TrimEnd after the loop removes any leftover ",\par".
                    if (index != _columns.Count - 1)
                    {
                        sql += ",";
                    }
                    sql += "\\par";
                    bGenerated = true;
                }
                index++;
            }
            if (!bGenerated)
            {
                sql = string.Empty;
            }
            else
            {
                sql = sql.TrimEnd((",\\par").ToCharArray());
                sql += "; \\par ";
            }
            foreach (Constraint constraint in _constraints)
            {

                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        _sqlForeignKeys += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD\\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                    }

                }
                else if (constraint.Type == ConstraintType.CHECK || constraint.Type == ConstraintType.DEFAULT)
                {
                    //不创建对CHECK和DEFAULT的修改
                }
                else
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        // A modified primary key uses MySQL's nameless DROP PRIMARY KEY. Any other
                        // modified constraint is dropped by name.
                        if (constraint.Type == ConstraintType.PRIMARY_KEY)
                        {
                            sqlDropChangedConstraints = sqlDropChangedConstraints + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP PRIMARY KEY; \\par ";
                            sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                        else
                        {
                            sqlDropChangedConstraints += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                            sql += @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD\\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2MYSQL).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                    }
                }
            }
            // Unlike MSSQL2MYSQL, this builder adds no final line break and does not reset an
            // empty result beyond the column check.
            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;
        }

        /// <summary>
        /// Oracle-to-Oracle alter script with the same grouping as MSSQL2ORACLE. Tab-prefixed ADD
        /// and MODIFY column lists are followed by constraint statements, and DEFAULT constraints
        /// are skipped.
        /// </summary>
        public string SQLAlterORACLE2ORACLE()
        {
            bool bGenerated = false;
            string sql = "";

            string sqlAlterColumn = "\\cf3 ALTER TABLE \\cf0 \"" + _name + "\" ";
            string sqlDropChangedConstraints = string.Empty;
            string sqlDropChangedForeignKeyConstraints = string.Empty;

            string sqlAdd = string.Empty;
            string sqlModify = string.Empty;

            int index = 0;
            int addIndex = 0;
            int modifyIndex = 0;
            string addColumns = string.Empty;
            string modifyColumns = string.Empty;

            foreach (Column tc in _columns)
            {
                bool bExecute = false;
                if (tc.Compared == ComparedEnum.New)
                {
                    addIndex++;
                    // The second and later columns of each group get a tab so they line up under
                    // the first one inside the parentheses.
                    string strTab = addIndex > 1 ? "\t" : string.Empty;
                    addColumns = addColumns + strTab + tc.SQLScript(ScriptMode.ORACLE2ORACLE) + ",\\par";
                    bExecute = true;
                }
                else if (tc.Compared == ComparedEnum.Modified)
                {
                    modifyIndex++;
                    string strTab = modifyIndex > 1 ? "\t" : string.Empty;
                    modifyColumns = modifyColumns + strTab + tc.SQLScript(ScriptMode.ORACLE2ORACLE) + ",\\par";
                    bExecute = true;

                }
                if (bExecute)
                {
                    bGenerated = true;
                }
                index++;
            }
            if (!bGenerated)
            {
                sql = string.Empty;
            }
            else
            {
                // Each group is trimmed of its trailing ",\par" and wrapped in parentheses only if
                // it has at least one column.
                if (addIndex > 0)
                {
                    addColumns = addColumns.TrimEnd((",\\par").ToCharArray());
                    sqlAdd = sqlAlterColumn + " \\cf3 ADD \\cf0\\par\t (" + addColumns + "); \\par\\par";
                }
                if (modifyIndex > 0)
                {
                    modifyColumns = modifyColumns.TrimEnd((",\\par").ToCharArray());
                    sqlModify = sqlAlterColumn + " \\cf3 MODIFY \\cf0\\par\t (" + modifyColumns + "); \\par\\par";
                }
                sql = sqlAdd + sqlModify;
            }

            foreach (Constraint constraint in _constraints)
            {

                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    if (constraint.Compared == ComparedEnum.New)
                    {
                        _sqlForeignKeys += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                    }
                    else if (constraint.Compared == ComparedEnum.Modified)
                    {
                        _sqlForeignKeys += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        sqlDropChangedForeignKeyConstraints += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + "; \\par ";
                    }
                }
                else
                {
                    if (constraint.Type != ConstraintType.DEFAULT)
                    {
                        if (constraint.Compared == ComparedEnum.New)
                        {
                            sql += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD \\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                        else if (constraint.Compared == ComparedEnum.Modified)
                        {
                            // The drop uses the double-quoted constraint name, and the re-add in
                            // the returned script must run after it.
                            sqlDropChangedConstraints += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 \"" + constraint.Name + "\"; \\par ";
                            sql += "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD\\cf0\\par " + constraint.SQLScript(ScriptMode.ORACLE2ORACLE).Trim((",\t\\par").ToCharArray()) + "; \\par";
                        }
                    }
                }
            }
            _sqlDropChangedConstraints += sqlDropChangedConstraints;
            _sqlDropChangedForeignKeyConstraints += sqlDropChangedForeignKeyConstraints;
            return sql;
        }


        #endregion
        #region-- 获取数据表删除 SQL脚本 --
        /// <summary>
        /// Returns the DROP TABLE statement, ended by GO. The drop of all this table's foreign keys
        /// is placed separately in _sqlForeignKeys, replacing whatever the field held.
        /// </summary>
        public string SQLDropMSSQL2MSSQL()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    // Foreign-key names are joined with commas into one list. Names FK_a and FK_b
                    // give "FK_a,FK_b," before trimming.
                    _sqlForeignKeys = _sqlForeignKeys + constraint.Name + ",";
                }
            }
            // Trim removes commas from both ends, so "FK_a,FK_b," becomes "FK_a,FK_b". A table
            // with no foreign keys leaves "", and no ALTER statement is built.
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                // All foreign keys are dropped in one DROP CONSTRAINT statement using the
                // comma-joined list.
                _sqlForeignKeys = @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            // Only the DROP TABLE text is returned. The foreign-key drop has to be read from
            // SQLForeignKeysScript after this call.
            return @"\cf3 DROP TABLE \cf0 [" + this.Schema + "].[" + Name + "]; \\par \\par GO \\par ";
        }

        /// <summary>
        /// MySQL variant: backtick-quoted names, the comma-joined foreign-key list in a single DROP
        /// CONSTRAINT statement, and no GO.
        /// </summary>
        public string SQLDropMSSQL2MYSQL()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    _sqlForeignKeys = _sqlForeignKeys + constraint.Name + ",";
                }
            }
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys = @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            return @"\cf3 DROP TABLE \cf0 `" + Name + "`; \\par";
        }

        /// <summary>
        /// SQL Server variant for a MySQL source. It writes a literal [dbo] schema instead of the
        /// Schema property and ends the DROP TABLE with GO.
        /// </summary>
        public string SQLDropMYSQL2MSSQL()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    _sqlForeignKeys = _sqlForeignKeys + constraint.Name + ",";
                }
            }
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys = @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            return @"\cf3 DROP TABLE \cf0 [dbo].[" + Name + "]; \\par \\par GO \\par";
        }

        /// <summary>
        /// MySQL-to-MySQL variant with the same single-statement foreign-key drop and no GO.
        /// </summary>
        public string SQLDropMYSQL2MYSQL()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    _sqlForeignKeys = _sqlForeignKeys + constraint.Name + ",";
                }
            }
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys = @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            return @"\cf3 DROP TABLE \cf0 `" + Name + "`; \\par";
        }
        /// <summary>
        /// Oracle variant. Each foreign-key name is prefixed with CONSTRAINT, so FK_a and FK_b give
        /// ALTER TABLE "T" DROP CONSTRAINT FK_a,CONSTRAINT FK_b;.
        /// </summary>
        public string SQLDropMSSQL2ORACLE()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    _sqlForeignKeys = _sqlForeignKeys + "\\cf3 CONSTRAINT \\cf0 " + constraint.Name + ",";
                }
            }
            // The comma trim removes only commas, so the CONSTRAINT prefix with its RTF colour
            // words stays on every name.
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys = "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            return "\\cf3 DROP TABLE \\cf0 \"" + Name + "\"; \\par";
        }
        /// <summary>
        /// Same as the MSSQL2ORACLE drop: one DROP clause listing every foreign key with a
        /// CONSTRAINT prefix, and a double-quoted DROP TABLE.
        /// </summary>
        public string SQLDropMYSQL2ORACLE()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    _sqlForeignKeys = _sqlForeignKeys + "\\cf3 CONSTRAINT \\cf0 " + constraint.Name + ",";

                }
            }
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys = "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            return "\\cf3 DROP TABLE \\cf0 \"" + Name + "\"; \\par";
        }
        /// <summary>
        /// SQL Server variant for an Oracle source, with a literal [dbo] schema and a trailing GO.
        /// </summary>
        public string SQLDropORACLE2MSSQL()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    _sqlForeignKeys = _sqlForeignKeys + constraint.Name + ",";
                }
            }
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys = @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            return @"\cf3 DROP TABLE \cf0 [dbo].[" + Name + "]; \\par \\par GO \\par";
        }
        /// <summary>
        /// MySQL variant for an Oracle source, with backtick quoting and no GO.
        /// </summary>
        public string SQLDropORACLE2MYSQL()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    _sqlForeignKeys = _sqlForeignKeys + constraint.Name + ",";
                }
            }
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys = @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP CONSTRAINT \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            return @"\cf3 DROP TABLE \cf0 `" + Name + "`; \\par";
        }
        /// <summary>
        /// Oracle-to-Oracle variant, built the same way as the other Oracle-target drops.
        /// </summary>
        public string SQLDropORACLE2ORACLE()
        {
            _sqlForeignKeys = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Type == ConstraintType.FOREIGN_KEY)
                {
                    _sqlForeignKeys = _sqlForeignKeys + "\\cf3 CONSTRAINT \\cf0 " + constraint.Name + ",";
                }
            }
            _sqlForeignKeys = _sqlForeignKeys.Trim((",").ToCharArray());
            if (_sqlForeignKeys != string.Empty)
            {
                _sqlForeignKeys = "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP \\cf0 " + _sqlForeignKeys.TrimEnd(",".ToCharArray()) + "; \\par";
            }
            return "\\cf3 DROP TABLE \\cf0 \"" + Name + "\"; \\par";
        }
        #endregion
        #region-- 获取数据表变动时的变动约束删除SQL脚本 --
        /// <summary>
        /// Overwrites _sqlForeignKeys. Each constraint flagged New gets a DROP CONSTRAINT [name]
        /// statement that uses the Schema property.
        /// </summary>
        public string SQLDropConstraintsMSSQL2MSSQL()
        {
            _sqlForeignKeys = string.Empty;
            string sql = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    // For a Modified constraint, bChanged becomes true as soon as one of its
                    // columns, or for a foreign key one of its referenced columns, is flagged New.
                    bool bChanged = false;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.New)
                        {
                            bChanged = true;
                            break;
                        }

                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn colExtend in constraint.ReferencedColumns)
                        {
                            if (colExtend.Compared == ComparedEnum.New)
                            {
                                bChanged = true;
                                break;
                            }
                        }

                    }
                    if (bChanged)
                    {
                        continue;
                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {
                    // Each New constraint is dropped by bracketed name, whatever its type, and
                    // every statement starts with a line break.
                    _sqlForeignKeys += @"\par \cf3 ALTER TABLE \cf0  [" + this.Schema + "].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 [" + constraint.Name + "]; \\par";
                }

            }
            if (sql != string.Empty)
            {
                sql += @"\par GO \par";
            }
            return sql;
        }

        /// <summary>
        /// Overwrites _sqlForeignKeys with drop statements and returns the text that re-adds
        /// modified foreign keys. New foreign keys and primary keys are dropped with MySQL-specific
        /// syntax.
        /// </summary>
        public string SQLDropConstraintsMSSQL2MYSQL()
        {
            _sqlForeignKeys = string.Empty;
            string constraints = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    // bChanged starts true and is cleared if any column or referenced column is
                    // flagged Modified. Columns [New, New] keep it true, and [New, Modified] clear
                    // it.
                    bool bChanged = true;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.Modified)
                        {
                            bChanged = false;
                            break;
                        }

                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn col in constraint.ReferencedColumns)
                        {
                            if (col.Compared == ComparedEnum.Modified)
                            {
                                bChanged = false;
                                break;
                            }
                        }
                    }
                    if (bChanged)
                    {
                        // Only foreign keys are handled inside this switch. A Modified constraint
                        // of any other type produces no text even when bChanged is true.
                        switch (constraint.Type)
                        {
                            case ConstraintType.FOREIGN_KEY:
                                // The drop uses MySQL's DROP FOREIGN KEY syntax and goes to
                                // _sqlForeignKeys, while the matching ADD CONSTRAINT text builds
                                // up in the returned string.
                                _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP FOREIGN KEY \\cf0 `" + constraint.Name + "` \\par";
                                //存储新建的约束
                                constraints = constraints + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD CONSTRAINT \\cf0 `" + constraint.Name + "` \\cf3 FOREIGN KEY \\cf0 (";
                                // Only columns flagged New are written, each backtick-quoted from
                                // the ConstraintColumn's string conversion. Columns [a New, b
                                // other] give "`a`," and the trim then leaves "`a`".
                                for (int t = 0; t < constraint.Columns.Count; t++)
                                {
                                    if (constraint.Columns[t].Compared == ComparedEnum.New)
                                    {
                                        constraints += "`" + constraint.Columns[t] + "`";
                                    }
                                    if (t != constraint.Columns.Count - 1)
                                    {
                                        constraints += ",";
                                    }
                                }
                                constraints = constraints.TrimEnd(",".ToCharArray());
                                constraints += ") ";
                                // The referenced table is backtick-quoted, and its column list is
                                // built with the same New-only rule as the local columns.
                                constraints = constraints + " \\cf3 REFERENCES \\cf0 `" + constraint.ReferencedTableName + "` (";
                                for (int t = 0; t < constraint.ReferencedColumns.Count; t++)
                                {
                                    if (constraint.ReferencedColumns[t].Compared == ComparedEnum.New)
                                    {
                                        constraints += "`" + constraint.ReferencedColumns[t] + "`";
                                    }
                                    if (t != constraint.ReferencedColumns.Count - 1)
                                    {
                                        constraints += ",";
                                    }
                                }
                                constraints = constraints.TrimEnd(",".ToCharArray());
                                constraints += ") \\par";
                                break;

                        }


                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        // A New foreign key is dropped with DROP FOREIGN KEY and its
                        // backtick-quoted name.
                        _sqlForeignKeys += @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP FOREIGN KEY \\cf0 `" + constraint.Name + "`; \\par";
                    }
                    else if (constraint.Type == ConstraintType.PRIMARY_KEY)
                    {
                        //检查是否含有自增加的PK类型主键
                        string sql = string.Empty;
                        string modifiedColumnScript = string.Empty;
                        foreach (Column column in Columns)
                        {
                            // Extra is compared in lower case, so "AUTO_INCREMENT" and
                            // "auto_increment" both match. Only auto-increment columns that are
                            // part of this primary key are handled.
                            if (column.Extra.ToLower() == "auto_increment")
                            {
                                bool bFound = false;
                                foreach (ConstraintColumn cc in constraint.Columns)
                                {
                                    if (cc.Name == column.Name)
                                    {
                                        bFound = true;
                                        break;
                                    }
                                }
                                if (bFound)
                                {
                                    // MySQL requires an AUTO_INCREMENT column to be indexed. The
                                    // column is therefore re-declared through MODIFY COLUMN with
                                    // the "auto_increment" text removed before the primary key can
                                    // be dropped.
                                    sql = sql + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 MODIFY COLUMN \\cf0 " + column.SQLScript(ScriptMode.MSSQL2MYSQL) + ";";
                                    modifiedColumnScript = modifiedColumnScript + sql.Replace("auto_increment", "");
                                }
                            }
                        }
                        if (modifiedColumnScript != string.Empty)
                        {
                            // The MODIFY statements are placed before DROP PRIMARY KEY, so the
                            // auto-increment attribute is already gone when the key is dropped.
                            _sqlForeignKeys = _sqlForeignKeys + @"\par" + modifiedColumnScript;
                        }
                        _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP PRIMARY KEY;  \\cf0 \\par";
                    }
                }
            }
            return constraints;


        }

        /// <summary>
        /// SQL Server variant. Modified foreign keys are dropped by name and re-added with bracket
        /// quoting and a literal [dbo] schema, New foreign keys and primary keys are dropped by
        /// bracketed name, and GO ends any re-add text.
        /// </summary>
        public string SQLDropConstraintsMYSQL2MSSQL()
        {
            _sqlForeignKeys = string.Empty;
            string sql = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    bool bChanged = true;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.Modified)
                        {
                            bChanged = false;
                            break;
                        }
                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn col in constraint.ReferencedColumns)
                        {
                            if (col.Compared == ComparedEnum.Modified)
                            {
                                bChanged = false;
                                break;
                            }
                        }
                    }

                    if (bChanged)
                    {
                        switch (constraint.Type)
                        {
                            case ConstraintType.FOREIGN_KEY:
                                // SQL Server drops a foreign key with DROP CONSTRAINT, and here
                                // the constraint name is written without brackets.
                                _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + " \\par";

                                //存储新建的约束
                                sql = sql + @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 ADD CONSTRAINT \\cf0 [" + constraint.Name + "] \\cf3 FOREIGN KEY \\cf0 (";
                                for (int t = 0; t < constraint.Columns.Count; t++)
                                {
                                    if (constraint.Columns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "[" + constraint.Columns[t] + "]";
                                    }
                                    if (t != constraint.Columns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") ";
                                // The referenced table name is written unquoted, while the local
                                // and referenced column names are bracketed.
                                sql = sql + " \\cf3 REFERENCES \\cf0 " + constraint.ReferencedTableName + " (";
                                for (int t = 0; t < constraint.ReferencedColumns.Count; t++)
                                {
                                    if (constraint.ReferencedColumns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "[" + constraint.ReferencedColumns[t] + "]";
                                    }
                                    if (t != constraint.ReferencedColumns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") \\par";
                                break;

                        }


                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {

                    // A New foreign key or primary key is dropped by its bracketed name. Other
                    // constraint types flagged New produce nothing in this builder.
                    switch (constraint.Type)
                    {
                        case ConstraintType.FOREIGN_KEY:
                            _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 [" + constraint.Name + "]; \\par";
                            break;
                        case ConstraintType.PRIMARY_KEY:
                            _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 [" + constraint.Name + "]; \\par";
                            break;
                    }
                }

            }
            // GO is appended only when at least one foreign key is re-added, so an empty result
            // stays "".
            if (sql != string.Empty)
            {
                sql += @"\par GO \par";
            }
            return sql;
        }

        /// <summary>
        /// MySQL-to-MySQL variant. It matches MSSQL2MYSQL for modified foreign keys but drops a New
        /// primary key with a plain DROP PRIMARY KEY and no auto-increment handling.
        /// </summary>
        public string SQLDropConstraintsMYSQL2MYSQL()
        {
            _sqlForeignKeys = string.Empty;
            string sql = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    bool bChanged = true;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.Modified)
                        {
                            bChanged = false;
                            break;
                        }
                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn col in constraint.ReferencedColumns)
                        {
                            if (col.Compared == ComparedEnum.Modified)
                            {
                                bChanged = false;
                                break;
                            }
                        }
                    }

                    if (bChanged)
                    {
                        switch (constraint.Type)
                        {
                            case ConstraintType.FOREIGN_KEY:
                                _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP FOREIGN KEY \\cf0 `" + constraint.Name + "` \\par";

                                //存储新建的约束
                                sql = sql + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD CONSTRAINT \\cf0 `" + constraint.Name + "` \\cf3 FOREIGN KEY \\cf0 (";
                                for (int t = 0; t < constraint.Columns.Count; t++)
                                {
                                    if (constraint.Columns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "`" + constraint.Columns[t] + "`";
                                    }
                                    if (t != constraint.Columns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") ";
                                // The referenced table and its New columns are backtick-quoted,
                                // completing the re-add statement for the dropped foreign key.
                                sql = sql + " \\cf3 REFERENCES \\cf0 `" + constraint.ReferencedTableName + "` (";
                                for (int t = 0; t < constraint.ReferencedColumns.Count; t++)
                                {
                                    if (constraint.ReferencedColumns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "`" + constraint.ReferencedColumns[t] + "`";
                                    }
                                    if (t != constraint.ReferencedColumns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") \\par";
                                break;
                        }
                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {

                    switch (constraint.Type)
                    {
                        case ConstraintType.FOREIGN_KEY:
                            _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP FOREIGN KEY \\cf0 `" + constraint.Name + "`; \\par";
                            break;
                        case ConstraintType.PRIMARY_KEY:
                            // The primary key is dropped with MySQL's nameless form.
                            // Auto-increment columns in the key are not modified first in this
                            // builder.
                            _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP PRIMARY KEY;  \\cf0 \\par";
                            break;
                    }
                }

            }
            return sql;
        }

        /// <summary>
        /// Oracle variant. Modified foreign keys are dropped and re-added with double-quoted names,
        /// and every New constraint, whatever its type, is dropped by its double-quoted name.
        /// </summary>
        public string SQLDropConstraintsMSSQL2ORACLE()
        {
            _sqlForeignKeys = string.Empty;
            string sql = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    bool bChanged = true;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.Modified)
                        {
                            bChanged = false;
                            break;
                        }
                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn col in constraint.ReferencedColumns)
                        {
                            if (col.Compared == ComparedEnum.Modified)
                            {
                                bChanged = false;
                                break;
                            }
                        }
                    }
                    if (bChanged)
                    {
                        switch (constraint.Type)
                        {
                            case ConstraintType.FOREIGN_KEY:
                                // The drop statement goes to _sqlForeignKeys and the ADD
                                // CONSTRAINT text to the returned string. The drop has to run
                                // first because both use the same name.
                                _sqlForeignKeys = _sqlForeignKeys + "\\par \\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 \"" + constraint.Name + "\" \\par";
                                //存储新建的外键约束
                                sql = sql + "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD CONSTRAINT \\cf0 \"" + constraint.Name + "\" \\cf3 FOREIGN KEY \\cf0 (";
                                for (int t = 0; t < constraint.Columns.Count; t++)
                                {
                                    if (constraint.Columns[t].Compared == ComparedEnum.New)
                                    {
                                        // Local columns flagged New are double-quoted, and the
                                        // comma trim below removes any trailing separators.
                                        sql += "\"" + constraint.Columns[t] + "\"";
                                    }
                                    if (t != constraint.Columns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") ";
                                sql = sql + " \\cf3 REFERENCES \\cf0 \"" + constraint.ReferencedTableName + "\" (";
                                for (int t = 0; t < constraint.ReferencedColumns.Count; t++)
                                {
                                    if (constraint.ReferencedColumns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "\"" + constraint.ReferencedColumns[t] + "\"";
                                    }
                                    if (t != constraint.ReferencedColumns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") \\par";
                                break;

                        }
                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {
                    // Each New constraint gets its own DROP CONSTRAINT statement using its
                    // double-quoted name.
                    _sqlForeignKeys = _sqlForeignKeys + "\\par \\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 \"" + constraint.Name + "\"; \\par";
                }

            }
            return sql;
        }

        /// <summary>
        /// Oracle-target variant for a MySQL source, built like MSSQL2ORACLE: modified foreign keys
        /// are dropped and re-added, and New constraints are dropped by name.
        /// </summary>
        public string SQLDropConstraintsMYSQL2ORACLE()
        {
            _sqlForeignKeys = string.Empty;
            string sql = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    bool bChanged = true;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.Modified)
                        {
                            bChanged = false;
                            break;
                        }
                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn col in constraint.ReferencedColumns)
                        {
                            if (col.Compared == ComparedEnum.Modified)
                            {
                                bChanged = false;
                                break;
                            }
                        }
                    }
                    if (bChanged)
                    {
                        switch (constraint.Type)
                        {
                            case ConstraintType.FOREIGN_KEY:
                                // The drop and the re-add both use the double-quoted constraint
                                // name, so the drop from _sqlForeignKeys must be executed before
                                // the returned text.
                                _sqlForeignKeys = _sqlForeignKeys + "\\par \\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 \"" + constraint.Name + "\" \\par";

                                //存储新建的约束
                                sql = sql + "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD CONSTRAINT \\cf0 \"" + constraint.Name + "\" \\cf3 FOREIGN KEY \\cf0 (";
                                for (int t = 0; t < constraint.Columns.Count; t++)
                                {
                                    if (constraint.Columns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "`" + constraint.Columns[t] + "`";
                                    }
                                    if (t != constraint.Columns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") ";
                                sql = sql + " \\cf3 REFERENCES \\cf0 \"" + constraint.ReferencedTableName + "\" (";
                                for (int t = 0; t < constraint.ReferencedColumns.Count; t++)
                                {
                                    if (constraint.ReferencedColumns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "`" + constraint.ReferencedColumns[t] + "`";
                                    }
                                    if (t != constraint.ReferencedColumns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") \\par";
                                break;

                        }
                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {
                    // Every New constraint, of any type, gets a DROP CONSTRAINT statement here.
                    _sqlForeignKeys = _sqlForeignKeys + "\\par \\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 \"" + constraint.Name + "\"; \\par";
                }
            }
            return sql;
        }

        /// <summary>
        /// SQL Server variant for an Oracle source. The Modified foreign-key branch uses the Schema
        /// property, and the New branch writes [dbo] literally.
        /// </summary>
        public string SQLDropConstraintsORACLE2MSSQL()
        {
            _sqlForeignKeys = string.Empty;
            string sql = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    bool bChanged = true;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.Modified)
                        {
                            bChanged = false;
                            break;
                        }
                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn col in constraint.ReferencedColumns)
                        {
                            if (col.Compared == ComparedEnum.Modified)
                            {
                                bChanged = false;
                                break;
                            }
                        }
                    }
                    if (bChanged)
                    {
                        switch (constraint.Type)
                        {
                            case ConstraintType.FOREIGN_KEY:
                                // The modified foreign key is dropped by its unbracketed name, and
                                // the re-add below uses the bracketed name.
                                _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 " + constraint.Name + " \\par";

                                //存储新建的约束
                                sql = sql + @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] " + @"\cf3 ADD CONSTRAINT \cf0 [" + constraint.Name + "] " + @"\cf3 FOREIGN KEY \cf0 (";
                                for (int t = 0; t < constraint.Columns.Count; t++)
                                {
                                    if (constraint.Columns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "[" + constraint.Columns[t] + "]";
                                    }
                                    if (t != constraint.Columns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") ";
                                // The referenced table name is not bracketed, while its New
                                // columns are.
                                sql = sql + @" \cf3 REFERENCES \cf0 " + constraint.ReferencedTableName + " (";
                                for (int t = 0; t < constraint.ReferencedColumns.Count; t++)
                                {
                                    if (constraint.ReferencedColumns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "[" + constraint.ReferencedColumns[t] + "]";
                                    }
                                    if (t != constraint.ReferencedColumns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += @") \par";
                                break;

                        }
                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {
                    // New foreign keys and primary keys are dropped by bracketed name. Other New
                    // constraint types produce nothing here.
                    switch (constraint.Type)
                    {
                        case ConstraintType.FOREIGN_KEY:
                            _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 [" + constraint.Name + "]; \\par";
                            break;
                        case ConstraintType.PRIMARY_KEY:
                            _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP CONSTRAINT \\cf0 [" + constraint.Name + "]; \\par";
                            break;
                    }
                }
            }
            // GO is appended only when re-add text exists.
            if (sql != string.Empty)
            {
                sql += @"\par GO \par";
            }
            return sql;
        }

        /// <summary>
        /// MySQL variant for an Oracle source. It handles modified foreign keys like the other
        /// MySQL targets and runs the auto-increment handling before dropping a New primary key.
        /// </summary>
        public string SQLDropConstraintsORACLE2MYSQL()
        {
            _sqlForeignKeys = string.Empty;
            string sql = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    bool bChanged = true;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.Modified)
                        {
                            bChanged = false;
                            break;
                        }
                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn col in constraint.ReferencedColumns)
                        {
                            if (col.Compared == ComparedEnum.Modified)
                            {
                                bChanged = false;
                                break;
                            }
                        }
                    }
                    if (bChanged)
                    {
                        switch (constraint.Type)
                        {
                            case ConstraintType.FOREIGN_KEY:
                                // The foreign-key drop uses MySQL's DROP FOREIGN KEY with a
                                // backtick-quoted name.
                                _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP FOREIGN KEY \\cf0 `" + constraint.Name + "` \\par";

                                //存储新建的约束
                                sql = sql + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 ADD CONSTRAINT \\cf0 `" + constraint.Name + "` \\cf3 FOREIGN KEY \\cf0 (";
                                for (int t = 0; t < constraint.Columns.Count; t++)
                                {
                                    if (constraint.Columns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "`" + constraint.Columns[t] + "`";
                                    }
                                    if (t != constraint.Columns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") ";
                                sql = sql + " \\cf3 REFERENCES \\cf0 `" + constraint.ReferencedTableName + "` (";
                                for (int t = 0; t < constraint.ReferencedColumns.Count; t++)
                                {
                                    if (constraint.ReferencedColumns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "`" + constraint.ReferencedColumns[t] + "`";
                                    }
                                    if (t != constraint.ReferencedColumns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") \\par";
                                break;

                        }
                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {

                    switch (constraint.Type)
                    {
                        case ConstraintType.FOREIGN_KEY:
                            _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP FOREIGN KEY \\cf0 `" + constraint.Name + "`; \\par";
                            break;
                        case ConstraintType.PRIMARY_KEY:
                            //检查是否含有自增加的PK类型主键
                            string columnScript = string.Empty;
                            string modifiedColumnScript = string.Empty;
                            foreach (Column column in Columns)
                            {
                                // As in the MSSQL2MYSQL builder, only auto-increment columns that
                                // belong to this primary key are re-declared without
                                // "auto_increment" before the key is dropped.
                                if (column.Extra.ToLower() == "auto_increment")
                                {
                                    bool bFound = false;
                                    foreach (ConstraintColumn cc in constraint.Columns)
                                    {
                                        if (cc.Name == column.Name)
                                        {
                                            bFound = true;
                                            break;
                                        }
                                    }
                                    if (bFound)
                                    {
                                        columnScript = columnScript + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 MODIFY COLUMN \\cf0 " + column.SQLScript(ScriptMode.MSSQL2MYSQL) + ";";
                                        modifiedColumnScript = modifiedColumnScript + columnScript.Replace("auto_increment", "");
                                    }
                                }
                            }
                            if (modifiedColumnScript != string.Empty)
                            {
                                // The column modifications are written ahead of DROP PRIMARY KEY
                                // so MySQL accepts the key removal.
                                _sqlForeignKeys = _sqlForeignKeys + @"\par" + modifiedColumnScript;
                            }
                            _sqlForeignKeys = _sqlForeignKeys + @"\par \cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP PRIMARY KEY;  \\cf0 \\par";
                            break;
                    }
                }

            }
            return sql;
        }
        /// <summary>
        /// Private, so it is reached only through SQLDropConstraints with ORACLE2ORACLE. It has the
        /// same routing as the other Oracle-target builders.
        /// </summary>
        private string SQLDropConstraintsORACLE2ORACLE()
        {

            _sqlForeignKeys = string.Empty;
            string sql = string.Empty;
            foreach (Constraint constraint in _constraints)
            {
                if (constraint.Compared == ComparedEnum.Modified)
                {
                    bool bChanged = true;
                    foreach (ConstraintColumn col in constraint.Columns)
                    {
                        if (col.Compared == ComparedEnum.Modified)
                        {
                            bChanged = false;
                            break;
                        }
                    }
                    if (constraint.Type == ConstraintType.FOREIGN_KEY)
                    {
                        foreach (ConstraintColumn col in constraint.ReferencedColumns)
                        {
                            if (col.Compared == ComparedEnum.Modified)
                            {
                                bChanged = false;
                                break;
                            }
                        }
                    }
                    if (bChanged)
                    {
                        switch (constraint.Type)
                        {
                            case ConstraintType.FOREIGN_KEY:
                                // The drop goes to _sqlForeignKeys and the re-add, which uses the
                                // same quoted name, goes to the returned string.
                                _sqlForeignKeys = _sqlForeignKeys + "\\par \\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 \"" + constraint.Name + "\" \\par";

                                //存储新建的约束
                                sql = sql + "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 ADD CONSTRAINT \\cf0 \"" + constraint.Name + "\" \\cf3 FOREIGN KEY \\cf0 (";
                                for (int t = 0; t < constraint.Columns.Count; t++)
                                {
                                    if (constraint.Columns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "`" + constraint.Columns[t] + "`";
                                    }
                                    if (t != constraint.Columns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") ";
                                sql = sql + " \\cf3 REFERENCES \\cf0 \"" + constraint.ReferencedTableName + "\" (";
                                for (int t = 0; t < constraint.ReferencedColumns.Count; t++)
                                {
                                    if (constraint.ReferencedColumns[t].Compared == ComparedEnum.New)
                                    {
                                        sql += "`" + constraint.ReferencedColumns[t] + "`";
                                    }
                                    if (t != constraint.ReferencedColumns.Count - 1)
                                    {
                                        sql += ",";
                                    }
                                }
                                sql = sql.TrimEnd(",".ToCharArray());
                                sql += ") \\par";
                                break;

                        }
                    }
                }
                else if (constraint.Compared == ComparedEnum.New)
                {
                    // Each New constraint is dropped by its double-quoted name, whatever its type.
                    _sqlForeignKeys = _sqlForeignKeys + "\\par \\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP CONSTRAINT \\cf0 \"" + constraint.Name + "\"; \\par";
                }
            }
            return sql;
        }
        #endregion
        #region-- 获取数据表变动时需删除的字段SQL脚本 --
        /// <summary>
        /// Writes one DROP COLUMN statement per column flagged New, using the Schema property. Two
        /// New columns give two statements, and a table without New columns gives "".
        /// </summary>
        public string SQLDropColumnsMSSQL2MSSQL()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + @"\cf3 ALTER TABLE \cf0 [" + this.Schema + "].[" + Name + "] \\cf3 DROP COLUMN \\cf0 [" + tc.Name + "]; \\par ";
                }
            }
            return sql;
        }

        /// <summary>
        /// MySQL form: a backtick-quoted table and column in each statement, one statement per New
        /// column.
        /// </summary>
        public string SQLDropColumnsMSSQL2MYSQL()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP COLUMN \\cf0 `" + tc.Name + "`; \\par ";
                }
            }
            return sql;
        }

        /// <summary>
        /// SQL Server form for a MySQL source, with a literal [dbo] schema.
        /// </summary>
        public string SQLDropColumnsMYSQL2MSSQL()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP COLUMN \\cf0 [" + tc.Name + "]; \\par ";
                }
            }
            return sql;
        }

        /// <summary>
        /// MySQL-to-MySQL form, identical in shape to the MSSQL2MYSQL builder.
        /// </summary>
        public string SQLDropColumnsMYSQL2MYSQL()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP COLUMN \\cf0 `" + tc.Name + "`; \\par ";
                }
            }
            return sql;
        }
        /// <summary>
        /// Oracle form with double-quoted table and column names, one statement per New column.
        /// </summary>
        public string SQLDropColumnsMSSQL2ORACLE()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP COLUMN \\cf0 \"" + tc.Name + "\"; \\par ";
                }
            }
            return sql;
        }
        /// <summary>
        /// Same Oracle form as the MSSQL2ORACLE builder.
        /// </summary>
        public string SQLDropColumnsMYSQL2ORACLE()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP COLUMN \\cf0 \"" + tc.Name + "\"; \\par ";
                }
            }
            return sql;
        }
        /// <summary>
        /// SQL Server form for an Oracle source, with a literal [dbo] schema.
        /// </summary>
        public string SQLDropColumnsORACLE2MSSQL()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + @"\cf3 ALTER TABLE \cf0 [dbo].[" + Name + "] \\cf3 DROP COLUMN \\cf0 [" + tc.Name + "]; \\par ";
                }
            }
            return sql;
        }
        /// <summary>
        /// MySQL form for an Oracle source, with backtick quoting.
        /// </summary>
        public string SQLDropColumnsORACLE2MYSQL()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + @"\cf3 ALTER TABLE \cf0 `" + Name + "` \\cf3 DROP COLUMN \\cf0 `" + tc.Name + "`; \\par ";
                }
            }
            return sql;
        }
        /// <summary>
        /// Private, so it is reached only through SQLDropColumns with ORACLE2ORACLE. It writes one
        /// double-quoted DROP COLUMN statement per New column.
        /// </summary>
        private string SQLDropColumnsORACLE2ORACLE()
        {
            string sql = string.Empty;
            foreach (Column tc in _columns)
            {
                if (tc.Compared == ComparedEnum.New)
                {
                    sql = sql + "\\cf3 ALTER TABLE \\cf0 \"" + Name + "\" \\cf3 DROP COLUMN \\cf0 \"" + tc.Name + "\"; \\par ";
                }
            }
            return sql;
        }
        #endregion


        #region IDbCompare 成员

        /// <summary>
        /// 是否对比，默认都需要对比
        /// </summary>
        [XmlAttribute]
        public bool Compare
        {
            // Written to XML as an attribute. The field initializer makes it true for every new
            // instance until it is set otherwise.
            get { return _compare; }
            set { _compare = value; }
        }
        #endregion
    }
}

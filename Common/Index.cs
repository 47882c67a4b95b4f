/*
 * Holds the metadata of one database index (table, key columns, kind and flags) and turns it into
 * RTF-marked DDL text for nine source-to-target pairs among SQL Server, MySQL and Oracle.
 * SQLScript is the entry point: it picks drop, create or alter, and SQLCreate, SQLAlter and
 * SQLDrop route the ScriptMode to one builder per pair. In the output, \cf3 and \cf0 switch the
 * RTF colour-table entry around keywords and \par ends a paragraph. Primary-key indexes produce no
 * statement: create builders return an empty string there, and drop builders return null.
 */
using System;
using System.Data.SqlClient;
using Common.Collections;

namespace Common
{
	/// <summary>
	/// Besides the name and compared state passed to the base class, every member here except
	/// Compare is marked XmlIgnore, so XML serialization of this type carries only Compare among
	/// the members declared here.
	/// </summary>
	public class Index : SQLObject, ISQLScriptable
	{
		#region Variables

		/// <summary>
		/// Ordered key columns; the builders emit them in this order. Only the public constructors
		/// create it; the private constructor leaves it null, and every builder that loops over it
		/// needs it set.
		/// </summary>
		protected IndexKeyCollection _indexKeys;
		protected string _description;
		protected bool _compare;
		protected string _tableSchema;
		protected string _tableName;
		/// <summary>
		/// Copied verbatim into the text: before INDEX for SQL Server to SQL Server and Oracle to
		/// Oracle, after USING for MySQL to MySQL, and lower-cased in DisplayDescription.
		/// </summary>
		protected string _indexType;
		protected int _indexId;
		protected bool _isPrimaryKey;
		protected bool _isUniqueConstraint;
		protected bool _ignoreDuplicateKeys;
		protected decimal _fillFactor;

		#endregion

		#region Constructors

		private Index() { }

		/// <summary>
		/// Defaults the compared state to New, so SQLScript takes the create path for an index
		/// built this way.
		/// </summary>
		public Index(string name)
			: this(name, ComparedEnum.New)
		{
		}

		public Index(string name, ComparedEnum compared)
			: base(name, compared)
		{
			_indexKeys = new IndexKeyCollection();
		}

		#endregion

		#region Properties

		[System.Xml.Serialization.XmlIgnore]
		public IndexKeyCollection IndexKeys
		{
			get { return _indexKeys; }
			set { _indexKeys = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string TableSchema
		{
			get { return _tableSchema; }
			set { _tableSchema = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string TableName
		{
			get { return _tableName; }
			set { _tableName = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string IndexType
		{
			get { return _indexType; }
			set { _indexType = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public int IndexId
		{
			get { return _indexId; }
			set { _indexId = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string DisplayDescription
		{
			// ToLower is called on IndexType, so it must be set before this is read; e.g. Name
			// "IX_A" and IndexType "CLUSTERED" give "IX_A (clustered)".
			get { return Name + " (" + IndexType.ToLower() + ")"; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool IsPrimaryKey
		{
			get { return _isPrimaryKey; }
			set { _isPrimaryKey = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool IsUniqueConstraint
		{
			get { return _isUniqueConstraint; }
			set { _isUniqueConstraint = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool IgnoreDuplicateKeys
		{
			get { return _ignoreDuplicateKeys; }
			set { _ignoreDuplicateKeys = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public decimal FillFactor
		{
			get { return _fillFactor; }
			set { _fillFactor = value; }
		}

		#endregion

		#region SQL Syntax

		/// <summary>
		/// bNotExistInMaster overrides the compared state and always yields the drop script.
		/// Otherwise only New and Modified produce text; any other state returns the empty string.
		/// </summary>
		public string SQLScript(ScriptMode mode, bool bNotExistInMaster)
		{
			string sql = string.Empty;

			if (bNotExistInMaster)
			{
				sql = SQLDrop(mode);
			}
			else
			{
				switch (_compared)
				{
					case ComparedEnum.New:
						sql = SQLCreate(mode);
						break;
					case ComparedEnum.Modified:
						sql = SQLAlter(mode);
						break;
				}
			}

			return sql;
		}

		public string SQLCreate(ScriptMode mode)
		{
			string sql = string.Empty;

			// A mode matching no case leaves the result as the empty string; the same holds in
			// SQLAlter and SQLDrop.
			switch (mode)
			{
				case ScriptMode.MSSQL2MSSQL:
					sql = SQLCreateMSSQL2MSSQL();
					break;

				case ScriptMode.MSSQL2MYSQL:
					sql = SQLCreateMSSQL2MYSQL();
					break;

				case ScriptMode.MYSQL2MSSQL:
					sql = SQLCreateMYSQL2MSSQL();
					break;

				case ScriptMode.MYSQL2MYSQL:
					sql = SQLCreateMYSQL2MYSQL();
					break;

				case ScriptMode.MSSQL2ORACLE:
					sql = SQLCreateMSSQL2ORACLE();
					break;

				case ScriptMode.MYSQL2ORACLE:
					sql = SQLCreateMYSQL2ORACLE();
					break;

				case ScriptMode.ORACLE2MSSQL:
					sql = SQLCreateORACLE2MSSQL();
					break;

				case ScriptMode.ORACLE2MYSQL:
					sql = SQLCreateORACLE2MYSQL();
					break;

				case ScriptMode.ORACLE2ORACLE:
					sql = SQLCreateORACLE2ORACLE();
					break;
			}

			return sql;
		}

		public string SQLAlter(ScriptMode mode)
		{
			string sql = string.Empty;

			switch (mode)
			{
				case ScriptMode.MSSQL2MSSQL:
					sql = SQLAlterMSSQL2MSSQL();
					break;

				case ScriptMode.MSSQL2MYSQL:
					sql = SQLAlterMSSQL2MYSQL();
					break;

				case ScriptMode.MYSQL2MSSQL:
					sql = SQLAlterMYSQL2MSSQL();
					break;

				case ScriptMode.MYSQL2MYSQL:
					sql = SQLAlterMYSQL2MYSQL();
					break;

				case ScriptMode.MSSQL2ORACLE:
					sql = SQLAlterMSSQL2ORACLE();
					break;

				case ScriptMode.MYSQL2ORACLE:
					sql = SQLAlterMYSQL2ORACLE();
					break;

				case ScriptMode.ORACLE2MSSQL:
					sql = SQLAlterORACLE2MSSQL();
					break;

				case ScriptMode.ORACLE2MYSQL:
					sql = SQLAlterORACLE2MYSQL();
					break;

				case ScriptMode.ORACLE2ORACLE:
					sql = SQLAlterORACLE2ORACLE();
					break;
			}

			return sql;
		}

		public string SQLDrop(ScriptMode mode)
		{
			string sql = string.Empty;

			switch (mode)
			{
				case ScriptMode.MSSQL2MSSQL:
					sql = SQLDropMSSQL2MSSQL();
					break;

				case ScriptMode.MSSQL2MYSQL:
					sql = SQLDropMSSQL2MYSQL();
					break;

				case ScriptMode.MYSQL2MSSQL:
					sql = SQLDropMYSQL2MSSQL();
					break;

				case ScriptMode.MYSQL2MYSQL:
					sql = SQLDropMYSQL2MYSQL();
					break;

				case ScriptMode.MSSQL2ORACLE:
					sql = SQLDropMSSQL2ORACLE();
					break;

				case ScriptMode.MYSQL2ORACLE:
					sql = SQLDropMYSQL2ORACLE();
					break;

				case ScriptMode.ORACLE2MSSQL:
					sql = SQLDropORACLE2MSSQL();
					break;

				case ScriptMode.ORACLE2MYSQL:
					sql = SQLDropORACLE2MYSQL();
					break;

				case ScriptMode.ORACLE2ORACLE:
					sql = SQLDropORACLE2ORACLE();
					break;
			}

			return sql;
		}

		public string SQLCreateMSSQL2MSSQL()
		{
			// Primary keys yield an empty string here, while the drop builders yield null; when
			// the two are joined with +, C# treats null as empty, so an alter for a primary key
			// comes out as "".
			if (IsPrimaryKey)
				return string.Empty;

			// Name, schema and table are wrapped in square brackets but not escaped, so a "]"
			// inside a name ends up in the text unchanged.
			string sql = @"\cf3 CREATE " + IndexType + @" INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableSchema + "].[" + TableName + "](";

			int i = 0;

			// i counts the keys already written, and a separator follows every key but the last:
			// keys a, b, c give "[a], [b], [c]". With no keys the list is just "()".
			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += @"[" + indexKey.Name + "]";

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			// As a verbatim string this is ") \par"; the regular string ") \\par" used in other
			// builders produces the same characters.
			sql +=  @") \par";

			return sql;
		}

		public string SQLCreateMSSQL2MYSQL()
		{
			if (IsPrimaryKey)
				return null;

			// The MySQL target form drops the schema and IndexType and quotes names with
			// backticks; unlike the other create builders it ends without \par.
			string sql = @"\cf3 CREATE INDEX \cf0 `" + Name + @"` \cf3 ON \cf0 `" + TableName + "`(";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += @"`" + indexKey.Name + "`";

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ")";

			return sql;
		}

		public string SQLCreateMYSQL2MSSQL()
		{
			if (IsPrimaryKey)
				return string.Empty;

			string sql = @"\cf3 CREATE INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableName + "](";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += @"[" + indexKey.Name + "]";

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ") \\par";

			return sql;
		}

		public string SQLCreateMYSQL2MYSQL()
		{
			if (IsPrimaryKey)
				return null;

			// IndexType becomes the MySQL index method after USING, and the statement ends with
			// ";" but no \par.
			string sql = @"\cf3 CREATE INDEX \cf0 `" + Name + @"` \cf3 USING " + IndexType + @" ON \cf0 `" + TableName + "`(";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += @"`" + indexKey.Name + "`";

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ");";

			return sql;
		}

		public string SQLAlterMSSQL2MSSQL()
		{
			if (IsPrimaryKey)
				return string.Empty;

			// The alter form for SQL Server reissues CREATE with DROP_EXISTING = ON, which makes
			// the server replace the existing index of that name in one statement instead of a
			// separate DROP. Key names here are appended without brackets.
			string sql = @"\cf3 CREATE " + IndexType + @" INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableSchema + "].[" + TableName + "](";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += indexKey.Name;

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ") \\cf3 WITH \\cf0 ( \\cf3 DROP_EXISTING \\cf0 = \\cf3 ON \\cf0 )" + @" \par";

			return sql;
		}

		public string SQLAlterMSSQL2MYSQL()
		{
			// Alter for a MySQL target is a drop followed by a create; both parts come from the
			// MySQL-target builders.
			string sql = SQLDropMSSQL2MYSQL();
			sql += SQLCreateMSSQL2MYSQL();

			return sql;
		}

		public string SQLAlterMYSQL2MSSQL()
		{
			if (IsPrimaryKey)
				return string.Empty;

			string sql = @"\cf3 CREATE INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableName + "](";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += @"[" + indexKey.Name + "]";

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ") \\cf3 WITH \\cf0 ( \\cf3 DROP_EXISTING \\cf0 = \\cf3 ON \\cf0 )";

			return sql;
		}

		public string SQLAlterMYSQL2MYSQL()
		{
			string sql = SQLDropMYSQL2MYSQL();
			sql += SQLCreateMYSQL2MYSQL();

			return sql;
		}

		public string SQLDropMSSQL2MSSQL()
		{
			if (IsPrimaryKey)
				return null;

			// The SQL Server target drop names the table with its schema; the MySQL-source and
			// Oracle-source variants use only TableName.
			string sql = @"\cf3 DROP INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableSchema + "].[" + TableName + @"]\par";

			return sql;
		}

		public string SQLDropMSSQL2MYSQL()
		{
			// Same text as the MySQL to MySQL drop, since the target dialect alone decides the
			// syntax.
			return SQLDropMYSQL2MYSQL();
		}

		public string SQLDropMYSQL2MSSQL()
		{
			if (IsPrimaryKey)
				return null;

			string sql = @"\cf3 DROP INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableName + @"]\par";

			return sql;
		}

		public string SQLDropMYSQL2MYSQL()
		{
			if (IsPrimaryKey)
				return null;

			string sql = @"\cf3 DROP INDEX \cf0 `" + Name + @"` \cf3 ON \cf0 `" + TableName + @"`;\par";

			return sql;
		}

		public string SQLCreateMSSQL2ORACLE()
		{
			if (IsPrimaryKey)
				return string.Empty;

			// Oracle names are left unquoted, so they are passed through in whatever case they
			// already have. The source's index kind has no Oracle form and is left out.
			string sql = @"\cf3 CREATE INDEX \cf0 " + Name + @" \cf3 ON \cf0 " + TableName + "(";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += indexKey.Name;

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ") \\par";

			return sql;
		}

		public string SQLCreateMYSQL2ORACLE()
		{
			if (IsPrimaryKey)
				return string.Empty;

			// The MySQL index method has no Oracle form and is left out.
			string sql = @"\cf3 CREATE INDEX \cf0 " + Name + @" \cf3 ON \cf0 " + TableName + "(";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += indexKey.Name;

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ") \\par";

			return sql;
		}

		public string SQLCreateORACLE2MSSQL()
		{
			if (IsPrimaryKey)
				return string.Empty;

			// Oracle-source names are put in brackets with no schema part, and IndexType is not
			// used.
			string sql = @"\cf3 CREATE INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableName + "](";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += @"[" + indexKey.Name + "]";

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ") \\par";

			return sql;
		}

		public string SQLCreateORACLE2MYSQL()
		{
			if (IsPrimaryKey)
				return null;

			string sql = @"\cf3 CREATE INDEX \cf0 `" + Name + @"` \cf3 ON \cf0 `" + TableName + "`(";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += @"`" + indexKey.Name + "`";

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ")";

			return sql;
		}

		public string SQLAlterMSSQL2ORACLE()
		{
			// Drop then create; the drop goes through the Oracle to Oracle builder, which for a
			// primary key returns null, and null plus the empty create text gives "".
			string sql = SQLDropMSSQL2ORACLE();
			sql += SQLCreateMSSQL2ORACLE();

			return sql;
		}

		public string SQLAlterMYSQL2ORACLE()
		{
			string sql = SQLDropMYSQL2ORACLE();
			sql += SQLCreateMYSQL2ORACLE();

			return sql;
		}

		/// <summary>
		/// Like the other SQL Server target alters, this replaces the index through DROP_EXISTING
		/// rather than a separate drop.
		/// </summary>
		public string SQLAlterORACLE2MSSQL()
		{
			if (IsPrimaryKey)
				return string.Empty;

			string sql = @"\cf3 CREATE INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableName + "](";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += @"[" + indexKey.Name + "]";

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ") \\cf3 WITH \\cf0 ( \\cf3 DROP_EXISTING \\cf0 = \\cf3 ON \\cf0 )";

			return sql;
		}

		public string SQLAlterORACLE2MYSQL()
		{
			string sql = SQLDropORACLE2MYSQL();
			sql += SQLCreateORACLE2MYSQL();

			return sql;
		}

		public string SQLDropMSSQL2ORACLE()
		{
			// Every Oracle-target drop shares this one form, because the text depends only on the
			// target.
			return SQLDropORACLE2ORACLE();
		}

		public string SQLDropMYSQL2ORACLE()
		{
			return SQLDropORACLE2ORACLE();
		}

		public string SQLDropORACLE2MSSQL()
		{
			if (IsPrimaryKey)
				return null;

			string sql = @"\cf3 DROP INDEX \cf0 [" + Name + @"] \cf3 ON \cf0 [" + TableName + @"]\par";

			return sql;
		}

		public string SQLDropORACLE2MYSQL()
		{
			if (IsPrimaryKey)
				return null;

			string sql = @"\cf3 DROP INDEX \cf0 `" + Name + @"` \cf3 ON \cf0 `" + TableName + @"`;\par";

			return sql;
		}

		public string SQLCreateORACLE2ORACLE()
		{
			if (IsPrimaryKey)
				return string.Empty;

			// Oracle to Oracle is the only Oracle-target create that keeps IndexType, copied
			// verbatim before INDEX; names stay unquoted.
			string sql = @"\cf3 CREATE " + IndexType + @" INDEX \cf0 " + Name + @" \cf3 ON \cf0 " + TableName + "(";

			int i = 0;

			foreach (IndexKey indexKey in IndexKeys)
			{
				i++;

				sql += indexKey.Name;

				if (i < IndexKeys.Count)
				{
					sql += ", ";
				}
			}

			sql += ") \\par";

			return sql;
		}

		public string SQLAlterORACLE2ORACLE()
		{
			// Returns no text at all, so a Modified index scripted in ORACLE2ORACLE mode yields an
			// empty script.
			return string.Empty;
		}

		public string SQLDropORACLE2ORACLE()
		{
			if (IsPrimaryKey)
				return null;

			// Oracle's DROP INDEX takes only the index name, with no ON clause for the table.
			string sql = @"\cf3 DROP INDEX \cf0 " + Name + @";\par";

			return sql;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The only property here that is serialized, written as an XML attribute.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute]
		public bool Compare
		{
			get { return _compare; }
			set { _compare = value; }
		}

		#endregion
	}
}

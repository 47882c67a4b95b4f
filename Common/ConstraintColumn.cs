/*
 * A constraint column: name and comparison state live in the SQLObject base, and it adds three
 * settable values (position, check clause, column type).
 */
namespace Common
{
	public class ConstraintColumn : SQLObject, IConstraintColumn
	{
		private ConstraintColumn() {}

		public ConstraintColumn(string name) : base(name)
		{
		}
		public ConstraintColumn(string name, ComparedEnum compared) : base(name, compared)
		{
		}
		
		/// <summary>
		/// Stored as given with no range check, so zero or negative positions are accepted.
		/// </summary>
		private int _ordinalPosition;
		public int OrdinalPosition
		{
			get
			{
				return _ordinalPosition;
			}
			set
			{
				_ordinalPosition = value;
			}
		}

		private string _checkClause;
		public string CheckClause
		{
			get
			{
				return _checkClause;
			}
			set
			{
				_checkClause = value;
			}
		}

		private string _columnType;
		public string ColumnType
		{
			get
			{
				return _columnType;
			}
			set
			{
				_columnType = value;
			}
		}
	}
}

/*
 * Contract for a compared view with definition, check option and updatability, all as strings.
 */
namespace Common
{
	public interface IView:IDbCompare
	{
		string Schema
		{
			get;
			set;
		}

        string Definition
		{
			get;
			set;
		}

		string CheckOption
		{
			get;
			set;
		}

		string IsUpdatable
		{
			get;
			set;
		}
	}
}

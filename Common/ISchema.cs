/*
 * Contract for a compared schema with a settable owner name.
 */
namespace Common
{
	public interface ISchema : IDbCompare
	{
		string SchemaOwner
		{
			get;
			set;
		}
	}
}

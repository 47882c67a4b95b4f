/*
 * Contract for a compared trigger. Its Definition is read-only.
 */
namespace Common
{
	public interface ITrigger:IDbCompare
	{
		string Schema
		{
			get;
			set;
		}

		string TableName
		{
			get;
			set;
		}

		string Definition
		{
			get;
		}
        /// <summary>
        /// Trigger body without Definition 
        /// </summary>
        string Body
        {
            set;
        }

        /// <summary>
        /// Write-only, like Body, so callers can set it but not read it back here.
        /// </summary>
        string Description
		{
            set;
		}

	}
}

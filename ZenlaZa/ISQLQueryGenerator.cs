using System.Collections.Generic;
using Common;

namespace ZenlaZa
{
	/// <summary>
    /// Interface to act as base for queries generators of all kind of databases.
	/// </summary>
	public interface ISQLQueryGenerator
	{
        /// <summary>
        /// Returns set of queries based on the list of tables passed as parameter.
        /// </summary>
        /// <param name="listTables">Tables to be included in the queries for compare</param>
        /// <returns></returns>
        List<DataCompareQuery> GenerateQueries(List<DataCompareTable> listTables);
	}
}

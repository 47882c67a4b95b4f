using System.Data;

namespace ZenlaZa
{/// <summary>
/// Interface for executing sql queries on all kind of database
/// </summary>
    public interface ISQLExecute
    {
        /// <summary>
        /// Executes sql queries without returning any output
        /// </summary>
        void Execute();
        /// <summary>
        /// Executes sql queries and returns resultant data
        /// </summary>
        /// <returns></returns>
        DataSet DataExecute();
        /// <summary>
        /// Excutes queries to perform search and return rsultants in dataset object
        /// </summary>
        /// <returns></returns>
        DataSet DataSearchExecute();
        /// <summary>
        /// Executes this method in case bulk execution if required.
        /// </summary>
        void BulkExecute();
    }
}

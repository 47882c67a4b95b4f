/*
 * Contract that builds SQL text from a DataRow. It has one create and one alter method each for
 * tables, stored procedures, functions and triggers.
 */
using System.Data;

namespace WindowsApplication2
{
	public interface ISQLScript
	{
        string CreateTable(DataRow dr);

        string AlterTable(DataRow dr);

        string CreateStoredProcedure(DataRow dr);

        string AlterStoredProcedure(DataRow dr);

        string CreateFunction(DataRow dr);

        string AlterFunction(DataRow dr);

        string CreateTrigger(DataRow dr);

        string AlterTrigger(DataRow dr);
	}
}

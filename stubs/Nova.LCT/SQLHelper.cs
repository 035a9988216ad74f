// Stand-in for the LED monitor's alarm database helper (SQL Server through
// Nova.LCT.GigabitSystem.SQLHelper; not available). No database server is here: a query returns a
// data set with no tables.
using System.Data;
using System.Data.SqlClient;

namespace Nova.LCT.GigabitSystem
{
    public static class SQLHelper
    {
        public static DataSet ExecuteDataSet(string procedureName, SqlParameter[] parameters)
        {
            return new DataSet();
        }
    }
}

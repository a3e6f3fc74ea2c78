/*
 * Runs stored procedures on the connection string named strcon, opening a new SqlConnection for
 * each call. The reader overloads return a reader opened with CommandBehavior.CloseConnection, so
 * the caller owns the connection until it closes the reader, which the providers do in finally
 * blocks. ExecStoredProc_Scalar closes its own connection and returns the first column of the
 * first row as an int.
 */
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace TelnoFen.PhoneBook.DataAccessLayer
{
    public class SqlHelper{

       public  SqlHelper(){}//construct
        
       /// <summary>
       /// Looked up from configuration on every call; throws when there is no strcon entry.
       /// </summary>
       public static string ConnectionString{
          get{
            if(null==ConfigurationManager.ConnectionStrings["strcon"])
                    throw new System.Exception("There are no connections string on the configuration with the name [strcon], add it first.");

             // ConnectionStringSettings.ToString returns its ConnectionString value.
             return ConfigurationManager.ConnectionStrings["strcon"].ToString();//just streamline the code!
          }
       }
       
       /// <summary>
       /// Executes SQL's Stored procedure by assigning its name and parametes
       /// </summary>
       /// <param name="spName"></param>
       /// <param name="commandParameters"></param>
       /// <returns></returns>
       public static IDataReader ExecStoredProc(string spName, params SqlParameter[] commandParameters)
       {
            SqlConnection cnn = new SqlConnection(ConnectionString);
            IDataReader _reader;

            SqlCommand cmd = new SqlCommand(spName, cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            if (commandParameters != null)
            {
                // An SqlParameter can belong to only one command's collection at a time, so
                // passing the same parameter objects to a second call throws ArgumentException;
                // forcing Input also means output values are never read back.
                foreach (System.Data.SqlClient.SqlParameter p in commandParameters)
                {
                    cmd.Parameters.Add(p);
                    p.Direction = ParameterDirection.Input;
                }
            }

            // A newly created connection starts Closed, so this opens it each time.
            if (cnn.State == ConnectionState.Closed)
                cnn.Open();

            try
            {
                _reader =  cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                cnn.Close();//the reader never got the connection to close
                throw;
            }
            return _reader;
        }

        /// <summary>
        /// Same path as the overload above, for procedures that take no parameters.
        /// </summary>
        public static IDataReader ExecStoredProc(string spName)
        {
            SqlConnection cnn = new SqlConnection(ConnectionString);
            
            IDataReader _reader;
            
            SqlCommand cmd = new SqlCommand(spName, cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            if (cnn.State == ConnectionState.Closed)
                cnn.Open();
            try
            {
                _reader =  cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                cnn.Close();//the reader never got the connection to close
                throw;
            }
            return _reader;
        }

        public static int ExecStoredProc_Scalar(string spName, params SqlParameter[] commandParameters)
        {
            SqlConnection cnn = new SqlConnection(ConnectionString);
            SqlCommand cmd = new SqlCommand(spName, cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            if (commandParameters != null)
            {
                foreach (System.Data.SqlClient.SqlParameter p in commandParameters)
                {
                    cmd.Parameters.Add(p);
                    p.Direction = ParameterDirection.Input;
                }
            }

            if (cnn.State == System.Data.ConnectionState.Closed)
                cnn.Open();

            int rownum;
            try
            {
                object _scalar = cmd.ExecuteScalar();
                // ExecuteScalar gives null when there are no rows, and Convert.ToInt32(null) is 0,
                // so both an empty result and a DBNull first value yield 0; a decimal 42 yields
                // 42, while a non-numeric string throws FormatException.
                rownum = _scalar == System.DBNull.Value ? 0 : System.Convert.ToInt32(_scalar);
            }
            finally
            {
                // Runs even when execution or conversion throws, so the connection is closed
                // before the call returns.
                cnn.Close();
            }
            return rownum;
        }

    }//End Class SqlHelper
}

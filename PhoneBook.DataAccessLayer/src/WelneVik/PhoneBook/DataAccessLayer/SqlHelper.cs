/*
 * Runs stored procedures against the database named by the strcon connection string, returning
 * either an open data reader or a single integer scalar. Each call creates and opens its own
 * connection. The reader calls hand that connection to the reader, so the caller must close the
 * reader to release it; the scalar call closes it itself before returning. The providers use the
 * scalar form for writes and the reader form for queries.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace WelneVik.PhoneBook.DataAccessLayer
{
    public class SqlHelper
    {
        public SqlHelper()
        {
        }


        public static string ConnectionString
        {
            get
            {
                // Checked on every access; a missing strcon entry throws here, before any
                // connection is created.
                if (null == ConfigurationManager.ConnectionStrings["strcon"])
                    throw new Exception("There are no connections string on the configuration with the name [strcon], add it first.");


                return ConfigurationManager.ConnectionStrings["strcon"].ToString();

            }
        }


        public static IDataReader ExecStoredProc(string spName, params SqlParameter[] commandParameters)
        {
            SqlConnection cnn = new SqlConnection(ConnectionString);
            IDataReader rdr;

            SqlCommand cmd = new SqlCommand(spName, cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            if (commandParameters != null)
            {
                foreach (SqlParameter parm in commandParameters)
                {
                    cmd.Parameters.Add(parm);

                    // Any direction the caller set is overwritten with Input; a null params array
                    // adds no parameters.
                    parm.Direction = ParameterDirection.Input;
                }
            }

            // A newly created connection is closed, so this check always opens it.
            if (cnn.State == ConnectionState.Closed)
                cnn.Open();

            try
            {
                // CloseConnection ties the connection to the reader: closing the reader closes the
                // connection.
                rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // the reader never got the connection to close
                cnn.Close();
                throw;
            }
            return rdr;
        }

        /// <summary>
        /// Same as the overload above but with no parameters; a call passing only a name binds
        /// here.
        /// </summary>
        public static IDataReader ExecStoredProc(string spName)
        {
            SqlConnection cnn = new SqlConnection(ConnectionString);
            IDataReader rdr;

            SqlCommand cmd = new SqlCommand(spName, cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            if (cnn.State == ConnectionState.Closed)
                cnn.Open();

            try
            {
                rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // the reader never got the connection to close
                cnn.Close();
                throw;
            }
            return rdr;
        }

        public static int ExecStoredProc_Scalar(string spName, params SqlParameter[] commandParameters)
        {
            SqlConnection cnn = new SqlConnection(ConnectionString);

            SqlCommand cmd = new SqlCommand(spName, cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            if (commandParameters != null)
            {
                foreach (SqlParameter parm in commandParameters)
                {
                    cmd.Parameters.Add(parm);

                    parm.Direction = ParameterDirection.Input;
                }
            }

            if (cnn.State == ConnectionState.Closed)
                cnn.Open();

            int result;
            try
            {
                // a NULL result counts as 0
                object scalar = cmd.ExecuteScalar();
                // ExecuteScalar returns null when no row comes back, and Convert.ToInt32(null) is
                // also 0; a non-numeric result makes Convert throw.
                result = (scalar == DBNull.Value ? 0 : Convert.ToInt32(scalar));
            }
            finally
            {
                // The finally closes the connection even when the procedure or the conversion
                // throws; the exception still propagates.
                cnn.Close();
            }
            return result;
        }

    }
}

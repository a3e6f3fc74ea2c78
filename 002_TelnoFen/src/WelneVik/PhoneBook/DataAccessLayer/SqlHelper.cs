using System;

using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace WelneVik.PhoneBook.DataAccessLayer
{
    public class SqlHelper
    {
        public static SqlConnection cnn;

        public SqlHelper()
        {
        }


        public static string ConnectionString
        {
            get
            {
                if (null == ConfigurationManager.ConnectionStrings["strcon"])
                    throw new Exception("There are no connections string on the configuration with the name [strcon], add it first.");


                return ConfigurationManager.ConnectionStrings["strcon"].ToString();

            }
        }


        public static IDataReader ExecStoredProc(string spName, params SqlParameter[] commandParameters)
        {
            cnn = new SqlConnection(ConnectionString);
            IDataReader rdr;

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

            rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return rdr;
        }

        public static IDataReader ExecStoredProc(string spName)
        {
            cnn = new SqlConnection(ConnectionString);
            IDataReader rdr;

            SqlCommand cmd = new SqlCommand(spName, cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            if (cnn.State == ConnectionState.Closed)
                cnn.Open();

            rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return rdr;
        }

        public static int ExecStoredProc_Scalar(string spName, params SqlParameter[] commandParameters)
        {
            cnn = new SqlConnection(ConnectionString);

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

            int result = Convert.ToInt32(cmd.ExecuteScalar());
            cnn.Close();
            return result;
        }

    }
}

/*
 * Implements the group contract against SQL Server stored procedures through SqlHelper. Initialize
 * runs first, when the provider framework builds the configured providers, and resolves the named
 * connection string from configuration. Writes send a group's name and parent, mapping any parent
 * id of zero or less to SQL NULL, and treat a scalar result above zero as success. Reads map
 * columns by position (0 id, 1 name, 2 parent) into GroupInfo and turn a NULL parent back into 0,
 * so 0 means a root group in both directions.
 */
using System;

using System.Collections.Specialized;
using System.Configuration;
using System.Data;
// adding Data.SqlClient to work with SQL Server
using System.Data.SqlClient;

using System.Collections.Generic;

using WelneVik.PhoneBook.Providers;

namespace WelneVik.PhoneBook.DataAccessLayer
{

    public class SqlGroupProvider : GroupProvider
    {
        private string connectionString;

        /// <summary>
        /// The connectionStringName attribute names an entry in the connectionStrings section; an
        /// absent or unconfigured name fails at the lookup below rather than at first use. The
        /// attribute is removed once read, so the collection passed on holds only attributes not
        /// yet handled.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            //always call the base method
            base.Initialize(name, config);

            //retrieve database connection string
            string connectionStringName = config["connectionStringName"];
            ConnectionStringsSection connectionStringSection =
              (ConnectionStringsSection)ConfigurationManager.GetSection("connectionStrings");

            this.connectionString = connectionStringSection.ConnectionStrings[connectionStringName].ConnectionString;

            //remove the attribute that has been handled
            config.Remove("connectionStringName");

        }

        public override bool Add(GroupInfo _info)
        {
            Object ParentGroup = _info.ParentGroup;

            // Example: ParentGroup 0 or -1 sends @ParentGroup as NULL and makes a root group;
            // ParentGroup 4 sends 4.
            if (_info.ParentGroup <= 0)
                ParentGroup = DBNull.Value;

            // Build the SQL query
            String sqlQuery = "";

            sqlQuery += "AddGroup";

            //parameter array
            SqlParameter[] param = {
                          new SqlParameter("@Name", _info.Name),
                          new SqlParameter("@ParentGroup", ParentGroup)
                    };


            // The scalar result is taken as the new group's id; NULL, no row or any value of zero
            // or less returns false and leaves AutoId unchanged.
            int _ret = SqlHelper.ExecStoredProc_Scalar(sqlQuery, param);

            if (_ret <= 0)
                return false;

            _info.AutoId = _ret;

            return true;
        }

        public override bool Modify(GroupInfo _info)
        {
            // Same parent rule as Add: a parent of zero or less is stored as NULL.
            Object ParentGroup = _info.ParentGroup;

            if (_info.ParentGroup <= 0)
                ParentGroup = DBNull.Value;

            // Build the SQL query
            String sqlQuery = "";

            sqlQuery += "UpdateGroup";

            //parameter array
            SqlParameter[] param = {
                          new SqlParameter("@GroupId", _info.AutoId),
                          new SqlParameter("@Name", _info.Name),
                          new SqlParameter("@ParentGroup", ParentGroup)
                    };

            // @GroupId selects the row to update; a scalar of zero or less returns false without
            // touching _info, otherwise the result is copied into AutoId.
            int _ret = SqlHelper.ExecStoredProc_Scalar(sqlQuery, param);

            if (_ret <= 0)
                return false;

            _info.AutoId = _ret;

            return true;
        }

        public override bool Delete(int _GroupId)
        {
            // Build the SQL query
            String sqlQuery = "";

            sqlQuery += "DeleteGroup";

            #region  Build Param
            //parameter array
            SqlParameter[] param = new SqlParameter[1];

            //fill the array
            param[0] = new SqlParameter("@AutoId", _GroupId);
            #endregion

            // A scalar of zero, NULL or no row all return false; only a positive result counts as
            // deleted.
            int _ret = SqlHelper.ExecStoredProc_Scalar(sqlQuery, param);

            if (_ret <= 0)
                return false;

            return true;
        }

        public override GroupInfo[] Find()
        {
            GroupInfo Groupinfo = null;

            // The reader owns its connection, so closing it in the finally block also releases the
            // connection, even when a row fails to map.
            IDataReader dr = SqlHelper.ExecStoredProc("WelneViks");

            List<GroupInfo> _Groupinfo = new List<GroupInfo>();

            // loop through the result one construct the result objects
            try
            {
                while (dr.Read())
                {
                    Groupinfo = new GroupInfo();

                    Groupinfo.AutoId = dr.GetInt32(0);
                    Groupinfo.Name = dr.GetString(1);
                    // A NULL parent becomes 0, matching the root convention used when writing.
                    Groupinfo.ParentGroup = (dr.GetValue(2) == DBNull.Value ? 0 : dr.GetInt32(2));

                    _Groupinfo.Add(Groupinfo);

                }
            }
            finally
            {
                // close the data reader
                dr.Close();
            }

            // return as a array of objects
            return _Groupinfo.ToArray();

        }


        public override GroupInfo[] GetRoots()
        {
            GroupInfo Groupinfo = null;

            // Same column layout and mapping as Find; only the procedure differs, so which groups
            // count as roots is decided in the database.
            IDataReader dr = SqlHelper.ExecStoredProc("GetRoots");

            List<GroupInfo> _Groupinfo = new List<GroupInfo>();

            // loop through the result one construct the result objects
            try
            {
                while (dr.Read())
                {
                    Groupinfo = new GroupInfo();

                    Groupinfo.AutoId = dr.GetInt32(0);
                    Groupinfo.Name = dr.GetString(1);
                    Groupinfo.ParentGroup = (dr.GetValue(2) == DBNull.Value ? 0 : dr.GetInt32(2));

                    _Groupinfo.Add(Groupinfo);

                }
            }
            finally
            {
                // close the data reader
                dr.Close();
            }

            // return as a array of objects
            return _Groupinfo.ToArray();

        }


        public override GroupInfo GetInfo(int _GroupId)
        {
            // Ids of zero or less return null without a database call.
            if (_GroupId <= 0) return null;

            GroupInfo Groupinfo = null;

            IDataReader dr = SqlHelper.ExecStoredProc("WelneVikInfo",
                new SqlParameter("@AutoId", _GroupId)
                );

            // retrieve the data from the database
            try
            {
                while (dr.Read())
                {
                    Groupinfo = new GroupInfo();

                    // AutoId comes from the argument, not column 0; when several rows come back
                    // each overwrites the previous object and the last one is returned, and no row
                    // leaves the result null.
                    Groupinfo.AutoId = _GroupId;
                    Groupinfo.Name = dr.GetString(1);
                    Groupinfo.ParentGroup = (dr.GetValue(2) == DBNull.Value ? 0 : dr.GetInt32(2));
                }
            }
            finally
            {
                // close the data reader
                dr.Close();
            }

            // return the result set
            return Groupinfo;
        }


        public override GroupInfo[] GetChilds(int _GroupId)
        {
            List<GroupInfo> _Groupinfo = new List<GroupInfo>();
            GroupInfo _Group = null;

            // The parent id is passed as @AutoId; an id with no children yields an empty array,
            // not null.
            IDataReader dr = SqlHelper.ExecStoredProc("WelneVikChilds",
                new SqlParameter("@AutoId", _GroupId)
                );

            try
            {
                while (dr.Read())
                {
                    _Group = new GroupInfo();

                    _Group.AutoId = dr.GetInt32(0);
                    _Group.Name = dr.GetString(1);
                    _Group.ParentGroup = (dr.GetValue(2) == DBNull.Value ? 0 : dr.GetInt32(2));

                    _Groupinfo.Add(_Group);

                }
            }
            finally
            {
                // close the data reader
                dr.Close();
            }

            // return as a array of objects
            return _Groupinfo.ToArray();

        }


    }
}

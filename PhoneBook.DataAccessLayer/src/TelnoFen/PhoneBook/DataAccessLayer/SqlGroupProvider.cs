using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Configuration;
using System.Configuration.Provider;
using System.Web.Configuration;
using System.Collections.Specialized;
using System.Collections.Generic;
using TelnoFen.PhoneBook.Providers;

namespace TelnoFen.PhoneBook.DataAccessLayer
{
    /// <summary>
    /// Group provider backed by SQL Server stored procedures. All calls go through SqlHelper, which
    /// reads its own "strcon" connection string, not the one stored in Initialize.
    /// </summary>
    public class SqlGroupProvider : GroupProvider
    {
        #region Private Members

        private string connectionString;

        #endregion

        #region Public Overrides Methods

        /// <summary>
        /// Reads connectionStringName and removes it from config; this throws if the named entry is
        /// missing from connectionStrings.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            //Initialize base class.
            base.Initialize(name, config);

            string connectionStringName = config["connectionStringName"];

            ConnectionStringsSection cs = (ConnectionStringsSection)ConfigurationManager.GetSection("connectionStrings");
            //Get connection string
            connectionString = cs.ConnectionStrings[connectionStringName].ConnectionString;
            //To prevent compiler warning, like in Xml provider, where this attribute is not used.
            config.Remove("connectionStringName");

        }

        #endregion

        #region PhoneBook.GroupProvider members
        /// <summary>
        /// Adds the new group
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        public override bool Add(GroupInfo _info)//Before you call this method you should validate the business objects
        {
            object _parentGroup = _info.ParentGroup;
            // A parent of 0 or less means a root group and is sent as SQL NULL, the reverse of the
            // 0 the readers below produce for a null parent.
            if (_info.ParentGroup <= 0)
                _parentGroup = DBNull.Value;

            string strSQLCmd = "AddGroup";
            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@Name",_info.Name),
                    new SqlParameter("@ParentGroup",_parentGroup),
                };
            //Execute the command and return the AutoId
            int AffectedRecords = SqlHelper.ExecStoredProc_Scalar(strSQLCmd, sqlParams);

            //if the database couldn't add a new group, return fals
            if (AffectedRecords <= 0)
                return false;
            else
            {
                // the business object's AutoId will be synchronyzed
                _info.AutoId = AffectedRecords;
                return true;
            }
        }
        /// <summary>
        /// The scalar from UpdateGroup is written back into AutoId, so the procedure must return
        /// the group id, not a row count, or the object's id changes. A parent of 0 or less is sent
        /// as SQL NULL, as in Add.
        /// </summary>
        public override bool Modify(GroupInfo _info)
        {
            object _parentGroup = _info.ParentGroup;
            if (_info.ParentGroup <= 0)
                _parentGroup = DBNull.Value;

            string strSQLCmd = "UpdateGroup";

            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@GroupId",_info.AutoId),
                    new SqlParameter("@Name",_info.Name),
                    new SqlParameter("@ParentGroup",_parentGroup),
                 };

            //number of affected records
            int AffectedRecords = SqlHelper.ExecStoredProc_Scalar(strSQLCmd, sqlParams);

            if (AffectedRecords <= 0)
                return false;
            else
            {
                _info.AutoId = AffectedRecords;
                return true;
            }

        }

        /// <summary>
        /// Returns true only when DeleteGroup returns a positive scalar.
        /// </summary>
        public override bool Delete(int _GroupId)
        {
            string strSQLCmd = "DeleteGroup";
            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@AutoId",_GroupId),
                 };

            int AffectedRecords = SqlHelper.ExecStoredProc_Scalar(strSQLCmd, sqlParams);
            if (AffectedRecords <= 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Finds and return the groups.
        /// </summary>
        /// <returns></returns>
        public override GroupInfo[] Find()
        {
            // Reads all groups; column 2 (parent) maps NULL to 0.
            GroupInfo _info = null;

            //the efficient generic collection
            List<GroupInfo> _groups = new List<GroupInfo>();

            IDataReader _reader = SqlHelper.ExecStoredProc("WelneViks");

            try
            {
                while (_reader.Read())
                {
                    _info = new GroupInfo();
                    _info.AutoId = _reader.GetInt32(0);
                    _info.Name = _reader.GetString(1);
                    // Column order must be id, name, parent; GetInt32 and GetString throw on a type
                    // mismatch or NULL in the first two.
                    _info.ParentGroup = _reader.GetValue(2) == DBNull.Value ? 0 : _reader.GetInt32(2);

                    _groups.Add(_info);
                }
            }
            finally
            {
                // Closing the reader also closes its connection, because SqlHelper opens it with
                // CommandBehavior.CloseConnection.
                _reader.Close();
            }

            return _groups.ToArray();
        }
        /// <summary>
        /// Returns the root nodes
        /// </summary>
        /// <returns></returns>
        public override GroupInfo[] GetRoots()
        {
            GroupInfo _info = null;

            //the efficient generic collection
            List<GroupInfo> _groups = new List<GroupInfo>();

            IDataReader _reader = SqlHelper.ExecStoredProc("GetRoots");

            try
            {
                while (_reader.Read())
                {
                    _info = new GroupInfo();
                    _info.AutoId = _reader.GetInt32(0);
                    _info.Name = _reader.GetString(1);
                    _info.ParentGroup = _reader.GetValue(2) == DBNull.Value ? 0 : _reader.GetInt32(2);

                    _groups.Add(_info);
                }
            }
            finally
            {
                _reader.Close();
            }

            return _groups.ToArray();
        }

        public override GroupInfo GetInfo(int _GroupId)
        {
            // Ids of 0 or less are never looked up and give null.
            if (_GroupId <= 0)
                return null;

            GroupInfo _info = null;

            string strSQLCmd = "WelneVikInfo";

            SqlParameter[] _param = new SqlParameter[]{
                    new SqlParameter("@AutoId",_GroupId),
                 };

            IDataReader _reader = SqlHelper.ExecStoredProc(strSQLCmd, _param);

            // If several rows come back, the last one wins; no row leaves the result null. The id
            // comes from the argument, not column 0.
            try
            {
                while (_reader.Read())
                {
                    _info = new GroupInfo();
                    _info.AutoId = _GroupId;
                    _info.Name = _reader.GetString(1);
                    _info.ParentGroup = _reader.GetValue(2) == DBNull.Value ? 0 : _reader.GetInt32(2);
                }
            }
            finally
            {
                _reader.Close();
            }
            return _info;
        }
        /// <summary>
        /// Returns an empty array, never null, when the group has no children.
        /// </summary>
        public override GroupInfo[] GetChilds(int _GroupId)
        {
            List<GroupInfo> _groups = new List<GroupInfo>();
            GroupInfo _info = null;
            string strSQLCmd = "WelneVikChilds";

            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@AutoId",_GroupId),
                 };
            //Execute command stored prog.
            IDataReader _reader = SqlHelper.ExecStoredProc(strSQLCmd, sqlParams);

            try
            {
                while (_reader.Read())
                {
                    _info = new GroupInfo();
                    _info.AutoId = _reader.GetInt32(0);
                    _info.Name = _reader.GetString(1);
                    _info.ParentGroup = _reader.GetValue(2) == DBNull.Value ? 0 : _reader.GetInt32(2);
                    _groups.Add(_info);
                }
            }
            finally
            {
                _reader.Close();
            }
            return _groups.ToArray();
        }
        #endregion
    }
}

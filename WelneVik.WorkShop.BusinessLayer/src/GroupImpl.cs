/*
 * Maps group records to and from stored procedures, using DataLayer.ExecStoredProc_Scalar for
 * writes and DataLayer.ExecStoredProc for reads. A write counts as successful only when the
 * procedure's scalar result is positive, and Add and Modify copy that result into the caller's
 * AutoId. Reads copy columns by position into GroupInfo objects and turn a null parent column into
 * 0. Writes send a parent of zero or less as DBNull, so 0 marks a root group in both directions.
 * Each reader is closed in a finally block, so an exception while reading still releases it.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using WelneVik.WorkShop.DataLayer;

namespace WelneVik.WorkShop.BusinessLayer
{
    /// <summary>
    /// GroupProvider.Instance creates this class and hands it out; being internal, it is not
    /// visible outside this assembly.
    /// </summary>
    internal class GroupImpl : GroupProvider
    {
        public override bool Add(GroupInfo _info)
        {
            object ParentGroup = _info.ParentGroup;
            // A parent of zero or less is sent as DBNull, so the group is stored with no parent;
            // for example, ParentGroup 0 is sent as null.
            if (_info.ParentGroup <= 0) ParentGroup = DBNull.Value;

            int reValue = DataLayer.DataLayer.ExecStoredProc_Scalar("AddGroup"
                                                                    , new SqlParameter("@Name", _info.Name)
                                                                    , new SqlParameter("@ParentGroup", ParentGroup)
                                                                    );
            // A scalar of zero or less means the insert failed, and AutoId keeps its old value.
            if (reValue <= 0) return false;

            // The positive scalar is the new group's id, written back so the caller can use it
            // afterwards.
            _info.AutoId = reValue;
            return true;

        }

        public override bool Modify(GroupInfo _info)
        {
            object ParentGroup = _info.ParentGroup;
            // A root's parent of zero or less is sent as DBNull, as in Add.
            if (_info.ParentGroup <= 0) ParentGroup = DBNull.Value;

            int reValue = DataLayer.DataLayer.ExecStoredProc_Scalar("UpdateGroup"
                                                                    , new SqlParameter("@GroupId", _info.AutoId)
                                                                    , new SqlParameter("@Name", _info.Name)
                                                                    , new SqlParameter("@ParentGroup", ParentGroup)
                                                                    );
            if (reValue <= 0) return false;

            // AutoId takes whatever positive value UpdateGroup returned, replacing the id the
            // caller passed in.
            _info.AutoId = reValue;
            return true;

        }

        public override bool Delete(int _GroupId)
        {
            int reValue = DataLayer.DataLayer.ExecStoredProc_Scalar("DeleteGroup"
                                                                    , new SqlParameter("@AutoId", _GroupId)
                                                                    );
            // Any scalar of zero or less, including 0, reports failure.
            if (reValue <= 0) return false;

            return true;
        }

        public override GroupInfo[] Find()
        {
            GroupInfo _info = null;
            List<GroupInfo> list = new List<GroupInfo>();

            // Returns every row the procedure yields; with no rows the result is an empty array,
            // not null.
            IDataReader reader = DataLayer.DataLayer.ExecStoredProc("WelneViks");
            try
            {
                while (reader.Read())
                {
                    _info = new GroupInfo();
                    _info.AutoId = reader.GetInt32(0);
                    _info.Name = reader.GetString(1);
                    // A null parent column reads as 0, the same value that Add and Modify turn
                    // back into DBNull.
                    _info.ParentGroup = reader.GetValue(2) == DBNull.Value ? 0 : reader.GetInt32(2);

                    list.Add(_info);
                }
            }
            finally
            {
                reader.Close();
            }

            return list.ToArray();
        }

        public override GroupInfo[] GetRoots()
        {
            GroupInfo _info = null;
            List<GroupInfo> list = new List<GroupInfo>();

            // Uses the same three-column layout as Find: 0 is the id, 1 the name and 2 the parent.
            IDataReader reader = DataLayer.DataLayer.ExecStoredProc("GetRoots");
            try
            {
                while (reader.Read())
                {
                    _info = new GroupInfo();
                    _info.AutoId = reader.GetInt32(0);
                    _info.Name = reader.GetString(1);
                    _info.ParentGroup = reader.GetValue(2) == DBNull.Value ? 0 : reader.GetInt32(2);

                    list.Add(_info);
                }
            }
            finally
            {
                reader.Close();
            }

            return list.ToArray();
        }
        
        public override GroupInfo GetInfo(int _GroupId)
        {
            // Non-positive ids return null without querying the database.
            if (_GroupId <= 0) return null;
            GroupInfo _info = null;

            IDataReader reader = DataLayer.DataLayer.ExecStoredProc("WelneVikInfo"
                                                                    , new SqlParameter("@AutoId", _GroupId)
                                                                   );
            try
            {
                // Each row replaces the previous result, so the last row wins; with no rows the
                // method returns null.
                while (reader.Read())
                {
                    _info = new GroupInfo();
                    // The id comes from the argument, and column 0 is not read.
                    _info.AutoId = _GroupId;
                    _info.Name = reader.GetString(1);
                    _info.ParentGroup = reader.GetValue(2) == DBNull.Value ? 0 : reader.GetInt32(2);
                }
            }
            finally
            {
                reader.Close();
            }

            return _info;
        }

        /// <summary>
        /// Unlike GetInfo, this method does not check the id; an empty result gives an empty array,
        /// not null.
        /// </summary>
        public override GroupInfo[] GetChilds(int _GroupId)
        {
            List<GroupInfo> list = new List<GroupInfo>();
            GroupInfo _info = null;

            IDataReader reader = DataLayer.DataLayer.ExecStoredProc("WelneVikChilds"
                                                                    , new SqlParameter("@AutoId", _GroupId)
                                                                   );
            try
            {
                while (reader.Read())
                {
                    _info = new GroupInfo();
                    _info.AutoId = reader.GetInt32(0);
                    _info.Name = reader.GetString(1);
                    _info.ParentGroup = reader.GetValue(2) == DBNull.Value ? 0 : reader.GetInt32(2);

                    list.Add(_info);
                }
            }
            finally
            {
                reader.Close();
            }

            return list.ToArray();
        }

    }

}

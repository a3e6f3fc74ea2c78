/*
 * Implements the person contract against SQL Server stored procedures through SqlHelper, covering
 * people, their group and their telephones. Lookups build PersonInfo and a nested GroupInfo from
 * reader columns by position. Search packs the criteria into GetPersons parameters, including a
 * prebuilt LIKE fragment and an ORDER BY field list, then folds the per-telephone rows back into
 * one record per person. Writes run the person procedure first and then replace the telephones by
 * delete-then-insert, treating a scalar result above zero as success. Every reader is closed in a
 * finally block, which releases its connection.
 */
using System;


using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
// adding Data.SqlClient to work with SQL Server
using System.Data.SqlClient;

using WelneVik.PhoneBook.Providers;



namespace WelneVik.PhoneBook.DataAccessLayer
{
    public class SqlPersonProvider : PersonProvider
    {
        private string connectionString;

        /// <summary>
        /// Same lookup as the group provider: the connectionStringName attribute names an entry in
        /// connectionStrings and is removed once read. GetDataPerson reads the string stored here.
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


        /// <summary>
        /// SqlConnectionStringBuilder parses the stored string and DataSource yields only the
        /// server part, appended after fixed text with an HTML line break.
        /// </summary>
        public override string GetDataPerson()
        {
            // the server only: the connection string holds the credentials
            return "SQL Data for person<br> " + new SqlConnectionStringBuilder(connectionString).DataSource;
        }

        public override PersonInfo GetInfo(int _PersonId)
        {
            if (_PersonId <= 0) return null;

            PersonInfo Personinfo = null;
            GroupInfo Group = null;
            // One row carries the person together with the group's columns; telephones come from a
            // separate procedure.
            IDataReader dr = SqlHelper.ExecStoredProc("GetPersonInfo", new SqlParameter("@AutoId", _PersonId));

            // retrieve the data from the database
            try
            {
                // Each row overwrites the previous result, so the last row wins and no row returns
                // null.
                while (dr.Read())
                {
                    Personinfo = new PersonInfo();

                    Personinfo.AutoId = _PersonId;
                    Personinfo.FName = dr.GetString(1);
                    Personinfo.LName = dr.GetString(2);
                    // Nullable text columns 3, 5, 6 and 7 become null here, whereas Find maps the
                    // same kind of column to an empty string.
                    Personinfo.JobTitle = (dr.GetValue(3) != DBNull.Value ? dr.GetString(3) : null);
                    // BirthDate, CreatedDate and LastModifiedDate are read without a NULL check,
                    // so a NULL in columns 4, 9 or 10 throws.
                    Personinfo.BirthDate = dr.GetDateTime(4);
                    Personinfo.Address = (dr.GetValue(5) != DBNull.Value ? dr.GetString(5) : null);
                    Personinfo.EMail = (dr.GetValue(6) != DBNull.Value ? dr.GetString(6) : null);
                    Personinfo.Note = (dr.GetValue(7) != DBNull.Value ? dr.GetString(7) : null);
                    // Column 8 holds the image bytes, cast directly to byte[].
                    Personinfo.Image = (dr.GetValue(8) != DBNull.Value ? (byte[])dr.GetValue(8) : null);
                    Personinfo.CreatedDate = dr.GetDateTime(9);
                    Personinfo.LastModifiedDate = dr.GetDateTime(10);

                    //#################### Group Part ####################
                    Group = new GroupInfo();

                    // Columns 11 to 13 hold the person's group, with the same NULL-parent-to-0
                    // rule as the group provider.
                    Group.AutoId = dr.GetInt32(11);
                    Group.Name = dr.GetString(12);
                    Group.ParentGroup = (dr.GetValue(13) == DBNull.Value ? 0 : dr.GetInt32(13));

                    Personinfo.Group = Group;
                    // GetPersonTelephones opens its own connection and reader while this reader is
                    // still open.
                    Personinfo.Telephones = GetPersonTelephones(_PersonId);
                    //#################### Group Part ####################
                }
            }
            finally
            {
                // close the data reader
                dr.Close();
            }

            // return the result set
            return Personinfo;
        }

        /// <summary>
        /// A positive AddPerson scalar is taken as the new person id and used to store the
        /// telephones; only after both succeed is it copied into AutoId.
        /// </summary>
        public override bool Add(PersonInfo _info)
        {
            // Build the SQL query
            String sqlQuery = "";

            sqlQuery += "AddPerson";

            #region  Build Param
            //parameter array
            SqlParameter[] param = new SqlParameter[9];

            //fill the array
            param[0] = new SqlParameter("@FName", _info.FName);
            param[1] = new SqlParameter("@LName", _info.LName);
            param[2] = new SqlParameter("@JobTitle", _info.JobTitle);
            param[3] = new SqlParameter("@BirthDate", _info.BirthDate);
            param[4] = new SqlParameter("@Address", _info.Address);
            param[5] = new SqlParameter("@EMail", _info.EMail);
            // _info.Group must be set, since its AutoId is read for @GroupId.
            param[6] = new SqlParameter("@GroupId", _info.Group.AutoId);
            param[7] = new SqlParameter("@Note", _info.Note);
            param[8] = new SqlParameter("@Image", _info.Image);
            #endregion

            int _ret = SqlHelper.ExecStoredProc_Scalar(sqlQuery, param);

            if (_ret <= 0)
                return false;

            // If a telephone fails to save, false is returned while the person row written above
            // stays in the database and AutoId is left unset.
            if (!AddPersonTelephones(_ret, _info.Telephones))
                return false;

            _info.AutoId = _ret;

            return true;
        }

        public override bool Modify(PersonInfo _info)
        {
            // Ids of zero or less are rejected before any database call.
            if (_info.AutoId <= 0)
                return false;

            // Build the SQL query
            String sqlQuery = "";

            sqlQuery += "UpdatePerson";


            #region  Build Param
            //parameter array
            SqlParameter[] param = new SqlParameter[11];

            //fill the array
            param[0] = new SqlParameter("@PersonId", _info.AutoId);
            param[1] = new SqlParameter("@FName", _info.FName);
            param[2] = new SqlParameter("@LName", _info.LName);
            param[3] = new SqlParameter("@JobTitle", _info.JobTitle);
            // BirthDate is sent as formatted text here, while Add sends the DateTime value itself.
            param[4] = new SqlParameter("@BirthDate", _info.BirthDate.ToString("yyy-MM-dd"));
            param[5] = new SqlParameter("@Address", _info.Address);
            param[6] = new SqlParameter("@EMail", _info.EMail);
            param[7] = new SqlParameter("@GroupId", _info.Group.AutoId);
            param[8] = new SqlParameter("@Note", _info.Note);
            param[9] = new SqlParameter("@Image", _info.Image);
            // DateTime.Now is the local time of the machine running this code, sent as text.
            param[10] = new SqlParameter("@LastModifiedDate", DateTime.Now.ToString("yyy-MM-dd"));
            #endregion

            int _ret = SqlHelper.ExecStoredProc_Scalar(sqlQuery, param);

            if (_ret <= 0)
                return false;

            // Telephones are replaced under the existing id, before AutoId is set from the
            // procedure's scalar.
            if (!AddPersonTelephones(_info.AutoId, _info.Telephones))
                return false;

            _info.AutoId = _ret;

            return true;
        }

        public override bool Delete(int _PersonId)
        {
            // Build the SQL query
            String sqlQuery = "";

            sqlQuery += "DeletePerson";

            #region  Build Param
            //parameter array
            SqlParameter[] param = new SqlParameter[1];

            //fill the array
            param[0] = new SqlParameter("@AutoId", _PersonId);
            #endregion

            // Only a positive DeletePerson scalar counts as success; this method makes no
            // telephone call.
            int _ret = SqlHelper.ExecStoredProc_Scalar(sqlQuery, param);

            if (_ret <= 0)
                return false;

            return true;
        }

        public override PersonInfo[] Find()
        {
            SearchCriteriaInfo _search = new SearchCriteriaInfo();
            return Find(_search);
        }

        public override PersonInfo[] Find(SearchCriteriaInfo _Searchinfo)
        {
            // A null criteria object returns null rather than an empty array.
            if (null == _Searchinfo)
                return null;

            // A DateTime left at its default, DateTime.MinValue, formats as 0001-01-01, which the
            // call below sends as an empty string to mean no bound.
            String _From = _Searchinfo.FromDate.ToString("yyyy-MM-dd");
            String _To = _Searchinfo.ToDate.ToString("yyyy-MM-dd");

            // An empty string when no sort flag is set.
            String _Sort = GetSortFields(_Searchinfo);

            //####################################################################################################################################
            //                                 Generate data for @Name as bellow ...
            //****This Statement Generated by above function "GetNameField"*****
            //like '%Name%'
            //like '%Name'
            //like 'Name%'
            //####################################################################################################################################
            String _Name = GetNameField(_Searchinfo);

            // @Name carries a ready LIKE fragment rather than the bare name, and the telephone
            // type goes as its integer enum value.
            IDataReader dr = SqlHelper.ExecStoredProc("GetPersons",
                new SqlParameter("@Name", _Name)
                , new SqlParameter("@GroupId", _Searchinfo.GroupId)
                , new SqlParameter("@BirthdateFrom", (_From == "0001-01-01" ? "" : _From))
                , new SqlParameter("@BirthdateTo", (_To == "0001-01-01" ? "" : _To))
                , new SqlParameter("@Teletype", (int)_Searchinfo.TelephoneType)
                , new SqlParameter("@TeleNumber", _Searchinfo.TeleNumber)
                , new SqlParameter("@Sort", _Sort)
                );


            // Rows arrive one per telephone; these hold the person being assembled and the id seen
            // on the previous row.
            Int32 _LastPersonId = 0;
            List<PersonInfo> _PersonInfos = new List<PersonInfo>();

            List<PersonTelephoneInfo> _telephones = null;
            GroupInfo _group = null;

            PersonInfo _PersonInfo = null;

            // loop through the result one construct the result objects
            try
            {
                while (dr.Read())
                {
                    // A new id starts a new person after the finished one is added, so each
                    // person's rows must be adjacent. Example: ids 5, 5, 7 give person 5 with two
                    // telephones, then person 7 with one; a later 5 would become a separate entry.
                    if (_LastPersonId != dr.GetInt32(0))
                    {
                        // The first row has nothing to add yet, since _LastPersonId starts at 0.
                        if (_LastPersonId > 0)
                        {
                            _PersonInfo.Telephones = (null == _telephones ? null : _telephones.ToArray());
                            _PersonInfos.Add(_PersonInfo);
                        }

                        _PersonInfo = new PersonInfo();
                        _telephones = new List<PersonTelephoneInfo>();

                        // Mapping PersonInfo Properties
                        _PersonInfo.AutoId = dr.GetInt32(0);
                        _PersonInfo.FName = dr.GetString(1);
                        _PersonInfo.LName = dr.GetString(2);
                        // Unlike GetInfo, NULL job title and e-mail become empty strings here.
                        _PersonInfo.JobTitle = (DBNull.Value != dr.GetValue(3) ? dr.GetString(3) : "");
                        _PersonInfo.BirthDate = dr.GetDateTime(4);
                        _PersonInfo.EMail = (DBNull.Value != dr.GetValue(5) ? dr.GetString(5) : "");

                        // Mapping GroupInfo Properties
                        _group = new GroupInfo();

                        _group.AutoId = dr.GetInt32(6);
                        _group.Name = dr.GetString(7);
                        _group.ParentGroup = (dr.GetValue(8) == DBNull.Value ? 0 : dr.GetInt32(8));

                        _PersonInfo.Group = _group;
                    }


                    // Mapping PersonTelephoneInfo Properties
                    PersonTelephoneInfo _telephone = new PersonTelephoneInfo();

                    _telephone.PersonId = _PersonInfo.AutoId;
                    // Every row adds a telephone, even when its columns are NULL: the number
                    // becomes "", the type 0 and the extension 0.
                    _telephone.Number = (DBNull.Value != dr.GetValue(9) ? dr.GetString(9) : "");
                    _telephone.WorkExt = (dr.GetValue(11) == DBNull.Value ? 0 : dr.GetInt32(11));
                    _telephone.TelephoneType = (Globals.TelephoneTypes)(DBNull.Value != dr.GetValue(10) ? dr.GetInt32(10) : 0);

                    _telephones.Add(_telephone);

                    // Set from the current person on each row, so the next row compares against
                    // it.
                    _LastPersonId = _PersonInfo.AutoId;
                }
                // Adds the last person, which no later id change would add; with no rows nothing
                // is added and an empty array is returned.
                if (_LastPersonId > 0)
                {
                    _PersonInfo.Telephones = (null == _telephones ? null : _telephones.ToArray());
                    _PersonInfos.Add(_PersonInfo);
                }
            }
            finally
            {
                // close the data reader
                dr.Close();
            }

            // return as a array of objects
            return (_PersonInfos == null ? null : _PersonInfos.ToArray());

        }
        private string GetNameField(SearchCriteriaInfo _searchinfo)
        {
            // ALL or Contains
            if (_searchinfo.FilterNameBy == Globals.FilterNameBy.ALL
                || _searchinfo.FilterNameBy == Globals.FilterNameBy.Contains)
            {
                return (_searchinfo.Name.Length == 0 ? "" : "like '%" + _searchinfo.Name.Replace("'", "''") + "%'");
            }
            else if (_searchinfo.FilterNameBy == Globals.FilterNameBy.StartWith)
            {
                return (_searchinfo.Name.Length == 0 ? "" : "like '" + _searchinfo.Name.Replace("'", "''") + "%'");
            }
            else if (_searchinfo.FilterNameBy == Globals.FilterNameBy.EndWith)
            {
                return (_searchinfo.Name.Length == 0 ? "" : "like '%" + _searchinfo.Name.Replace("'", "''") + "'");
            }
            else
                return "";
        }
        /// <summary>
        /// Builds an ORDER BY field list in the fixed order name, group, telephone, birth date,
        /// with one direction for every field. Example: SortByName and SortByGroup with Desc give "
        /// FName + ' ' + LName   Desc, GroupId  Desc," before trimming.
        /// </summary>
        private string GetSortFields(SearchCriteriaInfo _searchinfo)
        {
            if (false == (_searchinfo.SortByBirthDate ||
                _searchinfo.SortByGroup ||
                _searchinfo.SortByName ||
                _searchinfo.SortByTele))
                return "";

            String _sort = "";
            String _byOrder = ",";

            if (_searchinfo.SortBy == Globals.SortBy.Desc)
                _byOrder = " Desc,";

            if (_searchinfo.SortByName)
                _sort += " FName + ' ' + LName  " + _byOrder;

            if (_searchinfo.SortByGroup)
                _sort += " GroupId " + _byOrder;

            if (_searchinfo.SortByTele)
                _sort += " Number " + _byOrder;

            if (_searchinfo.SortByBirthDate)
                _sort += " BirthDate " + _byOrder;


            // Only the trailing comma is removed; in ascending order the space before it stays, so
            // " BirthDate ," becomes " BirthDate ".
            _sort = _sort.TrimEnd(',');
            return _sort;
        }

        private PersonTelephoneInfo[] GetPersonTelephones(int PersonId)
        {
            // Ids of zero or less return null rather than an empty array.
            if (PersonId <= 0)
                return null;

            List<PersonTelephoneInfo> _infos = new List<PersonTelephoneInfo>();

            PersonTelephoneInfo _telephone = null;
            IDataReader dr = SqlHelper.ExecStoredProc("GetPersonTelephones",
                new SqlParameter("@PersonId", PersonId)
                );

            // retrieve the data from the database
            try
            {
                while (dr.Read())
                {
                    _telephone = new PersonTelephoneInfo();

                    // PersonId comes from the argument; columns 2 to 6 hold number, type,
                    // extension and the two dates. A NULL number, type or extension becomes "", 0
                    // and 0, but a NULL date throws.
                    _telephone.PersonId = PersonId;
                    _telephone.Number = (DBNull.Value != dr.GetValue(2) ? dr.GetString(2) : "");
                    _telephone.WorkExt = (dr.GetValue(4) == DBNull.Value ? 0 : dr.GetInt32(4));
                    _telephone.TelephoneType = (Globals.TelephoneTypes)(DBNull.Value != dr.GetValue(3) ? dr.GetInt32(3) : 0);
                    _telephone.CreatedDate = (dr.GetDateTime(5));
                    _telephone.LastModifiedDate = (dr.GetDateTime(6));

                    _infos.Add(_telephone);
                }
            }
            finally
            {
                // close the data reader
                dr.Close();
            }

            // return the result array of PersonTelephoneInfo info
            return _infos.ToArray();
        }

        /// <summary>
        /// Replaces a person's telephones: null leaves them alone, an empty array deletes them all,
        /// and otherwise all are deleted and each given one is inserted.
        /// </summary>
        private bool AddPersonTelephones(int _PersonId, PersonTelephoneInfo[] _Infos)
        {
            // null leaves the stored telephones as they are
            if (null == _Infos)
                return true;

            // Runs for both empty and non-empty arrays; its result is not checked, so the inserts
            // go ahead either way.
            DeletePersonTelephones(_PersonId);

            if (_Infos.Length == 0)
                return true;

            foreach (PersonTelephoneInfo _info in _Infos)
            {
                // Overwrites PersonId on the caller's objects so they match the id being written.
                _info.PersonId = _PersonId;
                // Build the SQL query
                String sqlQuery = "";

                sqlQuery += "AddPersonTelephone";

                #region  Build Param
                //parameter array
                SqlParameter[] param = new SqlParameter[4];

                //fill the array
                param[0] = new SqlParameter("@PersonId", _info.PersonId);
                param[1] = new SqlParameter("@Number", _info.Number);
                param[2] = new SqlParameter("@Tele_Type", (int)_info.TelephoneType);
                param[3] = new SqlParameter("@WorkExt", _info.WorkExt);
                #endregion

                int _ret = SqlHelper.ExecStoredProc_Scalar(sqlQuery, param);

                // Stops at the first failed insert; telephones inserted before it stay, and the
                // deleted ones are not restored.
                if (_ret <= 0)
                    return false;
            }
            return true;
        }
        private bool DeletePersonTelephones(int _PersonId)
        {
            // Build the SQL query
            String sqlQuery = "";

            sqlQuery += "DeletePersonTelephones";

            #region  Build Param
            //parameter array
            SqlParameter[] param = new SqlParameter[1];

            //fill the array
            param[0] = new SqlParameter("@AutoId", _PersonId);
            #endregion

            // The person id goes as @AutoId; a scalar of zero or less returns false.
            int _ret = SqlHelper.ExecStoredProc_Scalar(sqlQuery, param);

            if (_ret <= 0)
                return false;

            return true;
        }

    }
}

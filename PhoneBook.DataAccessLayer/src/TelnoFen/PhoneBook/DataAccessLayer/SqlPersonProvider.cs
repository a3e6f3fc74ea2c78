using System;
using System.Text;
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
    /// Person provider backed by SQL Server stored procedures through SqlHelper.
    /// </summary>
    public class SqlPersonProvider : PersonProvider
    {
        #region Private Members

        private string connectionString;

        #endregion

        #region Public Overrides Methods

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
        #region PhoneBook.PersonProvider members

        /// <summary>
        /// Get the person information
        /// </summary>
        /// <param name="_PersonId"></param>
        /// <returns></returns>
        public override PersonInfo GetInfo(int _PersonId)
        {
            // Ids of 0 or less give null without a database call.
            if (_PersonId <= 0)
                return null;

            PersonInfo _info = null;
            GroupInfo _groupInfo = null;

            string strSQLCmd = "GetPersonInfo";

            SqlParameter[] _param = new SqlParameter[]{
                    new SqlParameter("@AutoId",_PersonId),
                 };

            IDataReader _reader = SqlHelper.ExecStoredProc(strSQLCmd, _param);

            #region this is to collect the group infor and person basic infro from database

            // Only the last row survives if more than one is returned. Nullable text columns
            // become null here, while Find turns them into empty strings.
            try
            {
                while (_reader.Read())
                {
                    _info = new PersonInfo();
                    _info.AutoId = _PersonId;
                    _info.FName = _reader.GetString(1);
                    _info.LName = _reader.GetString(2);
                    _info.JobTitle = _reader.GetValue(3) != DBNull.Value ? _reader.GetString(3) : null;
                    _info.BirthDate = _reader.GetDateTime(4);
                    _info.Address = _reader.GetValue(5) != DBNull.Value ? _reader.GetString(5) : null;
                    _info.EMail = _reader.GetValue(6) != DBNull.Value ? _reader.GetString(6) : null;
                    _info.Note = _reader.GetValue(7) != DBNull.Value ? _reader.GetString(7) : null;
                    // The image column is read as a raw byte array.
                    _info.Image = _reader.GetValue(8) != DBNull.Value ? (byte[])_reader.GetValue(8) : null;
                    _info.CreatedDate = _reader.GetDateTime(9);
                    _info.LastModifiedDate = _reader.GetDateTime(10);

                    // Columns 11 to 13 carry the person's group, joined in the same row.
                    _groupInfo = new GroupInfo();
                    _groupInfo.AutoId = _reader.GetInt32(11);
                    _groupInfo.Name = _reader.GetString(12);
                    _groupInfo.ParentGroup = _reader.GetValue(13) == DBNull.Value ? 0 : _reader.GetInt32(13);

                    _info.Group = _groupInfo;
                    // Opens a second connection for the telephones while this reader's connection is
                    // still open.
                    _info.Telephones = GetPersonTelephones(_PersonId);
                }
            }
            finally
            {
                _reader.Close();
            }
            #endregion

            return _info;
        }

        /// <summary>
        /// Inserts the person in database by the informaiton provided
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        public override bool Add(PersonInfo _info)//Should be validated this at the business layer
        {
            #region Adding the person
            string strSQLCmd = "AddPerson";

            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@FName",_info.FName),
                    new SqlParameter("@LName",_info.LName),
                    new SqlParameter("@JobTitle",_info.JobTitle),
                    new SqlParameter("@BirthDate",_info.BirthDate),
                    new SqlParameter("@Address",_info.Address),
                    new SqlParameter("@EMail",_info.EMail),
                    new SqlParameter("@GroupId",_info.Group.AutoId),
                    new SqlParameter("@Note",_info.Note),
                    new SqlParameter("@Image",_info.Image),
                 };

            int AffectedRecords = SqlHelper.ExecStoredProc_Scalar(strSQLCmd, sqlParams);

            //Data access layer couldn't execute command
            if (AffectedRecords <= 0)
                return false;
            #endregion

            //Which person's telephone to add and it is not modify or anything else
            if (!AddPersonTelephones(AffectedRecords, _info.Telephones))
                return false;

            //Sync the AutoId record
            _info.AutoId = AffectedRecords;
            return true;
        }

        /// <summary>
        /// Updates the person informaiton
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        public override bool Modify(PersonInfo _info)
        {
            // A person without a stored id cannot be updated and false is returned without a
            // database call.
            if (_info.AutoId <= 0)
                return false;

            string strSQLCmd = "UpdatePerson";
            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@PersonId",_info.AutoId),
                    new SqlParameter("@FName",_info.FName),
                    new SqlParameter("@LName",_info.LName),
                    new SqlParameter("@JobTitle",_info.JobTitle),
                    new SqlParameter("@BirthDate",_info.BirthDate.ToString("yyy-MM-dd")),
                    new SqlParameter("@Address",_info.Address),
                    new SqlParameter("@EMail",_info.EMail),
                    new SqlParameter("@GroupId",_info.Group.AutoId),
                    new SqlParameter("@Note",_info.Note),
                    new SqlParameter("@Image",_info.Image),
                    new SqlParameter("@LastModifiedDate",DateTime.Now.ToString("yyy-MM-dd"))
                 };

            //Affected records
            int AffectedRecords = SqlHelper.ExecStoredProc_Scalar(strSQLCmd, sqlParams);

            //no records updated
            if (AffectedRecords <= 0)
                return false;

            //new telephones for the person
            if (!AddPersonTelephones(_info.AutoId, _info.Telephones))
                return false;

            //Synchronization
            _info.AutoId = AffectedRecords;
            return true;
        }
        /// <summary>
        /// Deletes the selected person from the Data Base.
        /// </summary>
        /// <param name="_PersonId"></param>
        /// <returns></returns>
        public override bool Delete(int _PersonId)
        {
            string strSQLCmd = "DeletePerson";
            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@AutoId",_PersonId),
                 };

            int AffectedRecords = SqlHelper.ExecStoredProc_Scalar(strSQLCmd, sqlParams);
            if (AffectedRecords <= 0)
                return false;
            else
                return true;
        }


        /// <summary>
        /// Returns all the person informaiton from the database
        /// </summary>
        /// <returns></returns>
        public override PersonInfo[] Find()
        {
            //Search all
            SearchCriteriaInfo _info = new SearchCriteriaInfo();
            // A default SearchCriteriaInfo is sent, whose dates turn into empty strings below.
            return Find(_info);
        }

        /// <summary>
        /// This method is in charge of searching by different criteria
        /// as many fields we do have in search criteriainfo class, as most
        /// searching conditionals we can do.
        /// </summary>
        /// <param name="_Searchinfo"></param>
        /// <returns></returns>
        public override PersonInfo[] Find(SearchCriteriaInfo _Searchinfo)
        {
            // A null criteria object gives null, not an empty array.
            if (null == _Searchinfo)
                return null;
            // DateTime.MinValue formats as "0001-01-01" and is sent as an empty string, meaning no
            // bound on that side.
            string FromDate = _Searchinfo.FromDate.ToString("yyyy-MM-dd");
            string ToDate = _Searchinfo.ToDate.ToString("yyyy-MM-dd");

            string  strSort = GetSortFields(_Searchinfo);
            // The name filter is a ready SQL LIKE fragment, and the sort is an ORDER BY list; the
            // procedure must splice both into its query.
            string strName =  GetNameField(_Searchinfo);

            string strSQLCmd = "GetPersons";
            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@Name",strName),
                    new SqlParameter("@GroupId",_Searchinfo.GroupId),
                    new SqlParameter("@BirthdateFrom",FromDate == "0001-01-01" ? "" : FromDate),
                    new SqlParameter("@BirthdateTo",ToDate == "0001-01-01" ? "" : ToDate),
                    new SqlParameter("@Teletype",(int)_Searchinfo.TelephoneType),
                    new SqlParameter("@TeleNumber",_Searchinfo.TeleNumber),
                    new SqlParameter("@Sort",strSort),
                 };
            //Execute stored procedure
            IDataReader _reader = SqlHelper.ExecStoredProc(strSQLCmd, sqlParams);

            int _id = 0;
            List<PersonInfo> _list = new List<PersonInfo>();
            List<PersonTelephoneInfo> _teles = null;
            PersonTelephoneInfo _tele = null;
            GroupInfo _info = null;
            PersonInfo _last = null;

            //Get the first resultset and check if it's end of resultset
            try
            {
                while (_reader.Read())
                {
                    #region main body of the procedure
                    // Rows come one per telephone, so a person spans several adjacent rows and a new
                    // person starts when the id changes. This relies on GetPersons returning one
                    // person's rows together; otherwise the same person appears more than once.
                    if (_id != _reader.GetInt32(0))
                    {
                        // _id is 0 only before the first row, so the first person is not flushed
                        // empty. Ids must be positive for this to work.
                        if (_id > 0)
                        {
                            _last.Telephones = _teles == null ? null : _teles.ToArray();
                            _list.Add(_last);
                        }

                        _last = new PersonInfo();
                        _teles = new List<PersonTelephoneInfo>();
                        _last.AutoId = _reader.GetInt32(0);
                        _last.FName = _reader.GetString(1);
                        _last.LName = _reader.GetString(2);
                        // Nullable text becomes "" here, unlike GetInfo, which keeps null.
                        _last.JobTitle = DBNull.Value != _reader.GetValue(3) ? _reader.GetString(3) : "";
                        _last.BirthDate = _reader.GetDateTime(4);
                        _last.EMail = DBNull.Value != _reader.GetValue(5) ? _reader.GetString(5) : "";
                        _info = new GroupInfo();
                        _info.AutoId = _reader.GetInt32(6);
                        _info.Name = _reader.GetString(7);
                        _info.ParentGroup = _reader.GetValue(8) == DBNull.Value ? 0 : _reader.GetInt32(8);
                        _last.Group = _info;
                    }

                    // Every row adds a telephone, so a person with no phone (from an outer join) gets
                    // one entry with an empty number and type 0.
                    _tele = new PersonTelephoneInfo();
                    _tele.PersonId = _last.AutoId;
                    _tele.Number = DBNull.Value != _reader.GetValue(9) ? _reader.GetString(9) : "";
                    _tele.WorkExt = _reader.GetValue(11) == DBNull.Value ? 0 : _reader.GetInt32(11);
                    _tele.TelephoneType = (Globals.TelephoneTypes)(DBNull.Value != _reader.GetValue(10) ? _reader.GetInt32(10) : 0);
                    _teles.Add(_tele);

                    // Reading column 0 as the current id; the order of columns 10 and 11 (type,
                    // extension) differs from the indices read in GetPersonTelephones.
                    _id = _last.AutoId;
                    #endregion
                }

                //lets put telephones and the last person into collection
                if (_id > 0)//this means that at least made collection but should be put into list collevtion
                //Not neccessary to make colection if it's empty list!
                {
                    _last.Telephones = _teles == null ? null : _teles.ToArray();
                    _list.Add(_last);
                }
            }
            finally
            {
                _reader.Close();
            }
            return _list == null ? null : _list.ToArray();
        }

        #region To be used in Find Function But inside the Class
        /// <summary>
        /// GET THE FIELDS TO BE SORTED BY THE USER
        /// </summary>
        /// <param name="_searchinfo"></param>
        /// <returns></returns>
        private string GetSortFields(SearchCriteriaInfo _searchinfo)
        {
            //Don't sort any at all!
            if (!_searchinfo.SortByBirthDate &&
                !_searchinfo.SortByGroup &&
                !_searchinfo.SortByName &&
                !_searchinfo.SortByTele)
                return "";

            string strSort = "";
            string strOrder = ",";
            //Determin SortOrder
            if (_searchinfo.SortBy == Globals.SortBy.Desc)
                strOrder = " Desc,";

            //Check wich one to To be sorted!
            if (_searchinfo.SortByName)
                strSort = strSort + " FName + ' ' + LName  " + strOrder;
            // The order of these checks sets sort priority: name, then group, then number, then
            // birth date.
            if (_searchinfo.SortByGroup)
                strSort = strSort + " GroupId " + strOrder;
            if (_searchinfo.SortByTele)
                strSort = strSort + " Number " + strOrder;
            if (_searchinfo.SortByBirthDate)
                strSort = strSort + " BirthDate " + strOrder;
            return strSort.TrimEnd(',');
        }

        //trasforms the type of search
        private string GetNameField(SearchCriteriaInfo _searchinfo)
        {
            if (_searchinfo.FilterNameBy == Globals.FilterNameBy.ALL || _searchinfo.FilterNameBy == Globals.FilterNameBy.Contains)
                return _searchinfo.Name.Length == 0 ? "" : "like '%" + EscapeQuotes(_searchinfo.Name) + "%'";
            if (_searchinfo.FilterNameBy == Globals.FilterNameBy.StartWith)
                return _searchinfo.Name.Length == 0 ? "" : "like '" + EscapeQuotes(_searchinfo.Name) + "%'";
            if (_searchinfo.FilterNameBy == Globals.FilterNameBy.EndWith)
                return _searchinfo.Name.Length == 0 ? "" : "like '%" + EscapeQuotes(_searchinfo.Name) + "'";

            return "";//no searhing for the name!
        }

        //doubles the quotes so the name stays inside the literal
        private static string EscapeQuotes(string _value)
        {
            // Quotes are doubled because the fragment is placed inside a SQL string literal; null
            // passes through unchanged.
            return _value == null ? _value : _value.Replace("'", "''");
        }

        //searching: any telephone for this guy?
        private PersonTelephoneInfo[] GetPersonTelephones(int PersonId)
        {
            // Returns null for an id of 0 or less, and an empty array when the person has no
            // telephones.
            if (PersonId <= 0)
                return null;

            List<PersonTelephoneInfo> _list = new List<PersonTelephoneInfo>();
            PersonTelephoneInfo _info = null;

            string strSQLCmd = "GetPersonTelephones";

            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@PersonId",PersonId),
                 };
            IDataReader _reader = SqlHelper.ExecStoredProc(strSQLCmd, sqlParams);

            try
            {
                while (_reader.Read())
                {
                    _info = new PersonTelephoneInfo();
                    _info.PersonId = PersonId;
                    _info.Number = DBNull.Value != _reader.GetValue(2) ? _reader.GetString(2) : "";
                    _info.WorkExt = _reader.GetValue(4) == DBNull.Value ? 0 : _reader.GetInt32(4);
                    _info.TelephoneType = (Globals.TelephoneTypes)(DBNull.Value != _reader.GetValue(3) ? _reader.GetInt32(3) : 0);
                    _info.CreatedDate = _reader.GetDateTime(5);
                    _info.LastModifiedDate = _reader.GetDateTime(6);

                    _list.Add(_info);
                }
            }
            finally
            {
                _reader.Close();
            }

            return _list.ToArray();

        }


        /// <summary>
        /// add telephones!Notice we shouldn't update the other telephone. Just those which had
        /// been deleted one time
        /// If the person we use hadn't deleted before, we should delete that person's telephone's
        /// And then update the new ones here
        /// </summary>
        /// <param name="_PersonId"></param>
        /// <param name="_Infos"></param>
        /// <returns></returns>
        private bool AddPersonTelephones(int _PersonId, PersonTelephoneInfo[] _Infos)
        {
            if (null == _Infos)
                return true;//nothing to change

            //If the guy hadn't deleted before we should proceed deletion now
            DeletePersonTelephones(_PersonId);

            if (_Infos.Length == 0)
                return true;

            foreach (PersonTelephoneInfo _info in _Infos)
            {
                // Each item's PersonId is overwritten so it matches the person being saved.
                _info.PersonId = _PersonId;

                //The command will add the telephones for the person with AutoId as inputted one!
                string strSQLCmd = "AddPersonTelephone";
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@PersonId",_info.PersonId),
                    new SqlParameter("@Number",_info.Number),
                    new SqlParameter("@Tele_Type",(int)_info.TelephoneType),
                    new SqlParameter("@WorkExt",_info.WorkExt),
             };

                int AffectedRecords = SqlHelper.ExecStoredProc_Scalar(strSQLCmd, sqlParams);
                if (AffectedRecords <= 0)
                    return false;
            }
            return true;

        }
        /// <summary>
        /// delete the the person's telephone for whom updating is running!
        /// </summary>
        /// <param name="_PersonId"></param>
        /// <returns></returns>
        private bool DeletePersonTelephones(int _PersonId)
        {
            string strSQLCmd = "DeletePersonTelephones";
            SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@AutoId",_PersonId),
                 };

            int AffectedRecords = SqlHelper.ExecStoredProc_Scalar(strSQLCmd, sqlParams);
            if (AffectedRecords <= 0)
                return false;
            else
                return true;
        }
        #endregion

        #endregion

    }
}

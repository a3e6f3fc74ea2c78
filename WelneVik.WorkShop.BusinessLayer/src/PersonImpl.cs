/*
 * Stores and loads people and their telephones through DataLayer stored procedures. Add and Modify
 * write the person row first and then pass the telephone array to AddPersonTelephones. That method
 * clears the person's stored numbers and inserts each entry in turn. GetInfo reads one person with
 * its group and then loads the telephones in a separate query. Find gets people, groups and
 * telephones in one result set, one telephone per row, and folds consecutive rows with the same
 * person id into one PersonInfo. The name filter and the ordering are built here as SQL text and
 * passed to GetPersons as parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using WelneVik.WorkShop.DataLayer;

namespace WelneVik.WorkShop.BusinessLayer
{
    internal class PersonImpl : PersonProvider
    {
        /// <summary>
        /// Returns null for a non-positive id and an empty array when no rows come back. Columns
        /// are read by position: 2 is the number, 3 the type, 4 the extension, 5 the created date
        /// and 6 the last-modified date. AutoId is not filled.
        /// </summary>
        private PersonTelephoneInfo[] GetPersonTelephones(int PersonId)
        {
            if (PersonId <= 0) return null;

            List<PersonTelephoneInfo> list = new List<PersonTelephoneInfo>();
            PersonTelephoneInfo Tele_Info = null;

            IDataReader reader = DataLayer.DataLayer.ExecStoredProc("GetPersonTelephones",
                                                                        new SqlParameter("@PersonId", PersonId)
                                                                    );
            try
            {
                while (reader.Read())
                {
                    Tele_Info = new PersonTelephoneInfo();
                    Tele_Info.PersonId = PersonId;
                    // A null number becomes an empty string, a null extension becomes 0, and a
                    // null type becomes 0, which is TelephoneTypes.ALL.
                    Tele_Info.Number = reader.GetValue(2) != DBNull.Value ? reader.GetString(2) : "";
                    Tele_Info.WorkExt = reader.GetValue(4) == DBNull.Value ? 0 : reader.GetInt32(4);
                    Tele_Info.TelephoneType = (Globals.TelephoneTypes)(reader.GetValue(3) != DBNull.Value ? reader.GetInt32(3) : 0);
                    Tele_Info.CreatedDate = reader.GetDateTime(5);
                    Tele_Info.LastModifiedDate = reader.GetDateTime(6);

                    list.Add(Tele_Info);
                }
            }
            finally
            {
                reader.Close();
            }

            return list.ToArray();
        }

        /// <summary>
        /// Replaces the person's stored numbers with _Infos. Inserts stop at the first one whose
        /// scalar is zero or less, and the method then returns false. By then the old numbers are
        /// already deleted, and the entries inserted before that one remain stored.
        /// </summary>
        private bool AddPersonTelephones(int _PersonId, PersonTelephoneInfo[] _Infos)
        {
            // A null array leaves the stored numbers untouched; an empty one removes them.
            if (null == _Infos) return true;

            // The delete's result is not checked, so the inserts go ahead even when the delete
            // reports zero.
            DeletePersonTelephones(_PersonId);
            if (_Infos.Length == 0) return true;

            foreach (PersonTelephoneInfo Tele_Info in _Infos)
            {
                // Each entry the caller supplied is stamped with the owning id, so the caller's
                // objects are changed in place.
                Tele_Info.PersonId = _PersonId;

                int reValue = DataLayer.DataLayer.ExecStoredProc_Scalar("AddPersonTelephone",
                                                                            new SqlParameter("@PersonId", Tele_Info.PersonId),
                                                                            new SqlParameter("@Number", Tele_Info.Number),
                                                                            new SqlParameter("@Tele_Type", (int)Tele_Info.TelephoneType),
                                                                            new SqlParameter("@WorkExt", Tele_Info.WorkExt)
                                                                        );

                if (reValue <= 0) return false;
            }

            return true;

        }

        private bool DeletePersonTelephones(int _PersonId)
        {

            int reValue = DataLayer.DataLayer.ExecStoredProc_Scalar("DeletePersonTelephones",
                                                                        new SqlParameter("@AutoId", _PersonId)
                                                                    );
            if (reValue <= 0) return false;

            return true;
        }

        public override PersonInfo GetInfo(int _PersonId)
        {
            // Non-positive ids return null without a query.
            if (_PersonId <= 0) return null;

            PersonInfo _info = null;
            GroupInfo _group = null;

            IDataReader reader = DataLayer.DataLayer.ExecStoredProc("GetPersonInfo"
                                                                        , new SqlParameter("@AutoId", _PersonId)
                                                                    );
            try
            {
                // With several rows, each one replaces the last; with no rows the result stays
                // null and no telephones are fetched.
                while (reader.Read())
                {
                    _info = new PersonInfo();
                    // The id comes from the argument, and column 0 is skipped.
                    _info.AutoId = _PersonId;
                    _info.FName = reader.GetString(1);
                    _info.LName = reader.GetString(2);
                    // Nullable text columns and Image read as null here, whereas Find turns a null
                    // JobTitle or EMail into an empty string.
                    _info.JobTitle = (reader.GetValue(3) != DBNull.Value ? reader.GetString(3) : null);
                    _info.BirthDate = reader.GetDateTime(4);
                    _info.Address = reader.GetValue(5) != DBNull.Value ? reader.GetString(5) : null;
                    _info.EMail = reader.GetValue(6) != DBNull.Value ? reader.GetString(6) : null;
                    _info.Note = reader.GetValue(7) != DBNull.Value ? reader.GetString(7) : null;
                    _info.Image = reader.GetValue(8) != DBNull.Value ? (byte[])reader.GetValue(8) : null;
                    _info.CreatedDate = reader.GetDateTime(9);
                    _info.LastModifiedDate = reader.GetDateTime(10);

                    // Columns 11 to 13 carry the person's group, and a null parent reads as 0.
                    _group = new GroupInfo();
                    _group.AutoId = reader.GetInt32(11);
                    _group.Name = reader.GetString(12);
                    _group.ParentGroup = reader.GetValue(13) == DBNull.Value ? 0 : reader.GetInt32(13);

                    _info.Group = _group;
                    // The telephones come from a second query, GetPersonTelephones, issued while
                    // this reader is still open.
                    _info.Telephones = GetPersonTelephones(_PersonId);
                }
            }
            finally
            {
                reader.Close();
            }

            return _info;
        }

        /// <summary>
        /// _info.Group must be non-null because Group.AutoId is read; the positive scalar is the
        /// new person's id.
        /// </summary>
        public override bool Add(PersonInfo _info)
        {
            int reValue = DataLayer.DataLayer.ExecStoredProc_Scalar("AddPerson"
                                                                         , new SqlParameter("@FName", _info.FName)
                                                                         , new SqlParameter("@LName", _info.LName)
                                                                         , new SqlParameter("@JobTitle", _info.JobTitle)
                                                                         , new SqlParameter("@BirthDate", _info.BirthDate)
                                                                         , new SqlParameter("@Address", _info.Address)
                                                                         , new SqlParameter("@EMail", _info.EMail)
                                                                         , new SqlParameter("@GroupId", _info.Group.AutoId)
                                                                         , new SqlParameter("@Note", _info.Note)
                                                                         , new SqlParameter("@Image", _info.Image)
                                                                    );
            // A non-positive scalar means the person was not added, and no telephones are written.
            if (reValue <= 0) return false;

            // add telephones
            if (!AddPersonTelephones(reValue, _info.Telephones)) return false;

            // AutoId is set only when the telephones also succeed. After a telephone failure the
            // person row exists, but the caller's AutoId is unchanged.
            _info.AutoId = reValue;
            return true;
        }

        public override bool Modify(PersonInfo _info)
        {
            // An object without a positive id is rejected before any database call.
            if (_info.AutoId <= 0) return false;

            // BirthDate and LastModifiedDate go to UpdatePerson as formatted strings rather than
            // DateTime values, and LastModifiedDate comes from the local clock at call time.
            int reValue = DataLayer.DataLayer.ExecStoredProc_Scalar("UpdatePerson"
                                                                 , new SqlParameter("@PersonId", _info.AutoId)
                                                                 , new SqlParameter("@FName", _info.FName)
                                                                 , new SqlParameter("@LName", _info.LName)
                                                                 , new SqlParameter("@JobTitle", _info.JobTitle)
                                                                 , new SqlParameter("@BirthDate", _info.BirthDate.ToString("yyy-MM-dd"))
                                                                 , new SqlParameter("@Address", _info.Address)
                                                                 , new SqlParameter("@EMail", _info.EMail)
                                                                 , new SqlParameter("@GroupId", _info.Group.AutoId)
                                                                 , new SqlParameter("@Note", _info.Note)
                                                                 , new SqlParameter("@Image", _info.Image)
                                                                 , new SqlParameter("@LastModifiedDate", DateTime.Now.ToString("yyy-MM-dd"))
                                                                );
            if (reValue <= 0) return false;

            // add telephones
            if (!AddPersonTelephones(_info.AutoId, _info.Telephones)) return false;

            // AutoId is replaced by the UpdatePerson scalar, and only when the telephone step also
            // succeeded.
            _info.AutoId = reValue;
            return true;

        }

        public override bool Delete(int _PersonId)
        {
            int reValue = DataLayer.DataLayer.ExecStoredProc_Scalar("DeletePerson"
                                                                        , new SqlParameter("@AutoId", _PersonId)
                                                                    );
            // Returns true only when DeletePerson's scalar is positive.
            if (reValue <= 0) return false;

            return true;
        }

        /// <summary>
        /// Runs the search with a default SearchCriteriaInfo: no name filter, empty date bounds,
        /// TelephoneTypes.ALL and no ordering.
        /// </summary>
        public override PersonInfo[] Find()
        {
            SearchCriteriaInfo Searchinfo = new SearchCriteriaInfo();
            return Find(Searchinfo);
        }

        public override PersonInfo[] Find(SearchCriteriaInfo _Searchinfo)
        {
            // A null criteria object returns null, not an empty array.
            if (null == _Searchinfo) return null;

            // An unset DateTime formats as 0001-01-01, which the parameter list below turns into
            // an empty string.
            string sFromDate = _Searchinfo.FromDate.ToString("yyyy-MM-dd");
            string sToDate = _Searchinfo.ToDate.ToString("yyyy-MM-dd");
            string sOrderBy = GetSortFields(_Searchinfo);
            string sName = GetNameField(_Searchinfo);

            // @Name and @Sort carry SQL fragments built by GetNameField and GetSortFields, not
            // plain values.
            IDataReader reader = DataLayer.DataLayer.ExecStoredProc("GetPersons"
                                                                , new SqlParameter("@Name", sName)
                                                                , new SqlParameter("@GroupId", _Searchinfo.GroupId)
                                                                , new SqlParameter("@BirthdateFrom", sFromDate == "0001-01-01" ? "" : sFromDate)
                                                                , new SqlParameter("@BirthdateTo", sToDate == "0001-01-01" ? "" : sToDate)
                                                                , new SqlParameter("@Teletype", (int)_Searchinfo.TelephoneType)
                                                                , new SqlParameter("@TeleNumber", _Searchinfo.TeleNumber)
                                                                , new SqlParameter("@Sort", sOrderBy)
                                                            );

            // Holds the id of the person being built; 0 means no person has started yet, which is
            // why the flushes check for a positive id.
            int lastPersonId = 0;
            List<PersonInfo> list_persons = new List<PersonInfo>();

            List<PersonTelephoneInfo> list_telephones = null;
            PersonTelephoneInfo Tele_Info = null;
            GroupInfo _group = null;
            PersonInfo _PersonInfo = null;

            try
            {
                while (reader.Read())
                {
                    // A new id starts a new person. The loop relies on each person's rows arriving
                    // one after another, because an id that came back later would start a second
                    // PersonInfo.
                    if (reader.GetInt32(0) != lastPersonId)
                    {
                        // fill info
                        if (lastPersonId > 0)
                        {
                            // Flushes the previous person together with the telephones gathered
                            // from its rows.
                            _PersonInfo.Telephones = (list_telephones == null ? null : list_telephones.ToArray());
                            list_persons.Add(_PersonInfo);
                        }

                        _PersonInfo = new PersonInfo();
                        list_telephones = new List<PersonTelephoneInfo>();
                        // update all info
                        _PersonInfo.AutoId = reader.GetInt32(0);
                        _PersonInfo.FName = reader.GetString(1);
                        _PersonInfo.LName = reader.GetString(2);
                        // A null JobTitle or EMail becomes an empty string here, unlike in
                        // GetInfo; Address, Note, Image and the dates are not read.
                        _PersonInfo.JobTitle = (reader.GetValue(3) != DBNull.Value ? reader.GetString(3) : "");
                        _PersonInfo.BirthDate = reader.GetDateTime(4);
                        _PersonInfo.EMail = (reader.GetValue(5) != DBNull.Value ? reader.GetString(5) : "");

                        _group = new GroupInfo();
                        // Columns 6 to 8 hold the group, and columns 9 to 11 hold the telephone on
                        // this row.
                        _group.AutoId = reader.GetInt32(6);
                        _group.Name = reader.GetString(7);
                        _group.ParentGroup = reader.GetValue(8) == DBNull.Value ? 0 : reader.GetInt32(8);

                        _PersonInfo.Group = _group;

                    }

                    // update Tele_Info
                    Tele_Info = new PersonTelephoneInfo();
                    // Every row, the first of each person included, adds one telephone, so a
                    // person spread over three rows gets three entries. Null columns give an empty
                    // number, extension 0 and type ALL.
                    Tele_Info.PersonId = _PersonInfo.AutoId;
                    Tele_Info.Number = reader.GetValue(9) != DBNull.Value ? reader.GetString(9) : "";
                    Tele_Info.WorkExt = reader.GetValue(11) == DBNull.Value ? 0 : reader.GetInt32(11);
                    Tele_Info.TelephoneType = (Globals.TelephoneTypes)(reader.GetValue(10) != DBNull.Value ? reader.GetInt32(10) : 0);

                    list_telephones.Add(Tele_Info);
                    // Recorded after the telephone is added, so the next row can compare its id
                    // against it.
                    lastPersonId = _PersonInfo.AutoId;
                }

                // The last person is never followed by an id change, so it is flushed after the
                // loop; with no rows the list stays empty.
                if (lastPersonId > 0)
                {
                    _PersonInfo.Telephones = (list_telephones == null ? null : list_telephones.ToArray());
                    list_persons.Add(_PersonInfo);
                }
            }
            finally
            {
                reader.Close();
            }

            return list_persons == null ? null : list_persons.ToArray();
        }

        /// <summary>
        /// Builds a LIKE clause from Name. Contains and ALL wrap the name in % on both sides,
        /// StartWith puts % after it and EndWith puts it before. AsText, any other value and an
        /// empty Name all give an empty string. Single quotes are doubled, so a'b with StartWith
        /// yields like 'a''b%'.
        /// </summary>
        private string GetNameField(SearchCriteriaInfo _searchinfo)
        {
            if ((_searchinfo.FilterNameBy == Globals.FilterNameBy.ALL) || (_searchinfo.FilterNameBy == Globals.FilterNameBy.Contains) )
            {
                return (_searchinfo.Name.Length == 0 ? "" : "like '%" + _searchinfo.Name.Replace("'", "''") + "%'");
            }

            if (_searchinfo.FilterNameBy == Globals.FilterNameBy.StartWith)
            {
                return (_searchinfo.Name.Length == 0 ? "" : "like '" + _searchinfo.Name.Replace("'", "''") + "%'");
            }

            if (_searchinfo.FilterNameBy == Globals.FilterNameBy.EndWith)
            {
                return (_searchinfo.Name.Length == 0 ? "" : "like '%" + _searchinfo.Name.Replace("'", "''") + "'");
            }

            return "";
        }

        private string GetSortFields(SearchCriteriaInfo _searchinfo)
        {
            // With no sort flag set, the result is an empty string, and that is what Find sends
            // when nothing is to be ordered.
            if (!(_searchinfo.SortByBirthDate || _searchinfo.SortByGroup || _searchinfo.SortByName || _searchinfo.SortByTele )) return "";

            string orderby = "";
            // Each chosen field is followed by this separator, so Desc applies to every chosen
            // field at once.
            string order = ",";
            if (_searchinfo.SortBy == Globals.SortBy.Desc) order = " Desc,";

            // Fields are joined in the fixed order name, group, number, birth date, no matter
            // which flags were set.
            if (_searchinfo.SortByName) orderby = orderby + " FName + ' ' + LName  " + order;
            if (_searchinfo.SortByGroup) orderby = orderby + " GroupId " + order;
            if (_searchinfo.SortByTele) orderby = orderby + " Number " + order;
            if (_searchinfo.SortByBirthDate) orderby = orderby + " BirthDate " + order;

            // Removes the trailing comma; for example, SortByName and SortByBirthDate with Desc
            // end as " FName + ' ' + LName   Desc, BirthDate  Desc".
            orderby = orderby.TrimEnd(new char[] { ',' });

            return orderby;
        }

    }
}

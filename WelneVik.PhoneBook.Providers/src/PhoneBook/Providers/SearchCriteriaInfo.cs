/*
 * Bundles the filter and sort options for a person search: a name with a match mode, a group id, a
 * phone type and number, a date range, and a sort direction with flags for which fields to sort
 * on. Each property is a plain get/set field, so nothing here checks that FromDate comes before
 * ToDate or that any sort flag is set.
 */
using System;

namespace WelneVik.PhoneBook.Providers
{
    public class SearchCriteriaInfo
    {
        #region Properties
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private int _GroupId;

        public int GroupId
        {
            get { return _GroupId; }
            set { _GroupId = value; }
        }
        /// <summary>
        /// FilterNameBy has no member with value 0, so until set this holds an unnamed value.
        /// </summary>
        private Globals.FilterNameBy _FilterNameBy;

        public Globals.FilterNameBy FilterNameBy
        {
            get { return _FilterNameBy; }
            set { _FilterNameBy = value; }
        }
        /// <summary>
        /// Reads as TelephoneTypes.ALL until set, since ALL is 0.
        /// </summary>
        private Globals.TelephoneTypes _TelephoneType;

        public Globals.TelephoneTypes TelephoneType
        {
            get { return _TelephoneType; }
            set { _TelephoneType = value; }
        }
        private string _TeleNumber;

        public string TeleNumber
        {
            get { return _TeleNumber; }
            set { _TeleNumber = value; }
        }
        private DateTime _FromDate;

        public DateTime FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }
        private DateTime _ToDate;

        public DateTime ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }
        private Globals.SortBy _SortBy;

        public Globals.SortBy SortBy
        {
            get { return _SortBy; }
            set { _SortBy = value; }
        }
        /// <summary>
        /// The four sort flags are separate bools, so several can be true at once, while a single
        /// SortBy field holds the direction.
        /// </summary>
        private bool _SortByName;

        public bool SortByName
        {
            get { return _SortByName; }
            set { _SortByName = value; }
        }
        private bool _SortByGroup;

        public bool SortByGroup
        {
            get { return _SortByGroup; }
            set { _SortByGroup = value; }
        }
        private bool _SortByTele;

        public bool SortByTele
        {
            get { return _SortByTele; }
            set { _SortByTele = value; }
        }
        private bool _SortByBirthDate;

        public bool SortByBirthDate
        {
            get { return _SortByBirthDate; }
            set { _SortByBirthDate = value; }
        }
        #endregion
    }
}

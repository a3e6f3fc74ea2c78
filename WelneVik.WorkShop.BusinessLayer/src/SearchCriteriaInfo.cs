/*
 * Filter and sort options that PersonImpl.Find turns into GetPersons parameters. An object left at
 * its defaults applies no name filter, no birth-date bounds and no ordering.
 */
using System;

namespace WelneVik.WorkShop.BusinessLayer
{
    public class SearchCriteriaInfo
    {
        /// <summary>
        /// Read only for the ALL, Contains, StartWith and EndWith modes, and those modes need it
        /// non-null.
        /// </summary>
        private string _Name;
        private int _GroupId;
        /// <summary>
        /// Defaults to 0, which is no member because ALL starts at 1, so a default object sends an
        /// empty name filter; AsText also sends none.
        /// </summary>
        private Globals.FilterNameBy _FilterNameBy;
        private Globals.TelephoneTypes _TelephoneType;
        private string _TeleNumber;
        /// <summary>
        /// When left at DateTime.MinValue, the bound formats to 0001-01-01 and is sent as an empty
        /// string.
        /// </summary>
        private DateTime _FromDate;
        private DateTime _ToDate;
        /// <summary>
        /// Only Desc changes the direction; any other value, including the default 0, sorts
        /// ascending.
        /// </summary>
        private Globals.SortBy _SortBy;
        private bool _SortByName;
        private bool _SortByGroup;
        private bool _SortByTele;
        private bool _SortByBirthDate;

    public string Name { get { return _Name; } set { _Name = value; } }
    public int GroupId { get { return _GroupId; } set { _GroupId = value; } }
    public Globals.FilterNameBy FilterNameBy { get { return _FilterNameBy; } set { _FilterNameBy = value; } }
    public Globals.TelephoneTypes TelephoneType { get { return _TelephoneType; } set { _TelephoneType = value; } }
    public string TeleNumber { get { return _TeleNumber; } set { _TeleNumber = value; } }
    public DateTime FromDate { get { return _FromDate; } set { _FromDate = value; } }
    public DateTime ToDate { get { return _ToDate; } set { _ToDate = value; } }
    public Globals.SortBy SortBy { get { return _SortBy; } set { _SortBy = value; } }
    public bool SortByName { get { return _SortByName; } set {_SortByName = value; } }
    public bool SortByGroup { get { return _SortByGroup; } set {_SortByGroup = value; } }
    public bool SortByTele { get { return _SortByTele; } set {_SortByTele = value; } }
    public bool SortByBirthDate { get { return _SortByBirthDate; } set {_SortByBirthDate = value; } }
    }
}

/*
 * Plain bag of search settings: a name text with a match mode, a group id, a telephone type and
 * number, a date range, and a sort direction with four separate sort flags. Nothing here checks
 * that FromDate comes before ToDate or that only one sort flag is set.
 */
using System;
namespace TelnoFen.PhoneBook.Providers
{
	public class SearchCriteriaInfo
	{
		private string _Name;
		private int _GroupId;
		/// <summary>
		/// Unset, this holds 0, which is none of the named FilterNameBy members.
		/// </summary>
		private Globals.FilterNameBy _FilterNameBy;
		private Globals.TelephoneTypes _TelephoneType;
		private string _TeleNumber;
		private DateTime _FromDate;
		private DateTime _ToDate;
		/// <summary>
		/// Likewise 0 when unset, neither Asc nor Desc.
		/// </summary>
		private Globals.SortBy _SortBy;
		private bool _SortByName;
		private bool _SortByGroup;
		private bool _SortByTele;
		private bool _SortByBirthDate;
	
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
	
		public int GroupId
		{
			get { return _GroupId; }
			set { _GroupId = value; }
		}
	
		public Globals.FilterNameBy FilterNameBy
		{
			get { return _FilterNameBy; }
			set { _FilterNameBy = value; }
		}
	
		public Globals.TelephoneTypes TelephoneType
		{
			get { return _TelephoneType; }
			set { _TelephoneType = value; }
		}
	
		public string TeleNumber
		{
			get { return _TeleNumber; }
			set { _TeleNumber = value; }
		}
	
		public DateTime FromDate
		{
			get { return _FromDate; }
			set { _FromDate = value; }
		}
	
		public DateTime ToDate
		{
			get { return _ToDate; }
			set { _ToDate = value; }
		}
	
		public Globals.SortBy SortBy
		{
			get { return _SortBy; }
			set { _SortBy = value; }
		}
	
		public bool SortByName
		{
			get { return _SortByName; }
			set { _SortByName = value; }
		}
	
		public bool SortByGroup
		{
			get { return _SortByGroup; }
			set { _SortByGroup = value; }
		}
	
		public bool SortByTele
		{
			get { return _SortByTele; }
			set { _SortByTele = value; }
		}
	
		public bool SortByBirthDate
		{
			get { return _SortByBirthDate; }
			set { _SortByBirthDate = value; }
		}
	}
}

/*
 * Groups enums with explicitly numbered Int32 members, used by the search, person and telephone
 * data classes.
 */
using System;
namespace TelnoFen.PhoneBook.Providers
{
	public class Globals
	{
		public Globals()
		{
		}
		public enum FilterNameBy : Int32
		{
			ALL = 1,
			AsText = 2,
			Contains = 3,
			StartWith = 4,
			EndWith = 5
		}
	
		public enum Providers : Int32
		{
			SqlPerson = 1,
			OraclePerson = 2,
			SqlGroup = 3,
			OracleGroup = 4,
			AccessPerson = 5,
			ActiveDirtectoryPerson = 6
		}
	
		public enum SortBy : Int32
		{
			Asc = 1,
			Desc = 2
		}
	
		public enum TelephoneTypes : Int32
		{
			/// <summary>
			/// ALL is 0 here, the default of an unset field, whereas FilterNameBy.ALL is 1.
			/// </summary>
			ALL = 0,
			Work = 1,
			Mobile = 2,
			Home = 3
		}
	}
}

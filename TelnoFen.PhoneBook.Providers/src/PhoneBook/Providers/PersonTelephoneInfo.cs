/*
 * Plain data holder for one telephone number, the element type of PersonInfo.Telephones. It
 * carries a PersonId int rather than a PersonInfo reference, and types the number with
 * Globals.TelephoneTypes.
 */
using System;
namespace TelnoFen.PhoneBook.Providers
{
	public class PersonTelephoneInfo
	{
		private int _AutoId;
		private int _PersonId;
		private string _Number;
		/// <summary>
		/// Left unset, this is 0, which is TelephoneTypes.ALL.
		/// </summary>
		private TelnoFen.PhoneBook.Providers.Globals.TelephoneTypes _TelephoneType;
		/// <summary>
		/// An int, so it keeps no leading zeros, and an unset value reads as 0.
		/// </summary>
		private int _WorkExt;
		private DateTime _CreatedDate;
		private DateTime _LastModifiedDate;
	
		public int AutoId
		{
			get { return _AutoId; }
			set { _AutoId = value; }
		}
	
		public int PersonId
		{
			get { return _PersonId; }
			set { _PersonId = value; }
		}
	
		public string Number
		{
			get { return _Number; }
			set { _Number = value; }
		}
	
		public TelnoFen.PhoneBook.Providers.Globals.TelephoneTypes TelephoneType
		{
			get { return _TelephoneType; }
			set { _TelephoneType = value; }
		}
	
		public int WorkExt
		{
			get { return _WorkExt; }
			set { _WorkExt = value; }
		}
	
		public DateTime CreatedDate
		{
			get { return _CreatedDate; }
			set { _CreatedDate = value; }
		}
	
		public DateTime LastModifiedDate
		{
			get { return _LastModifiedDate; }
			set { _LastModifiedDate = value; }
		}
	}
}

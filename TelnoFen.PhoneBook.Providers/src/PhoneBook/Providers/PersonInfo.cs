/*
 * Plain data holder for one person, with no logic beyond property get and set. It nests a
 * GroupInfo object and an array of PersonTelephoneInfo, so a person with a group and telephones
 * travels as one object graph. Every setter stores the value as given, with no checks.
 */
using System;
namespace TelnoFen.PhoneBook.Providers
{
	public class PersonInfo
	{
		private int _AutoId;
		private string _FName;
		private string _LName;
		private string _JobTitle;
		/// <summary>
		/// Unset DateTime fields, such as this one, hold DateTime.MinValue.
		/// </summary>
		private DateTime _BirthDate;
		private string _Address;
		private string _EMail;
		/// <summary>
		/// The getter hands out the stored array itself, so changing its elements changes this
		/// person; it stays null until set.
		/// </summary>
		private PersonTelephoneInfo[] _Telephones;
		private byte[] _Image;
		private DateTime _LastModifiedDate;
		private GroupInfo _Group;
		private DateTime _CreatedDate;
		private string _Note;
	
		public int AutoId
		{
			get { return _AutoId; }
			set { _AutoId = value; }
		}
	
		public string FName
		{
			get { return _FName; }
			set { _FName = value; }
		}
	
		public string LName
		{
			get { return _LName; }
			set { _LName = value; }
		}
	
		public string JobTitle
		{
			get { return _JobTitle; }
			set { _JobTitle = value; }
		}
	
		public GroupInfo Group
		{
			get { return _Group; }
			set { _Group = value; }
		}
	
		public DateTime BirthDate
		{
			get { return _BirthDate; }
			set { _BirthDate = value; }
		}
	
		public string Address
		{
			get { return _Address; }
			set { _Address = value; }
		}
	
		public string EMail
		{
			get { return _EMail; }
			set { _EMail = value; }
		}
	
		public PersonTelephoneInfo[] Telephones
		{
			get { return _Telephones; }
			set { _Telephones = value; }
		}
	
		public string Note
		{
			get { return _Note; }
			set { _Note = value; }
		}
	
		public byte[] Image
		{
			get { return _Image; }
			set { _Image = value; }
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

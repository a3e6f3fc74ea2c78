/*
 * Plain data holder for a group: an id, a name and the parent group as an int rather than a
 * GroupInfo reference.
 */
namespace TelnoFen.PhoneBook.Providers
{
	public class GroupInfo
	{
		private int _AutoId;
		private string _Name;
		private int _ParentGroup;
	
		public int AutoId
		{
			get { return _AutoId; }
			set { _AutoId = value; }
		}
	
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
	
		public int ParentGroup
		{
			get { return _ParentGroup; }
			set { _ParentGroup = value; }
		}
	}
}

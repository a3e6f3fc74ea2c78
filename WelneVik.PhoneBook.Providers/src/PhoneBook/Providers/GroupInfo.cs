/*
 * Holds one group's id, name and parent group id as plain get/set properties, with no checks on
 * what is stored.
 */
namespace WelneVik.PhoneBook.Providers
{
    public class GroupInfo
    {
        #region Properties
        private int _AutoId;

        public int AutoId
        {
            get { return _AutoId; }
            set { _AutoId = value; }
        }
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// The parent is stored as a bare int id rather than a GroupInfo reference, so groups point
        /// to their parent by number.
        /// </summary>
        private int _ParentGroup;

        public int ParentGroup
        {
            get { return _ParentGroup; }
            set { _ParentGroup = value; }
        }
        #endregion
    }
}

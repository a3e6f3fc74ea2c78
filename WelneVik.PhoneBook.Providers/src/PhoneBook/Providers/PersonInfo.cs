/*
 * Carries one person's contact record as plain get/set properties: names, job title, birth date,
 * address, email, note, photo bytes, group and phone numbers, plus created and modified times.
 * Setters store what they are given without checks, and getters hand back the same array and
 * object references, so a caller that edits a returned array or group edits this record too.
 */
using System;

namespace WelneVik.PhoneBook.Providers
{
    public class PersonInfo
    {
        #region Properties
        private int _AutoId;

        public int AutoId
        {
            get { return _AutoId; }
            set { _AutoId = value; }
        }
        private string _FName;

        public string FName
        {
            get { return _FName; }
            set { _FName = value; }
        }
        private string _LName;

        public string LName
        {
            get { return _LName; }
            set { _LName = value; }
        }
        private string _JobTitle;

        public string JobTitle
        {
            get { return _JobTitle; }
            set { _JobTitle = value; }
        }
        /// <summary>
        /// A DateTime field that is never set holds DateTime.MinValue, which is a value rather than
        /// null.
        /// </summary>
        private DateTime _BirthDate;

        public DateTime BirthDate
        {
            get { return _BirthDate; }
            set { _BirthDate = value; }
        }
        private string _Address;

        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        private string _EMail;

        public string EMail
        {
            get { return _EMail; }
            set { _EMail = value; }
        }
        /// <summary>
        /// Null until assigned; each entry carries its own PersonId, which nothing here keeps in
        /// line with AutoId.
        /// </summary>
        private PersonTelephoneInfo[] _Telephones;

        public PersonTelephoneInfo[] Telephones
        {
            get { return _Telephones; }
            set { _Telephones = value; }
        }
        private string _Note;

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }
        /// <summary>
        /// Raw bytes only; no image format is recorded here.
        /// </summary>
        private byte[] _Image;

        public byte[] Image
        {
            get { return _Image; }
            set { _Image = value; }
        }
        private DateTime _CreatedDate;

        public DateTime CreatedDate
        {
            get { return _CreatedDate; }
            set { _CreatedDate = value; }
        }
        private DateTime _LastModifiedDate;

        public DateTime LastModifiedDate
        {
            get { return _LastModifiedDate; }
            set { _LastModifiedDate = value; }
        }
        /// <summary>
        /// Holds a whole GroupInfo object, unlike GroupInfo.ParentGroup, which stores only an id.
        /// </summary>
        private GroupInfo _Group;

        public GroupInfo Group
        {
            get { return _Group; }
            set { _Group = value; }
        }
        #endregion
    }
}

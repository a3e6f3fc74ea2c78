/*
 * Carries one person between callers and PersonImpl. GetInfo fills every field, group and
 * telephones included. Find fills only the id, the names, the job title, the birth date, the
 * e-mail, the group and the telephones. Add and Modify send the fields as stored-procedure
 * parameters, and Add writes the new id into AutoId.
 */
using System;

namespace WelneVik.WorkShop.BusinessLayer
{
    public class PersonInfo
    {
        private int _AutoId;
        private string _FName;
        private string _LName;
        /// <summary>
        /// A null column reads as null in GetInfo but as an empty string in Find.
        /// </summary>
        private string _JobTitle;
        private DateTime _BirthDate;
        private string _Address;
        private string _EMail;
        /// <summary>
        /// Add and Modify replace the stored numbers with this array when it is non-null; an empty
        /// one removes them.
        /// </summary>
        private PersonTelephoneInfo[] _Telephones;
        private string _Note;
        /// <summary>
        /// A null column reads as null; Find leaves this field unset.
        /// </summary>
        private byte[] _Image;
        private DateTime _CreatedDate;
        private DateTime _LastModifiedDate;
        /// <summary>
        /// Add and Modify read Group.AutoId, so Group must be set before either call.
        /// </summary>
        private GroupInfo _Group;

    public int AutoId { get { return _AutoId; } set { _AutoId = value; } }
    public string FName { get { return _FName; } set { _FName = value; } }
    public string LName { get { return _LName; } set { _LName = value; } }
    public string JobTitle { get { return _JobTitle; } set { _JobTitle = value; } }
    public DateTime BirthDate { get { return _BirthDate; } set { _BirthDate = value; } }
    public string Address { get { return _Address; } set { _Address = value; } }
    public string EMail { get { return _EMail; } set {  _EMail = value; } }
    public PersonTelephoneInfo[] Telephones { get { return _Telephones; } set {  _Telephones = value; } }
    public string Note { get { return _Note; } set {  _Note = value; } }
    public byte[] Image { get { return _Image; } set {  _Image = value; } }
    public DateTime CreatedDate { get { return _CreatedDate; } set { _CreatedDate=value; } }
    public DateTime LastModifiedDate { get { return _LastModifiedDate; } set { _LastModifiedDate=value; } }
    public GroupInfo Group { get { return _Group; } set {  _Group = value; } }
    }
}

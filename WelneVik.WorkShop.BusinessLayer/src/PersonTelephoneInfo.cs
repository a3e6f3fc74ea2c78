/*
 * One telephone of a person. GetPersonTelephones fills every field except AutoId, and Find fills
 * only PersonId, Number, TelephoneType and WorkExt. AddPersonTelephones overwrites PersonId before
 * inserting.
 */
using System;

namespace WelneVik.WorkShop.BusinessLayer
{
    public class PersonTelephoneInfo
    {
        private int _AutoId;
        private int _PersonId;
        private string _Number;
        /// <summary>
        /// A null type column reads as 0, TelephoneTypes.ALL, and the value is sent to the database
        /// as its integer.
        /// </summary>
        private Globals.TelephoneTypes _TelephoneType;
        private int _WorkExt;
        private DateTime _CreatedDate;
        private DateTime _LastModifiedDate;

    public int AutoId { get { return _AutoId; } set {_AutoId = value; } }
    public int PersonId { get { return _PersonId; } set {_PersonId = value; } }
    public string Number { get { return _Number; } set {_Number = value; } }
    public Globals.TelephoneTypes TelephoneType { get { return _TelephoneType; } set {_TelephoneType = value; } }
    public int WorkExt { get { return _WorkExt; } set { _WorkExt = value; } }
    public DateTime CreatedDate { get { return _CreatedDate; } set {_CreatedDate = value; } }
    public DateTime LastModifiedDate { get { return _LastModifiedDate; } set {_LastModifiedDate = value; } }
    }
}

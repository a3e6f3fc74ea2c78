/*
 * Describes one phone number of a person, linked back to the person by PersonId, with its kind, a
 * work extension and created and modified times, all as plain get/set properties.
 */
using System;

namespace WelneVik.PhoneBook.Providers
{
    public class PersonTelephoneInfo
    {
        #region Properties
        private int _AutoId;

        public int AutoId
        {
            get { return _AutoId; }
            set { _AutoId = value; }
        }
        private int _PersonId;

        public int PersonId
        {
            get { return _PersonId; }
            set { _PersonId = value; }
        }
        /// <summary>
        /// A string, so separators and leading zeros stay as entered.
        /// </summary>
        private string _Number;

        public string Number
        {
            get { return _Number; }
            set { _Number = value; }
        }
        /// <summary>
        /// Reads as TelephoneTypes.ALL until set, since ALL is 0.
        /// </summary>
        private Globals.TelephoneTypes _TelephoneType;

        public Globals.TelephoneTypes TelephoneType
        {
            get { return _TelephoneType; }
            set { _TelephoneType = value; }
        }
        /// <summary>
        /// An int, so a missing extension reads as 0 and leading zeros of an extension are lost.
        /// </summary>
        private int _WorkExt;

        public int WorkExt
        {
            get { return _WorkExt; }
            set { _WorkExt = value; }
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
        #endregion
    }
}

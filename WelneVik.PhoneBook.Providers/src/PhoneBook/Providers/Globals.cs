/*
 * Holds the enumerations shared by the phone book data classes, each member with an explicit
 * integer value.
 */
namespace WelneVik.PhoneBook.Providers
{
    public class Globals
    {
        #region Enumerter

        public enum FilterNameBy
        {
            ALL=1, AsText=2, Contains=3, StartWith=4, EndWith=5
        }
        public enum TelephoneTypes
        {
            /// <summary>
            /// ALL is 0, so a field of this type that is never set reads as ALL.
            /// </summary>
            ALL=0, Work=1, Mobile=2, Home=3
        }
        public enum SortBy
        {
            Asc=1, Desc=2
        }
        public enum Providers
        {
            SqlProvider=1, OracleProvider=2, AccessProvider=3, ActiveDirectoryProvider=4
        }
        #endregion
    }
}

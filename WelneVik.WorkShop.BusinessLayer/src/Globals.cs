/*
 * Enums for telephone kinds, name-filter modes and sort direction; TelephoneTypes values travel to
 * the database as integers.
 */
namespace WelneVik.WorkShop.BusinessLayer
{
    public class Globals
    {
        public enum TelephoneTypes { ALL = 0, Work = 1, Mobile = 2, Home = 3 }
        public enum FilterNameBy { ALL = 1, AsText, Contains, StartWith, EndWith }
        public enum SortBy { Asc = 1, Desc }
    }
}

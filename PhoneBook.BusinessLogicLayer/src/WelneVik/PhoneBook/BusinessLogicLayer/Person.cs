/*
 * Static facade that forwards person add, modify, delete and lookup calls to one PersonProvider.
 * The static constructor resolves that provider once, from InitPerson.Providers under the name of
 * Providers.SqlPerson. Each method returns the provider's result unchanged.
 */
using System.Configuration.Provider;
using WelneVik.PhoneBook.DataAccessLayer;
using WelneVik.PhoneBook.Providers;

namespace WelneVik.PhoneBook.BusinessLogicLayer
{
    abstract public class Person : Helper
    {
        private static PersonProvider objPersonProvider = null;
        static Person()
        {
            objPersonProvider = (PersonProvider)InitPerson.Providers[Providers.SqlPerson.ToString()];
        }

        #region Person CRUD Operation
        public static bool Add(PersonInfo _info)
        {
            return objPersonProvider.Add(_info);
        }

        public static bool Modify(PersonInfo _info)
        {
            return objPersonProvider.Modify(_info);
        }

        public static bool Delete(int _PersonId)
        {
            return objPersonProvider.Delete(_PersonId);
        }

        public static PersonInfo[] Find()
        {
            return objPersonProvider.Find();
        }

        public static PersonInfo GetInfo(int _PersonId)
        {
            return objPersonProvider.GetInfo(_PersonId);
        } 
        #endregion

        /// <summary>
        /// This overload passes the search criteria to the provider, so any filtering is done there
        /// rather than in this class.
        /// </summary>
        public static PersonInfo[] Find(SearchCriteriaInfo _Searchinfo)
        {
            return objPersonProvider.Find(_Searchinfo);
        }
    }
}

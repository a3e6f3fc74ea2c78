/*
 * Static facade that forwards group add, modify, delete and lookup calls to one GroupProvider. The
 * static constructor resolves that provider once, from InitGroup.Providers under the name of
 * Providers.SqlGroup. Each public method passes its arguments straight through and returns the
 * provider's result unchanged, including the root and child listings.
 */
using System.Configuration.Provider;
using WelneVik.PhoneBook.DataAccessLayer;
using WelneVik.PhoneBook.Providers;

namespace WelneVik.PhoneBook.BusinessLogicLayer
{
    abstract public class Group : Helper
    {
        private static GroupProvider objGroupProvider = null;

        static Group()
        {
            // The lookup uses the enum member's name ("SqlGroup"), not its number. The cast throws
            // if the entry found is not a GroupProvider.
            objGroupProvider = (GroupProvider)InitGroup.Providers[Providers.SqlGroup.ToString()];
        }

        #region Group CRUD Operation

        public static bool Add(GroupInfo _info)
        {
            return objGroupProvider.Add(_info);
        }

        public static bool Modify(GroupInfo _info)
        {
            return objGroupProvider.Modify(_info);
        }

        public static bool Delete(int _GroupId)
        {
            return objGroupProvider.Delete(_GroupId);
        }

        public static GroupInfo[] Find()
        {
            return objGroupProvider.Find();
        }

        public static GroupInfo[] GetRoots()
        {
            return objGroupProvider.GetRoots();
        }

        public static GroupInfo[] GetChilds(int GroupId)
        {
            return objGroupProvider.GetChilds(GroupId);
        }

        public static GroupInfo GetInfo(int _GroupId)
        {
            return objGroupProvider.GetInfo(_GroupId);
        } 
        #endregion
    }
}

/*
 * Abstract contract for storing groups, each with an id, a name and an optional parent: add,
 * modify, delete by id, list all, roots or children, fetch one.
 */
using System.Configuration.Provider;
using System.Web;

using WelneVik.PhoneBook.Providers;

namespace WelneVik.PhoneBook.DataAccessLayer
{
    public abstract class GroupProvider : ProviderBase
    {
        public abstract bool Add(GroupInfo _info);
        public abstract bool Modify(GroupInfo _info);
        public abstract bool Delete(int _GroupId);
        public abstract GroupInfo[] Find();
        public abstract GroupInfo[] GetRoots();
        public abstract GroupInfo[] GetChilds(int GroupId);

        public abstract GroupInfo GetInfo(int _GroupId);

    }
}

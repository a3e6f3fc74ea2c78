/*
 * Declares the group operations each concrete group provider must supply, and resolves one
 * configured implementation by name.
 */
using System.Configuration.Provider;
using TelnoFen.PhoneBook.Providers;

namespace TelnoFen.PhoneBook.DataAccessLayer
{
    public abstract class GroupProvider : ProviderBase
    {
        #region Abstract Members

        public abstract bool Add(GroupInfo _info);


        public abstract bool Modify(GroupInfo _info);

        public abstract bool Delete(int _GroupId);

        public abstract GroupInfo[] Find();
        public abstract GroupInfo[] GetRoots();
        public abstract GroupInfo[] GetChilds(int GroupId);
        public abstract GroupInfo GetInfo(int _GroupId);

        #endregion

        #region Static Members

        public static GroupProvider Instance(Globals.Providers _Provider)
        {
            // Each call rebuilds and reinitializes the whole list from PhoneBook/Group; an enum
            // value that matches no provider name makes the indexer return null, so this returns
            // null.
            return (GroupProvider)InitMember<GroupProvider>.Providers("PhoneBook/Group")[_Provider.ToString()];
        }

        #endregion

    }
}

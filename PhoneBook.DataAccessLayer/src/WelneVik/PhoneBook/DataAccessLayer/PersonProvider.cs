using System.Configuration.Provider;
using System.Web;

using WelneVik.PhoneBook.Providers;

namespace WelneVik.PhoneBook.DataAccessLayer
{
    /// <summary>
    /// InitPerson rejects any configured provider type that does not derive from this class.
    /// </summary>
    public abstract class PersonProvider : ProviderBase
    {
        //abstract class that must be implemented by all
        //data provider classes


        //performs a simple operation
        public abstract string GetDataPerson();
        // returns the requested info
        public abstract PersonInfo GetInfo(int _PersonId);

        public abstract bool Add(PersonInfo _info);
        public abstract bool Modify(PersonInfo _info);
        public abstract bool Delete(int _PersonId);
        public abstract PersonInfo[] Find();
        /// <summary>
        /// Overload taking search criteria, unlike the parameterless Find above.
        /// </summary>
        public abstract PersonInfo[] Find(SearchCriteriaInfo _Searchinfo);
    }
}

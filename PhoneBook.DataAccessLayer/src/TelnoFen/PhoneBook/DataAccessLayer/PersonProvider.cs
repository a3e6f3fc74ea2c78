using System.Configuration.Provider;
using TelnoFen.PhoneBook.Providers;
namespace TelnoFen.PhoneBook.DataAccessLayer
{
    /// <summary>
    /// Base for person data sources. A concrete class is picked by name from the "PhoneBook/Person"
    /// configuration section, so each subclass must be registered there under the name of a
    /// Globals.Providers value.
    /// </summary>
    public abstract class PersonProvider : ProviderBase
    {
        #region Abstract Members

        public abstract bool Add(PersonInfo _info);
        public abstract bool Modify(PersonInfo _info);
        public abstract bool Delete(int _PersonId);
        public abstract PersonInfo[] Find();
        public abstract PersonInfo GetInfo(int _PersonId);
        /// <summary>
        /// An empty criteria object is meant to return everyone; the SQL provider's parameterless
        /// Find relies on this.
        /// </summary>
        public abstract PersonInfo[] Find(SearchCriteriaInfo _Searchinfo);

        #endregion

        #region Static Members

        //This static method is the way to create the concrete instances of the provider.
        //It reads the Person section in the configuration file, and creates providers
        //based on this information.
        public static PersonProvider Instance(Globals.Providers _Provider)
        {
            //Calls the ProvidersHelper InitMember::Providers method to read the configuration
            //sections, and return the collection with concrete providers.
            //It requires the section group name as a parameter.
            return (PersonProvider)InitMember<PersonProvider>.Providers("PhoneBook/Person")[_Provider.ToString()];
        }

        #endregion
    }
}

using System.Configuration;
using System.Web;

using System.Configuration.Provider;
using System.Web.Configuration;

namespace WelneVik.PhoneBook.DataAccessLayer
{
    public class InitGroup
    {
        //a flag to ensure that Initialize() is only called once
        protected static bool isInitialized = false;

        //a collection used for storing the provider objects
        private static ProviderList providerCollection;


        //initializes the group data providers
        static InitGroup()
        {
            //execute only once - when the application starts
            Initialize();
        }
        /// <summary>
        /// Runs once, from the static constructor. If the "GroupSection/Group" section is absent,
        /// the cast yields null and reading Providers throws. That failure breaks the type
        /// initializer, so every later use of InitGroup throws too.
        /// </summary>
        private static void Initialize()
        {
            //read the SectionConfig section
            SectionConfig sectionConfig =
                (SectionConfig)ConfigurationManager.GetSection("GroupSection/Group");

            // create an instance of ProviderCollection
            providerCollection = new ProviderList();

            // create the configured providers
            ProvidersHelper.InstantiateProviders(sectionConfig.Providers,
              providerCollection, typeof(GroupProvider));

            //Locked
            providerCollection.SetReadOnly();

            //mark as initialized
            isInitialized = true;
        }



        // returns the ProviderList that contains all the data providers
        // used for data operations
        public static ProviderList Providers
        {
            // Read-only after Initialize: lookups by name work, but any Add throws
            // NotSupportedException.
            get { return providerCollection; }
        }


    }
}

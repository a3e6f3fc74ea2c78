/*
 * Configuration section whose providers element is read as a ProviderSettingsCollection, from
 * which the configured providers are built and initialized.
 */
using System.Configuration;

namespace WelneVik.PhoneBook.DataAccessLayer
{
    //a class that defines the config section
    public class SectionConfig :
              ConfigurationSection
    {

        [ConfigurationProperty("providers")]
        public ProviderSettingsCollection Providers
        {
            get { return (ProviderSettingsCollection)base["providers"]; }
        }


    }
}

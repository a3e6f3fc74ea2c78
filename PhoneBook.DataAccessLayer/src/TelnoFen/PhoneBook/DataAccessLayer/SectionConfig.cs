using System.Configuration;

namespace TelnoFen.PhoneBook.DataAccessLayer
{
    //Specifies a configuration section for the control.
    public class SectionConfig : ConfigurationSection
    {
        // Define a "providers" subelement with a "providers" CollectionAttribute.
        [ConfigurationProperty("providers")]
        public ProviderSettingsCollection Providers
        {
            // Reads the <providers> child of a PhoneBook section as a ProviderSettingsCollection.
            get { return (ProviderSettingsCollection)base["providers"]; }
        }
    }
}

using System;
using System.Configuration;
using System.Configuration.Provider;
using System.Web.Configuration;

namespace TelnoFen.PhoneBook.DataAccessLayer
{
    /// <summary>
    /// Collection of providers that rejects null entries.
    /// </summary>
    public class ProviderList : ProviderCollection
    {
        //The Add method of the provider is overridden to reject a null provider.
        public override void Add(ProviderBase provider)
        {
            //First, validate the provider.
            if (provider == null)
                throw new ArgumentNullException("The provider parameter cannot be null.");

            //Then add the valid object in the collection.
            base.Add(provider);
        }

    }
    //The InitMember class is important part of this control.
    //It provides methods for instantiating the providers, associating
    //configuration attributes etc.
    public abstract class InitMember<T>
    {
        /// <summary>
        /// Builds a new collection on every call, so every Instance call creates and initializes
        /// fresh provider objects and rereads configuration. Each call keeps its own collection.
        /// </summary>
        public static ProviderList Providers(string _providerSectionName)
        {
            //First create an instance of a section configuration.
            SectionConfig section = (SectionConfig)ConfigurationManager.GetSection(_providerSectionName);

            //Instantiate the providers.
            //Create a new provider collection.
            ProviderList providerCollection = new ProviderList();

            //Call the InstantiateProviders method with Providers as parameter.
            ProvidersHelper.InstantiateProviders(section.Providers, providerCollection, typeof(T));

            //Sets the flag to make this collection read-only.
            providerCollection.SetReadOnly();

            return providerCollection;
        }
        // Ensures the class is abstract with a single constructor.
        protected InitMember() { }
    }
}

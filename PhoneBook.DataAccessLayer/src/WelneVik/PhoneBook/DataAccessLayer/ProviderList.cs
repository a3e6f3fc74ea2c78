/*
 * A provider collection that rejects a null provider with ArgumentNullException before storing it;
 * otherwise it behaves as ProviderCollection.
 */
using System;
using System.Configuration.Provider;

namespace WelneVik.PhoneBook.DataAccessLayer
{
    public class ProviderList : ProviderCollection
    {
        public override void Add(ProviderBase provider)
        {
            if (provider == null)
                throw new ArgumentNullException("The provider parameter cannot be null.");

            base.Add(provider);
        }
    }
}

/*
 * Resolves a database connection string for a person data provider from application configuration
 * when the provider is initialized, and keeps it in a per-instance field. Initialize reads the
 * connection string name from the provider's config attributes, looks it up in the
 * connectionStrings section, stores the text, and then strips that attribute from the collection.
 */
using System;
using System.Collections.Generic;
using TelnoFen.PhoneBook.Providers;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Provider;

namespace TelnoFen.PhoneBook.DataAccessLayer
{
    public class OraclePersonProvider : PersonProvider
    {
        /// <summary>
        /// Set only by Initialize, and null until Initialize has run.
        /// </summary>
        string connectionString;

        public override void Initialize(string name, NameValueCollection config)
        {
            // The base call runs while config still holds connectionStringName, so the removal
            // below comes after it.
            base.Initialize(name, config);

            //set connection string

            string connectionStringName = config["connectionStringName"];

            ConnectionStringsSection sect = (ConnectionStringsSection)ConfigurationManager
                .GetSection("connectionStrings");

            // The indexer yields null when no entry has that name, so a missing or misspelled name
            // fails here with a NullReferenceException.
            connectionString = sect.ConnectionStrings[connectionStringName].ConnectionString;

            //the library does not work with some unknown attributes
            //so remove it
            config.Remove("connectionStringName");
        }

        #region Public Data Access Methods
        public override bool Add(PersonInfo _info)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Modify(PersonInfo _info)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Delete(int _PersonId)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override PersonInfo[] Find()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override PersonInfo GetInfo(int _PersonId)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override PersonInfo[] Find(SearchCriteriaInfo _Searchinfo)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}

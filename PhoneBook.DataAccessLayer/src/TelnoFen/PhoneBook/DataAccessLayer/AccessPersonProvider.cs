/*
 * Fills the person provider contract for the configuration-driven provider model:
 * InitMember<PersonProvider>.Providers has ProvidersHelper build this class and call Initialize
 * with the attributes of its providers entry. Initialize turns the connectionStringName attribute
 * into a connection string kept in a field.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Configuration;
using System.Configuration.Provider;
using System.Web.Configuration;
using System.Collections.Specialized;
using System.Collections.Generic;
using TelnoFen.PhoneBook.Providers;

namespace TelnoFen.PhoneBook.DataAccessLayer
{
    public class AccessPersonProvider : PersonProvider
    {
        /// <summary>
        /// Set once in Initialize from the connectionStrings section; null until then.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Removing the key changes the caller's collection, so anything reading config after this
        /// call no longer finds connectionStringName.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            //Initialize base class.
            base.Initialize(name, config);

            // Null when the providers entry has no connectionStringName attribute.
            string connectionStringName = config["connectionStringName"];

            // If no connection string carries that name, the collection indexer returns null and
            // reading its ConnectionString throws NullReferenceException.
            ConnectionStringsSection cs = (ConnectionStringsSection)ConfigurationManager.GetSection("connectionStrings");
            //Get connection string
            connectionString = cs.ConnectionStrings[connectionStringName].ConnectionString;
            //To prevent compiler warning, like in Xml provider, where this attribute is not used.
            config.Remove("connectionStringName");

        }
        #region Did not implemented any of the methods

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
        #endregion

        public override PersonInfo[] Find(SearchCriteriaInfo _Searchinfo)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

/*
 * Supplies a group provider that the configuration-driven model can create:
 * InitMember<GroupProvider>.Providers asks ProvidersHelper to construct it and call Initialize
 * with its providers entry, and Initialize resolves the named connection string into the
 * connectionString field. GroupProvider.Instance returns this object when the requested enum
 * value's name matches this entry's name.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Configuration;
using System.Configuration.Provider;
using System.Web.Configuration;
using System.Collections.Specialized;
using System.Collections.Generic;
using TelnoFen.PhoneBook.Providers;


namespace TelnoFen.PhoneBook.DataAccessLayer
{
    public class OracleGroupProvider : GroupProvider
    {
        /// <summary>
        /// Null until Initialize has run.
        /// </summary>
        private string connectionString;

        #region public override void Initialize(string name, NameValueCollection config)
        /// <summary>
        /// Calling base.Initialize first lets ProviderBase record the name and reject a null config
        /// or a second initialization before the attribute lookup below.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            //The base provider initialization
            base.Initialize(name, config);

            // Null when the attribute is absent, which then makes the lookup below fail.
            string connectionStringName = config["connectionStringName"];

            // An unknown name makes the indexer return null, so the following line throws
            // NullReferenceException and the field is not set.
            ConnectionStringsSection cs = (ConnectionStringsSection)ConfigurationManager.GetSection("connectionStrings");
            //Get connection string
            connectionString = cs.ConnectionStrings[connectionStringName].ConnectionString;
            //To prevent compiler warning, like in Xml provider, where this attribute is not used.
            config.Remove("connectionStringName");
        }
        #endregion

        #region GroupProvider Members

        public override bool Add(GroupInfo _info)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Modify(GroupInfo _info)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Delete(int _GroupId)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override GroupInfo[] Find()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override GroupInfo[] GetRoots()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override GroupInfo[] GetChilds(int GroupId)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override GroupInfo GetInfo(int _GroupId)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}

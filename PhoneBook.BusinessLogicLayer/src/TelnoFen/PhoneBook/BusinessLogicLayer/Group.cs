#region Namespaces Used
using TelnoFen.PhoneBook.DataAccessLayer ;
using TelnoFen.PhoneBook.Providers;
#endregion
namespace TelnoFen.PhoneBook.BusinessLogicLayer
{
	#region Description
	/// <summary>
	/// This is Group Entity Class used for Group data wrapper
	/// </summary>
	#endregion
	#region Class
	public abstract class Group:Helper
	{
		#region Defining Data Access Layer Group Provider
        /// <summary>
        /// Static object of Group Provider
        /// </summary>
		private static GroupProvider  objGroupProvider ;
		/// <summary>
		/// The static constructor runs once, before the first call to any member of Group, so every
		/// method below shares one provider chosen here.
		/// </summary>
		static Group() 
		{
			// Groups go through the SQL provider, registered as SqlGroup, the same back end as
			// people.
			objGroupProvider = DataAccessLayer.GroupProvider.Instance (Providers.Globals.Providers.SqlGroup);
		}
		#endregion
		#region Methods

		#region Add Group
        /// <summary>
        /// Used to add group info in database and return bool result indicating 
        /// either operation has been successfull or unsuccessfull
        /// </summary>
        /// <param name="_info">Group Info</param>
        /// <returns>Bool Result</returns>
        public static bool Add(GroupInfo _info)
        {
            // Success or failure is whatever bool the provider reports; this layer adds no checks
            // of its own.
            return objGroupProvider.Add(_info);	
        }

		#endregion
		#region Modify Group
        /// <summary>
        /// Used to update group info in database and return bool result indicating 
        /// either operation has been successfull or unsuccessfull
        /// </summary>
        /// <param name="_info">Group Info</param>
        /// <returns>Bool Result</returns>
        public static bool Modify(GroupInfo _info)
		{
			return objGroupProvider.Modify(_info);
		}
		#endregion
		#region Delete Group
        /// <summary>
        /// Used to delete group info in database and return bool result indicating 
        /// either operation has been successfull or unsuccessfull
        /// </summary>
        /// <param name="_GroupId">GroupId</param>
        /// <returns>Bool Result</returns>
        public static bool Delete(int _GroupId)
		{
            // Whether child groups or member people go with the group is left to the provider,
            // since nothing here walks the tree first.
            return objGroupProvider.Delete(_GroupId);
		}
		#endregion
		#region Find Group

        /// <summary>
        /// Used to find group(s) in database and return group information
        /// </summary>
        /// <returns>Group Info Array</returns>
        public static GroupInfo [] Find() 
		{
			return objGroupProvider.Find();	
		}
        /// <summary>
        /// Used to find root group(s) in database and return group information
        /// </summary>
        /// <returns>Group Info Array</returns>
        public static GroupInfo[] GetRoots()
        {
            // Roots are the top of the group tree; call GetChilds with a root's id to go one level
            // down.
            return objGroupProvider.GetRoots();
        }
        /// <summary>
        /// Used to find child group(s) in database and return group information
        /// </summary>
        /// <returns>Group Info Array</returns>
        public static GroupInfo[] GetChilds(int GroupId)
        {
            // Only one level is returned per call, so walking the whole tree takes one call per
            // group.
            return objGroupProvider.GetChilds(GroupId);
        }
        /// <summary>
        /// Used to welnevik info in database and return group information
        /// </summary>
        /// <param name="_GroupId">GroupId</param>
        /// <returns>Group Info</returns>
        public static GroupInfo GetInfo(int _GroupId)
		{
			// Nothing here checks the id, so what comes back for an unknown id depends on the
			// provider.
			return objGroupProvider.GetInfo(_GroupId);
		}
		#endregion

		#endregion
	}
	#endregion
}

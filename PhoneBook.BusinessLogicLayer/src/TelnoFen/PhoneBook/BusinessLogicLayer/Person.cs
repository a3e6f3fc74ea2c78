#region Namespaces Used
using TelnoFen.PhoneBook.DataAccessLayer ;
using TelnoFen.PhoneBook.Providers ;
#endregion
namespace TelnoFen.PhoneBook.BusinessLogicLayer
{
	#region Description
	/// <summary>
	/// This is Person Class used to interatact with Data Layer
	/// </summary>
	#endregion
	#region Class
	public abstract class Person:Helper
	{
		#region Defining BusinessLocig Person Provider
        /// <summary>
        /// Static object of Person Provider
        /// </summary>
		private static PersonProvider objPersonProvider;
		/// <summary>
		/// Runs once on first use of Person, so all calls share the provider picked here and a
		/// different one needs this line changed.
		/// </summary>
		static Person() 
		{
			// The SQL provider is used here, registered as SqlPerson, as Group uses SqlGroup, so
			// the two entities share one store through this layer.
			objPersonProvider = DataAccessLayer.PersonProvider.Instance (Providers.Globals.Providers.SqlPerson);
		}
		#endregion
		#region Methods

		#region Add Person
        /// <summary>
        /// Used to add person info in database and return bool result indicating 
        /// either operation has been successfull or unsuccessfull
        /// </summary>
        /// <param name="_info">Person Info</param>
        /// <returns>Bool Result</returns>
        public static bool Add(PersonInfo _info)
		{
			// The result is passed straight through from the provider, so a false return comes
			// from the data access layer.
			return objPersonProvider.Add(_info);		
		}
		#endregion
		#region Modify Person
        /// <summary>
        /// Used to update person info in database and return bool result indicating 
        /// either operation has been successfull or unsuccessfull
        /// </summary>
        /// <param name="_info">Person Info</param>
        /// <returns>Bool Result</returns>
        public static bool Modify(PersonInfo _info)
		{
			return objPersonProvider.Modify (_info);
		}
		#endregion
		#region Delete Person
        /// <summary>
        /// Used to delete person info in database and return bool result indicating 
        /// either operation has been successfull or unsuccessfull
        /// </summary>
        /// <param name="_PersonId">PersonId</param>
        /// <returns>Bool Result</returns>
        public static bool Delete(int _PersonId)
		{
            return objPersonProvider.Delete(_PersonId);
		}
		#endregion
		#region Find Person
        /// <summary>
        /// Used to find all persons(s) in database return person
        /// </summary>
        /// <returns>Person info array</returns>
        public static PersonInfo[] Find()
		{
			// Returns every person with no filter; use the overload taking search criteria to
			// narrow the result.
			return objPersonProvider.Find() ;	
		}
        /// <summary>
        /// Used to get person info in database and return person information
        /// </summary>
        /// <param name="_PersonId">PersonId</param>
        /// <returns>Person Info</returns>
        public static PersonInfo GetInfo(int _PersonId)
		{
			return objPersonProvider.GetInfo(_PersonId);
		}
        /// <summary>
        /// Used to find person(s) depending on the search criteria in database return person(s)
        /// </summary>
        /// <param name="_Searchinfo">Search Criteria</param>
        /// <returns>Person(s)</returns>
        public static PersonInfo[] Find(SearchCriteriaInfo _Searchinfo)
        {
            // How each criterion is matched, and what an empty criteria object returns, is up to
            // the provider.
            return objPersonProvider.Find(_Searchinfo);
        }
		#endregion

		#endregion
	}
	#endregion
}

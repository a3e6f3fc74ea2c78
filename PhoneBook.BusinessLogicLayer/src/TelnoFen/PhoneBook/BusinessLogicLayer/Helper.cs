#region Namespaces Used
using System;
#endregion

namespace TelnoFen.PhoneBook.BusinessLogicLayer
{
	#region Description
	/// <summary>
	/// This is Helper class used to work as a common interface 
	/// to work with data access layers from business logic layer
	/// </summary>
	#endregion
	#region Class
	public abstract class Helper
	{
		#region Fields
        /// <summary>
        /// Returns Name of the machine
        /// </summary>
		protected static string MachineName
		{
			get
			{
				// Read fresh on every get rather than cached, so it always names the machine the
				// process runs on.
				return Environment.MachineName ;
			}		
		}
		#endregion
	}
	#endregion

}

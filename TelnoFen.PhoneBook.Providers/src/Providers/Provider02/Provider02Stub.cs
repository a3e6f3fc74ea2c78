/*
 * Empty internal class with only a parameterless constructor and no members.
 */
namespace TelnoFen.Providers.Provider02
{
	internal class Provider02Stub
	{
		public Provider02Stub()
		{
		}
	}
}

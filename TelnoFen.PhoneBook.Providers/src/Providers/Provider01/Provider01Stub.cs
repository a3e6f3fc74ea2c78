/*
 * Empty internal class with only a parameterless constructor and no members.
 */
namespace TelnoFen.Providers.Provider01
{
	internal class Provider01Stub
	{
		public Provider01Stub()
		{
		}
	}
}

/*
 * Declares an empty internal class, outside the phone book namespace.
 */
namespace WelneVik.Providers.Provider02
{
    class OracleProviderStub
    {
    }
}

/*
 * Declares an empty internal class in a namespace of its own.
 */
namespace WelneVik.Providers.Provider01
{
    class SqlProviderStub
    {
    }
}

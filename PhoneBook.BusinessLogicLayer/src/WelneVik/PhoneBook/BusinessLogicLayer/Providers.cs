/*
 * Providers are looked up by each member's name via ToString, so renaming a member changes the
 * lookup key.
 */
namespace WelneVik.PhoneBook.BusinessLogicLayer
{
    public enum Providers
    {
        SqlPerson = 1,
        OraclePerson = 2,
        SqlGroup = 3,
        OracleGroup = 4,
        AccessPerson = 5,
        ActiveDirtectoryPerson = 6,
    }
}

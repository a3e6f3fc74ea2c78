namespace WelneVik.WorkShop.DataLayer
{
    /// <summary>
    /// The WorkShop's data layer is the data access layer's SqlHelper: GroupImpl and PersonImpl
    /// call its static members through this name.
    /// </summary>
    public class DataLayer : WelneVik.PhoneBook.DataAccessLayer.SqlHelper
    {
    }
}

/*
 * Abstract base class for Group and Person that exposes the local computer's name to them through
 * a protected static property.
 */
using System;

using System.Configuration.Provider;

using WelneVik.PhoneBook.DataAccessLayer;
using WelneVik.PhoneBook.Providers;

namespace WelneVik.PhoneBook.BusinessLogicLayer
{
    abstract public class Helper
    {
        protected static string MachineName
        {
            get { return Environment.MachineName; }
        }
    }
}

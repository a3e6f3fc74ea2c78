using System;
using System.Windows.Forms;
namespace WelneVik.WorkShop.PhoneBook
{
    static class Program
    {
        /// <summary>
        /// The program opens on ManageGroups, the tree of groups and their persons.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ManageGroups());
        }
    }
}

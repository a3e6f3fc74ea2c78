/*
 * Shows one round trip through the phone book: adds a root group and a child group, adds a person
 * with two telephones to the child, finds that person by name prefix, then prints every group and
 * person. Ids flow forward: the root's AutoId is read only after Group.Add has run, and the person
 * takes the whole child GroupInfo rather than an id. The last two loops use fully qualified names
 * because both facade sets declare Group, Person, GroupInfo and PersonInfo.
 */
using System;
using TelnoFen.PhoneBook.BusinessLogicLayer;
using TelnoFen.PhoneBook.Providers;

namespace PhoneBook.Example
{
    /// <summary>
    /// Adds two groups and a person through TelnoFen's facades, finds the person, then lists the
    /// groups and persons through WelneVik's facades.
    /// </summary>
    class Program
    {
        static void Main()
        {
            GroupInfo root = new GroupInfo();
            root.Name = "Friends";
            Group.Add(root);
            GroupInfo child = new GroupInfo();
            child.Name = "School friends";
            // Read only after Group.Add(root), the step that fills in the root's AutoId; before
            // that call it is still 0, which the tests treat as "no parent".
            child.ParentGroup = root.AutoId;
            Group.Add(child);

            PersonInfo person = new PersonInfo();
            person.FName = "Sara";
            person.LName = "Nilsson";
            person.JobTitle = "Engineer";
            person.BirthDate = new DateTime(1985, 4, 12);
            // The person holds the whole child GroupInfo, so the child must already be added for
            // its AutoId to be meaningful.
            person.Group = child;
            PersonTelephoneInfo mobile = new PersonTelephoneInfo();
            mobile.Number = "070-555 01 02";
            mobile.TelephoneType = Globals.TelephoneTypes.Mobile;
            PersonTelephoneInfo work = new PersonTelephoneInfo();
            work.Number = "031-555 00 00";
            work.TelephoneType = Globals.TelephoneTypes.Work;
            // Only the work number gets an extension; the mobile keeps the default 0.
            work.WorkExt = 21;
            person.Telephones = new PersonTelephoneInfo[] { mobile, work };
            Person.Add(person);

            SearchCriteriaInfo criteria = new SearchCriteriaInfo();
            criteria.Name = "Sara";
            // StartWith with "Sara" should find the person added above; the printed telephone
            // count should then be 2.
            criteria.FilterNameBy = Globals.FilterNameBy.StartWith;
            foreach (PersonInfo found in Person.Find(criteria))
                Console.WriteLine("Found {0} {1} (id {2}) with {3} telephones", found.FName, found.LName, found.AutoId, found.Telephones.Length);

            foreach (WelneVik.PhoneBook.Providers.GroupInfo group in WelneVik.PhoneBook.BusinessLogicLayer.Group.Find())
                Console.WriteLine("Group {0}: {1}, parent {2}", group.AutoId, group.Name, group.ParentGroup);
            // Reads listed.Group.Name, so each listed person must come back with its Group filled
            // in.
            foreach (WelneVik.PhoneBook.Providers.PersonInfo listed in WelneVik.PhoneBook.BusinessLogicLayer.Person.Find())
                Console.WriteLine("Person {0}: {1} {2}, {3}, in {4}", listed.AutoId, listed.FName, listed.LName, listed.JobTitle, listed.Group.Name);
        }
    }
}

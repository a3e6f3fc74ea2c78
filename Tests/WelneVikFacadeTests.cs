/*
 * Runs WelneVik's static facades, Group and Person, through the providers that the configuration
 * section sets up: groups are added, moved to the roots and deleted, and a person is added,
 * searched, modified and deleted. Unique names keep each run's rows apart from older ones in the
 * shared database. The person test also reads the configured provider object to check what it
 * reports about its data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelneVik.PhoneBook.BusinessLogicLayer;
using WelneVik.PhoneBook.Providers;
using Xunit;
using static WelneVik.WorkShop.Tests.BusinessLayerTests;

namespace WelneVik.PhoneBook.Tests
{
    /// <summary>
    /// WelneVik's facades as a caller uses them: InitGroup and InitPerson read GroupSection.
    /// </summary>
    public class WelneVikFacadeTests
    {
        [Fact]
        public void Group_is_added_found_moved_to_the_roots_and_deleted()
        {
            // ParentGroup is left at 0, so this group is added as a root.
            GroupInfo root = new GroupInfo();
            root.Name = Unique("Root");
            Assert.True(Group.Add(root));
            GroupInfo child = new GroupInfo();
            child.Name = Unique("Child");
            child.ParentGroup = root.AutoId;
            Assert.True(Group.Add(child));

            Assert.Equal(new[] { child.Name }, Group.GetChilds(root.AutoId).Select(g => g.Name));
            Assert.Equal(child.Name, Group.GetInfo(child.AutoId).Name);
            Assert.Contains(Group.Find(), g => g.AutoId == child.AutoId && g.ParentGroup == root.AutoId);

            child.ParentGroup = 0;
            Assert.True(Group.Modify(child));
            // Moving the child to the roots puts it next to the root; the id filter drops older
            // roots, and both ids are expected in ascending order.
            Assert.Equal(new[] { root.AutoId, child.AutoId }, Group.GetRoots().Select(g => g.AutoId).Where(id => id >= root.AutoId));
            Assert.True(Group.Delete(root.AutoId));
            // Deleting the former parent now leaves the moved child in place, still a root with
            // parent 0.
            Assert.Equal(0, Group.GetInfo(child.AutoId).ParentGroup);
            Assert.True(Group.Delete(child.AutoId));
            // Callers on several threads at once: each keeps its own connection.
            Parallel.For(0, 4, t => { for (int i = 0; i < 100; i++) Assert.False(Group.Delete(child.AutoId)); });
        }

        [Fact]
        public void Person_is_added_found_modified_and_deleted()
        {
            GroupInfo group = new GroupInfo();
            group.Name = Unique("Persons");
            Assert.True(Group.Add(group));
            PersonInfo person = new PersonInfo();
            person.FName = "Signe";
            person.LName = Unique("Dahl");
            person.EMail = "signe@example.org";
            person.BirthDate = new DateTime(1999, 9, 9);
            person.Group = group;
            person.Telephones = new[] {
                new PersonTelephoneInfo { Number = "0909", TelephoneType = Globals.TelephoneTypes.Mobile },
                new PersonTelephoneInfo { Number = "0101", TelephoneType = Globals.TelephoneTypes.Work, WorkExt = 3 } };
            Assert.True(Person.Add(person));

            PersonInfo info = Person.GetInfo(person.AutoId);
            // Address was never set, so it reads back as null rather than an empty string.
            Assert.Equal(new[] { "signe@example.org", null, group.Name }, new[] { info.EMail, info.Address, info.Group.Name });
            Assert.Equal(new[] { "Mobile", "Work" }, info.Telephones.Select(t => t.TelephoneType.ToString()));
            Assert.Contains(Person.Find(), p => p.AutoId == person.AutoId);

            // Contains with the number sort: the person's telephones come in number order.
            SearchCriteriaInfo criteria = new SearchCriteriaInfo();
            // Drops the first two characters of the unique last name, so the search text sits
            // inside the name but not at its start.
            criteria.Name = person.LName.Substring(2);
            criteria.FilterNameBy = Globals.FilterNameBy.Contains;
            criteria.SortByTele = true;
            criteria.SortBy = Globals.SortBy.Asc;
            // The numbers were added as "0909" then "0101"; sorting by telephone ascending returns
            // the person's telephones as "0101", "0909".
            Assert.Equal(new[] { "0101", "0909" }, Person.Find(criteria).Single().Telephones.Select(t => t.Number));

            // A null e-mail must be stored as null and read back as null.
            info.EMail = null;
            info.Telephones = new[] { new PersonTelephoneInfo { Number = "0707" } };
            Assert.True(Person.Modify(info));
            PersonInfo modified = Person.GetInfo(person.AutoId);
            Assert.Null(modified.EMail);
            Assert.Equal(new[] { "0707" }, modified.Telephones.Select(t => t.Number));
            // No telephones left: the stored ones go.
            modified.Telephones = new PersonTelephoneInfo[0];
            Assert.True(Person.Modify(modified));
            Assert.Empty(Person.GetInfo(person.AutoId).Telephones);
            // What the provider tells of its data names no credentials.
            Assert.DoesNotContain("Password", ((DataAccessLayer.PersonProvider)DataAccessLayer.InitPerson.Providers["SqlPerson"]).GetDataPerson());
            Assert.True(Person.Delete(person.AutoId));
            Assert.Null(Person.GetInfo(person.AutoId));
        }
    }
}

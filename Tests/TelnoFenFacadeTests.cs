/*
 * Runs TelnoFen's static facades, Group and Person, against the configured providers: add, read,
 * modify, search and delete, and shows that each facade answers empty or unsaved input with null
 * or false. Groups and persons get unique names through the shared helpers, so the searches and
 * counts only see rows made here. One test also calls the facades from several threads at once.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelnoFen.PhoneBook.BusinessLogicLayer;
using TelnoFen.PhoneBook.Providers;
using Xunit;
using static WelneVik.WorkShop.Tests.BusinessLayerTests;

namespace TelnoFen.PhoneBook.Tests
{
    /// <summary>
    /// TelnoFen's facades as a caller uses them, with the providers that App.config registers.
    /// </summary>
    public class TelnoFenFacadeTests
    {
        #region Helpers
        /// <summary>
        /// Goes through the facade rather than a provider and asserts that Add succeeded; the
        /// returned object carries the new AutoId.
        /// </summary>
        static GroupInfo NewGroup(string name, int parent)
        {
            GroupInfo _info = new GroupInfo();
            _info.Name = name;
            _info.ParentGroup = parent;
            Assert.True(Group.Add(_info));
            return _info;
        }

        /// <summary>
        /// Every telephone is a Home number whose WorkExt is its position, so "0101" gets 0 and
        /// "0202" gets 1, which the read-back check below expects.
        /// </summary>
        static PersonInfo NewPerson(GroupInfo group, string fname, string lname, params string[] numbers)
        {
            PersonInfo _info = new PersonInfo();
            _info.FName = fname;
            _info.LName = lname;
            _info.BirthDate = new DateTime(1970, 1, 2);
            _info.Group = group;
            _info.Telephones = numbers.Select((n, i) => new PersonTelephoneInfo { Number = n, TelephoneType = Globals.TelephoneTypes.Home, WorkExt = i }).ToArray();
            Assert.True(Person.Add(_info));
            return _info;
        }
        #endregion

        [Fact]
        public void Group_is_added_found_modified_and_deleted()
        {
            GroupInfo root = NewGroup(Unique("Root"), 0);
            GroupInfo child = NewGroup(Unique("Child"), root.AutoId);

            Assert.Contains(Group.GetRoots(), g => g.AutoId == root.AutoId);
            Assert.Equal(new[] { child.AutoId }, Group.GetChilds(root.AutoId).Select(g => g.AutoId));
            Assert.Equal(root.AutoId, Group.GetInfo(child.AutoId).ParentGroup);
            // Filtering by the two ids keeps rows from other tests out of the count.
            Assert.Equal(2, Group.Find().Count(g => g.AutoId == root.AutoId || g.AutoId == child.AutoId));

            child.Name = child.Name + "!";
            Assert.True(Group.Modify(child));
            Assert.Equal(child.Name, Group.GetInfo(child.AutoId).Name);
            // A root reads back with parent 0, and is modified as a root.
            Assert.True(Group.Modify(Group.GetInfo(root.AutoId)));

            // Callers on several threads at once: each gets its own providers and connection.
            Parallel.For(0, 4, t => { for (int i = 0; i < 100; i++) Assert.NotNull(DataAccessLayer.GroupProvider.Instance(Globals.Providers.SqlGroup)); });
            // Four parallel loops of 100 Find calls each must all see the root group.
            Parallel.For(0, 4, t => { for (int i = 0; i < 100; i++) Assert.Contains(Group.Find(), g => g.AutoId == root.AutoId); });

            Assert.True(Group.Delete(root.AutoId));
            // Deleting the root also removes its child.
            Assert.Null(Group.GetInfo(child.AutoId));
            // UpdateGroup answers NULL for a group that is gone.
            Assert.False(Group.Modify(child));
        }

        [Fact]
        public void Person_is_added_found_modified_and_deleted()
        {
            GroupInfo group = NewGroup(Unique("Persons"), 0);
            string family = Unique("Fam");
            PersonInfo person = NewPerson(group, "Alva", family, "0101", "0202");
            // A second person in the same family, with no telephones, so that the name sort has
            // two rows to order.
            NewPerson(group, "Bror", family);

            PersonInfo info = Person.GetInfo(person.AutoId);
            Assert.Equal(new[] { "Alva", family, group.Name }, new[] { info.FName, info.LName, info.Group.Name });
            Assert.Equal(new[] { "0101/0", "0202/1" }, info.Telephones.Select(t => t.Number + "/" + t.WorkExt));
            Assert.Contains(Person.Find(), p => p.AutoId == person.AutoId);

            SearchCriteriaInfo criteria = new SearchCriteriaInfo();
            criteria.Name = family;
            criteria.FilterNameBy = Globals.FilterNameBy.EndWith;
            criteria.SortByName = true;
            criteria.SortBy = Globals.SortBy.Desc;
            // EndWith on the unique family name matches both persons, and Desc puts Bror before
            // Alva.
            Assert.Equal(new[] { "Bror", "Alva" }, Person.Find(criteria).Select(p => p.FName));

            info.FName = "Alma";
            // The new telephone sets only Number, so its type and extension keep their defaults.
            info.Telephones = new[] { new PersonTelephoneInfo { Number = "0303" } };
            Assert.True(Person.Modify(info));
            PersonInfo modified = Person.GetInfo(person.AutoId);
            Assert.Equal("Alma", modified.FName);
            Assert.Equal(new[] { "0303" }, modified.Telephones.Select(t => t.Number));
            // No telephones left: the stored ones go.
            modified.Telephones = new PersonTelephoneInfo[0];
            Assert.True(Person.Modify(modified));
            Assert.Empty(Person.GetInfo(person.AutoId).Telephones);
            Assert.True(Person.Delete(person.AutoId));
            Assert.Null(Person.GetInfo(person.AutoId));
        }

        /// <summary>
        /// Each call here must return null or false before any database work is done.
        /// </summary>
        [Fact]
        public void Both_facades_answer_unsaved_and_missing_input_without_a_call()
        {
            // A person with no Group would throw if Modify reached the database.
            Assert.False(Person.Modify(new PersonInfo()));
            // A null criteria object returns null rather than an empty array.
            Assert.Null(Person.Find(null));
            // Id 0 is never given to a saved row, so GetInfo(0) returns null.
            Assert.Null(Person.GetInfo(0));
            Assert.Null(Group.GetInfo(0));
            // The second facade set must give the same answers for the same input.
            Assert.False(WelneVik.PhoneBook.BusinessLogicLayer.Person.Modify(new WelneVik.PhoneBook.Providers.PersonInfo()));
            Assert.Null(WelneVik.PhoneBook.BusinessLogicLayer.Person.Find(null));
            Assert.Null(WelneVik.PhoneBook.BusinessLogicLayer.Person.GetInfo(0));
            Assert.Null(WelneVik.PhoneBook.BusinessLogicLayer.Group.GetInfo(0));
        }
    }
}

/*
 * Drives the WorkShop providers directly against one shared database, covering group add, read,
 * move and delete, person add, read, modify and delete, and Find's filters and sorts. Tests in the
 * other files import the Unique, AddGroup, AddPerson and Telephone helpers here. Each test adds
 * rows under unique names and filters by them, so rows left by earlier runs or other tests don't
 * change the results. Helpers assert that each Add succeeds and return the info object, so later
 * steps can read the AutoId that Add filled in.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using WelneVik.WorkShop.BusinessLayer;
using Xunit;

// The tests share one database and count its groups, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelneVik.WorkShop.Tests
{
    /// <summary>
    /// The WorkShop business layer as the program joins it: GroupProvider.Instance() and
    /// PersonProvider.Instance() over DataLayer, SqlHelper, the stand-in and PostgreSQL.
    /// </summary>
    public class BusinessLayerTests
    {
        #region Helpers
        /// <summary>
        /// Adds the first 8 hex digits of a new GUID ("N" format has no hyphens), so "Root" becomes
        /// something like "Root" plus eight hex characters, giving each run its own group and
        /// family names in the shared database.
        /// </summary>
        internal static string Unique(string name)
        {
            return name + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Asserts that Add returns true; a parent of 0 makes a root group. The returned object
        /// carries the AutoId that later calls use.
        /// </summary>
        internal static GroupInfo AddGroup(string name, int parent)
        {
            GroupInfo _info = new GroupInfo();
            _info.Name = name;
            _info.ParentGroup = parent;
            Assert.True(GroupProvider.Instance().Add(_info));
            return _info;
        }

        /// <summary>
        /// With no telephones passed, params gives an empty array rather than null.
        /// </summary>
        internal static PersonInfo AddPerson(GroupInfo group, string fname, string lname, DateTime birth, params PersonTelephoneInfo[] telephones)
        {
            PersonInfo _info = new PersonInfo();
            _info.FName = fname;
            _info.LName = lname;
            _info.BirthDate = birth;
            _info.Group = group;
            _info.Telephones = telephones;
            Assert.True(PersonProvider.Instance().Add(_info));
            return _info;
        }

        internal static PersonTelephoneInfo Telephone(string number, Globals.TelephoneTypes type, int workExt)
        {
            PersonTelephoneInfo _info = new PersonTelephoneInfo();
            _info.Number = number;
            _info.TelephoneType = type;
            _info.WorkExt = workExt;
            return _info;
        }

        /// <summary>
        /// Keeps Find's order, so the assertions that use it check the sort as well as the filter.
        /// </summary>
        static string[] Names(SearchCriteriaInfo criteria)
        {
            return PersonProvider.Instance().Find(criteria).Select(p => p.FName).ToArray();
        }
        #endregion

        /// <summary>
        /// Builds a three-level chain with a person at the bottom, then shows that deleting the top
        /// group removes everything below it.
        /// </summary>
        [Fact]
        public void Groups_are_added_found_moved_and_deleted_with_what_is_below()
        {
            GroupInfo root = AddGroup(Unique("Root"), 0);
            GroupInfo child = AddGroup(Unique("Child"), root.AutoId);
            GroupInfo grandchild = AddGroup(Unique("Grandchild"), child.AutoId);
            PersonInfo person = AddPerson(grandchild, "Ann", "Below", new DateTime(1970, 1, 1), Telephone("555", Globals.TelephoneTypes.Home, 0));

            // A root reads back with ParentGroup 0.
            Assert.Contains(GroupProvider.Instance().GetRoots(), g => g.AutoId == root.AutoId && g.ParentGroup == 0);
            Assert.Equal(new[] { child.Name }, GroupProvider.Instance().GetChilds(root.AutoId).Select(g => g.Name));
            GroupInfo info = GroupProvider.Instance().GetInfo(child.AutoId);
            Assert.Equal(child.Name, info.Name);
            Assert.Equal(root.AutoId, info.ParentGroup);
            // Counts by id range, so it relies on the three groups having taken consecutive ids;
            // tests run one at a time, so no other test can insert a group between them.
            Assert.Equal(3, GroupProvider.Instance().Find().Count(g => g.AutoId >= root.AutoId && g.AutoId <= grandchild.AutoId));

            // A child made a root again: ParentGroup 0 goes as NULL.
            GroupInfo moved = AddGroup(Unique("Moved"), root.AutoId);
            // Setting the parent back to 0 must turn the group into a root, which GetRoots
            // confirms below.
            moved.ParentGroup = 0;
            moved.Name = moved.Name + "!";
            Assert.True(GroupProvider.Instance().Modify(moved));
            Assert.Contains(GroupProvider.Instance().GetRoots(), g => g.AutoId == moved.AutoId && g.Name == moved.Name);

            Assert.True(GroupProvider.Instance().Delete(root.AutoId));
            // Deleting the root must also remove the grandchild two levels down and the person
            // stored in it.
            Assert.Null(GroupProvider.Instance().GetInfo(grandchild.AutoId));
            Assert.Null(PersonProvider.Instance().GetInfo(person.AutoId));
            // A second delete of the same id returns false, and so does a Modify of the deleted
            // group, without throwing.
            Assert.False(GroupProvider.Instance().Delete(root.AutoId));
            Assert.False(GroupProvider.Instance().Modify(root));
        }

        [Fact]
        public void Person_is_added_read_modified_and_deleted()
        {
            GroupInfo group = AddGroup(Unique("Persons"), 0);
            PersonInfo person = new PersonInfo();
            person.FName = "Erik";
            person.LName = "Lund";
            person.JobTitle = "Smith";
            person.BirthDate = new DateTime(1981, 2, 3);
            person.Address = "Main Street 1";
            person.EMail = "erik@example.org";
            person.Note = "note";
            // The bytes include 0 and 255, so the round trip is checked at both ends of the byte
            // range.
            person.Image = new byte[] { 1, 2, 3, 0, 255 };
            person.Group = group;
            person.Telephones = new[] { Telephone("111", Globals.TelephoneTypes.Work, 12), Telephone("222", Globals.TelephoneTypes.Mobile, 0) };
            Assert.True(PersonProvider.Instance().Add(person));

            PersonInfo info = PersonProvider.Instance().GetInfo(person.AutoId);
            Assert.Equal(new object[] { "Erik", "Lund", "Smith", new DateTime(1981, 2, 3), "Main Street 1", "erik@example.org", "note" },
                new object[] { info.FName, info.LName, info.JobTitle, info.BirthDate, info.Address, info.EMail, info.Note });
            Assert.Equal(person.Image, info.Image);
            Assert.Equal(group.Name, info.Group.Name);
            // Each telephone is flattened to "number/type/extension", for example "111/Work/12",
            // so order, type name and extension are all checked at once.
            Assert.Equal(new[] { "111/Work/12", "222/Mobile/0" }, info.Telephones.Select(t => t.Number + "/" + t.TelephoneType + "/" + t.WorkExt));

            // Unset JobTitle and Image go as SqlClient's "default", and come back as null.
            info.JobTitle = null;
            info.Image = null;
            info.LName = "Berg";
            info.BirthDate = new DateTime(1982, 12, 31);
            // After Modify only "333" remains, so a new list replaces the stored telephones
            // instead of adding to them.
            info.Telephones = new[] { Telephone("333", Globals.TelephoneTypes.Home, 0) };
            Assert.True(PersonProvider.Instance().Modify(info));
            PersonInfo modified = PersonProvider.Instance().GetInfo(person.AutoId);
            Assert.Equal("Berg", modified.LName);
            Assert.Null(modified.JobTitle);
            Assert.Null(modified.Image);
            Assert.Equal(new DateTime(1982, 12, 31), modified.BirthDate);
            Assert.Equal(new[] { "333" }, modified.Telephones.Select(t => t.Number));
            // No telephones left: the stored ones go.
            modified.Telephones = new PersonTelephoneInfo[0];
            Assert.True(PersonProvider.Instance().Modify(modified));
            Assert.Empty(PersonProvider.Instance().GetInfo(person.AutoId).Telephones);

            Assert.True(PersonProvider.Instance().Delete(person.AutoId));
            Assert.Null(PersonProvider.Instance().GetInfo(person.AutoId));
            // Deleting a person who is already gone returns false.
            Assert.False(PersonProvider.Instance().Delete(person.AutoId));
        }

        /// <summary>
        /// Of the three persons, "Bo Annason" has "Ann" only inside his last name; he is the case
        /// that tells Contains apart from StartWith.
        /// </summary>
        [Fact]
        public void Find_filters_the_name_by_each_mode()
        {
            GroupInfo group = AddGroup(Unique("Names"), 0);
            AddPerson(group, "Anna", "Stone", new DateTime(1990, 1, 1));
            AddPerson(group, "Bo", "Annason", new DateTime(1990, 1, 1));
            AddPerson(group, "Liam", "O'Neil", new DateTime(1990, 1, 1));

            SearchCriteriaInfo criteria = new SearchCriteriaInfo();
            criteria.GroupId = group.AutoId;
            criteria.Name = "Ann";
            criteria.FilterNameBy = Globals.FilterNameBy.ALL;
            // ALL and Contains give the same two persons here.
            Assert.Equal(new[] { "Anna", "Bo" }, Names(criteria));
            criteria.FilterNameBy = Globals.FilterNameBy.Contains;
            Assert.Equal(new[] { "Anna", "Bo" }, Names(criteria));
            criteria.FilterNameBy = Globals.FilterNameBy.StartWith;
            // StartWith finds only Anna; Bo's last name also starts with "Ann", but he still drops
            // out.
            Assert.Equal(new[] { "Anna" }, Names(criteria));
            criteria.Name = "son";
            criteria.FilterNameBy = Globals.FilterNameBy.EndWith;
            // "son" is at the end of "Annason", so EndWith finds only Bo.
            Assert.Equal(new[] { "Bo" }, Names(criteria));
            // AsText builds no name filter.
            criteria.FilterNameBy = Globals.FilterNameBy.AsText;
            Assert.Equal(3, Names(criteria).Length);
            // The search text holds a single quote, and it must still match "O'Neil".
            criteria.Name = "O'N";
            criteria.FilterNameBy = Globals.FilterNameBy.Contains;
            Assert.Equal(new[] { "Liam" }, Names(criteria));
            // Names match without regard to case.
            criteria.Name = "anna";
            Assert.Equal(new[] { "Anna", "Bo" }, Names(criteria));
        }

        [Fact]
        public void Find_filters_by_group_dates_and_telephones_and_sorts()
        {
            // One unique family name lets EndWith pick out just these three persons; the group and
            // date filters then narrow them.
            string family = Unique("Fam");
            GroupInfo first = AddGroup(Unique("First"), 0);
            GroupInfo second = AddGroup(Unique("Second"), 0);
            AddPerson(first, "Cid", family, new DateTime(1960, 6, 1), Telephone("0701", Globals.TelephoneTypes.Mobile, 0));
            AddPerson(second, "Ada", family, new DateTime(1980, 6, 1), Telephone("0309", Globals.TelephoneTypes.Work, 4));
            AddPerson(first, "Bea", family, new DateTime(2000, 6, 1));

            SearchCriteriaInfo criteria = new SearchCriteriaInfo();
            criteria.Name = family;
            criteria.FilterNameBy = Globals.FilterNameBy.EndWith;
            // With no sort set, they come back in the order they were added.
            Assert.Equal(new[] { "Cid", "Ada", "Bea" }, Names(criteria));

            criteria.GroupId = first.AutoId;
            Assert.Equal(new[] { "Cid", "Bea" }, Names(criteria));
            criteria.GroupId = 0;

            criteria.FromDate = new DateTime(1980, 6, 1);
            // FromDate includes its own day: Ada, born exactly 1980-06-01, is kept, and Cid (1960)
            // drops out.
            Assert.Equal(new[] { "Ada", "Bea" }, Names(criteria));
            criteria.ToDate = new DateTime(1999, 1, 1);
            // A ToDate of 1999-01-01 drops Bea (2000), leaving Ada.
            Assert.Equal(new[] { "Ada" }, Names(criteria));
            criteria.FromDate = DateTime.MinValue;
            // Setting FromDate back to DateTime.MinValue turns that bound off, so Cid (1960) and
            // Ada (1980) are both at or before the ToDate.
            Assert.Equal(new[] { "Cid", "Ada" }, Names(criteria));
            criteria.ToDate = DateTime.MinValue;

            criteria.TelephoneType = Globals.TelephoneTypes.Work;
            // Only Ada has a Work telephone, so Single holds; her first telephone is that work
            // number with extension 4.
            PersonInfo ada = PersonProvider.Instance().Find(criteria).Single();
            Assert.Equal("0309/Work/4", ada.Telephones[0].Number + "/" + ada.Telephones[0].TelephoneType + "/" + ada.Telephones[0].WorkExt);
            Assert.Equal(second.Name, ada.Group.Name);
            criteria.TelephoneType = Globals.TelephoneTypes.ALL;
            criteria.TeleNumber = "70";
            // "70" appears inside "0701" but not inside "0309", so only Cid matches.
            Assert.Equal(new[] { "Cid" }, Names(criteria));
            criteria.TeleNumber = null;

            // A person with no telephone comes back with one empty one.
            criteria.SortByName = true;
            criteria.SortBy = Globals.SortBy.Asc;
            PersonInfo[] sorted = PersonProvider.Instance().Find(criteria);
            Assert.Equal(new[] { "Ada", "Bea", "Cid" }, sorted.Select(p => p.FName));
            // sorted[1] is Bea, who was added with no telephones.
            Assert.Equal("", sorted[1].Telephones.Single().Number);
            criteria.SortBy = Globals.SortBy.Desc;
            Assert.Equal(new[] { "Cid", "Bea", "Ada" }, Names(criteria));
            criteria.SortByName = false;
            criteria.SortByBirthDate = true;
            // Birth dates sorted descending: Bea 2000, Ada 1980, Cid 1960.
            Assert.Equal(new[] { "Bea", "Ada", "Cid" }, Names(criteria));
            criteria.SortByBirthDate = false;
            criteria.SortByTele = true;
            criteria.SortBy = Globals.SortBy.Asc;
            // Sorting by telephone ascending puts Ada's "0309" before Cid's "0701", and Bea, who
            // has none, comes last.
            Assert.Equal(new[] { "Ada", "Cid", "Bea" }, Names(criteria));
            criteria.SortByTele = false;
            criteria.SortByGroup = true;
            criteria.SortBy = Globals.SortBy.Desc;
            // Sorting by group descending puts Ada, in the second group, before Cid and Bea, who
            // are in the first group.
            Assert.Equal(new[] { "Ada", "Cid", "Bea" }, Names(criteria));
        }

        [Fact]
        public void A_failing_procedure_raises_SqlException()
        {
            GroupInfo missing = new GroupInfo();
            // int.MaxValue is used as the id of a group that was never added.
            missing.AutoId = int.MaxValue;
            // The failed insert must come back as a SqlException, not as a false return from Add.
            SqlException e = Assert.Throws<SqlException>(() => AddPerson(missing, "No", "Group", new DateTime(1990, 1, 1)));
            Assert.Contains("foreign key", e.Message);
        }
    }
}

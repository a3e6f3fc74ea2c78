/*
 * Opens the program's forms on screen, as the program does, with data added through the shared
 * helpers. Each test drives the controls directly: it reads private designer fields through
 * reflection, sets selections and clicks buttons with PerformClick, then compares the text of tree
 * nodes, text boxes and grid cells. AddGroup, which ManageGroups normally shows modally, is shown
 * here without ShowDialog next to a ManageGroups form, and the tree is rebound by hand after it
 * closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelneVik.WorkShop.BusinessLayer;
using WelneVik.WorkShop.PhoneBook;
using Xunit;
using static WelneVik.WorkShop.Tests.BusinessLayerTests;

namespace WelneVik.WorkShop.Tests
{
    /// <summary>
    /// The program's windows as it opens them, shown under Xvfb, over the stand-in's data. The
    /// dialogs that ManageGroups opens with ShowDialog are shown here as it creates them.
    /// </summary>
    public class WindowsTests
    {
        #region Helpers
        /// <summary>
        /// Reads the private instance field that the designer created under this name; if no such
        /// field exists, GetField returns null and the GetValue call throws.
        /// </summary>
        static T Control<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Searches the tree at every depth for nodes keyed by the group's AutoId text; Single
        /// fails unless exactly one node has that key.
        /// </summary>
        static TreeNode Node(TreeView tree, GroupInfo group)
        {
            return tree.Nodes.Find(group.AutoId.ToString(), true).Single();
        }

        /// <summary>
        /// Turns every cell into text with Convert.ToString, so a null cell becomes "".
        /// </summary>
        static string[][] Rows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToArray();
        }
        #endregion

        [Fact]
        public void ManageGroups_shows_the_tree_and_the_chosen_groups_persons()
        {
            GroupInfo root = AddGroup(Unique("Root"), 0);
            GroupInfo child = AddGroup(Unique("Child"), root.AutoId);
            PersonInfo person = AddPerson(child, "Eva", "Lind", new DateTime(1975, 5, 5));
            using (ManageGroups form = new ManageGroups())
            {
                // Show raises Load, which fills the tree before the first check.
                form.Show();
                TreeView tree = Control<TreeView>(form, "treeofgroups");
                Assert.Equal(new[] { child.Name }, Node(tree, root).Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Selecting the child must fill the persons grid with one row: the id, the full
                // name, an empty cell and "Details".
                tree.SelectedNode = Node(tree, child);
                Assert.Equal(new[] { new[] { person.AutoId.ToString(), "Eva Lind", "", "Details" } }, Rows(Control<DataGridView>(form, "grdvwPersons")));
            }
        }

        [Fact]
        public void PersonDetails_shows_the_person_with_image_and_telephones()
        {
            GroupInfo group = AddGroup(Unique("Details"), 0);
            PersonInfo person = new PersonInfo();
            person.FName = "Per";
            person.LName = "Holm";
            person.JobTitle = "Carpenter";
            person.BirthDate = new DateTime(1966, 7, 8);
            person.Address = "Harbour 2";
            person.Group = group;
            person.Telephones = new[] { Telephone("0455", Globals.TelephoneTypes.Work, 7) };
            // A 4-by-3 bitmap is saved as PNG bytes, so that the form has a real image to decode.
            using (MemoryStream png = new MemoryStream())
            using (Bitmap bitmap = new Bitmap(4, 3))
            {
                bitmap.Save(png, ImageFormat.Png);
                person.Image = png.ToArray();
            }
            Assert.True(PersonProvider.Instance().Add(person));

            using (PersonDetails form = new PersonDetails(person.AutoId))
            {
                form.Show();
                Assert.Equal(new[] { "Per", "Holm", "Carpenter", "Harbour 2", group.Name },
                    new[] { "txtFName", "txtLName", "txtJobTitle", "txtAddress", "txtGroup" }.Select(n => Control<TextBox>(form, n).Text));
                // The PictureBox must hold an image decoded from those bytes, at the same 4-by-3
                // size.
                Assert.Equal(new Size(4, 3), Control<PictureBox>(form, "picImage").Image.Size);
                // The telephone grid shows the number, the type name and the extension as text.
                Assert.Equal(new[] { new[] { "0455", "Work", "7" } }, Rows(Control<DataGridView>(form, "grdvwTelephones")));
            }
        }

        [Fact]
        public void AddGroup_adds_a_child_group_that_the_rebound_tree_shows()
        {
            GroupInfo root = AddGroup(Unique("Parent"), 0);
            string name = Unique("Added");
            using (ManageGroups form = new ManageGroups())
            using (AddGroup dialog = new AddGroup(true))
            {
                form.Show();
                // Show raises the dialog's Load, which fills the parent list from the database.
                dialog.Show();
                Control<TextBox>(dialog, "txtName").Text = name;
                ComboBox parents = Control<ComboBox>(dialog, "cmbParentGroup");
                // The list items are new objects read back by Find, so the parent is picked by
                // AutoId, not by reference.
                parents.SelectedItem = parents.Items.Cast<GroupInfo>().Single(g => g.AutoId == root.AutoId);
                Control<Button>(dialog, "btnAdd").PerformClick();
                // OK is set only when the provider's Add succeeded.
                Assert.Equal(DialogResult.OK, dialog.DialogResult);

                // What btnAddGroup_Click does once the dialog closes.
                TreeView tree = Control<TreeView>(form, "treeofgroups");
                // Rebuilds the form's tree from the database, so the new group must appear as the
                // only child of the parent.
                TreeOfGroups.BindGroups(ref tree);
                Assert.Equal(new[] { name }, Node(tree, root).Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void AdvancedSearch_finds_persons_by_its_criteria()
        {
            GroupInfo group = AddGroup(Unique("Search"), 0);
            string family = Unique("Fam");
            AddPerson(group, "Ola", family, new DateTime(1950, 1, 1), Telephone("0311", Globals.TelephoneTypes.Home, 0), Telephone("0722", Globals.TelephoneTypes.Mobile, 0));
            AddPerson(group, "Kim", family, new DateTime(1990, 1, 1));
            AddPerson(group, "Olof", "Other", new DateTime(1960, 1, 1));

            using (AdvancedSearch form = new AdvancedSearch())
            {
                form.Show();
                Control<TextBox>(form, "txtName").Text = family;
                // These settings pick the family by last name within one group, sorted by name
                // descending; Olof, with another last name, drops out.
                Control<ComboBox>(form, "cmbFilterNameBy").SelectedItem = Globals.FilterNameBy.EndWith;
                ComboBox groups = Control<ComboBox>(form, "cmbGroup");
                groups.SelectedItem = groups.Items.Cast<GroupInfo>().Single(g => g.AutoId == group.AutoId);
                Control<CheckBox>(form, "chkSortByName").Checked = true;
                Control<ComboBox>(form, "cmbSortBy").SelectedItem = Globals.SortBy.Desc;
                Control<Button>(form, "btnSearch").PerformClick();
                string[][] rows = Rows(Control<DataGridView>(form, "grdvwPersons"));
                // The first column holds the full name; Desc puts Ola before Kim.
                Assert.Equal(new[] { "Ola " + family, "Kim " + family }, rows.Select(r => r[0]));
                // Column 3 holds the group name, and column 4 joins Ola's numbers with ", ".
                Assert.Equal(new[] { group.Name, "0311, 0722" }, new[] { rows[0][3], rows[0][4] });

                DateTimePicker from = Control<DateTimePicker>(form, "dtpFromDate");
                from.Value = new DateTime(1980, 1, 1);
                // Ticking the picker turns the date bound on; only Kim, born in 1990, is born
                // after 1980-01-01.
                from.Checked = true;
                Control<Button>(form, "btnSearch").PerformClick();
                Assert.Equal(new[] { "Kim " + family }, Rows(Control<DataGridView>(form, "grdvwPersons")).Select(r => r[0]));
            }
        }
    }
}

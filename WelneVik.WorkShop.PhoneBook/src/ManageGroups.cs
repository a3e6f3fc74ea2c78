/*
 * Shows a tree of groups on the left and, for the selected group, its persons in a grid on the
 * right, with buttons to add or remove a group and to open an advanced search.
 * TreeOfGroups.BindGroups rebuilds the tree on load and again after a group is added or deleted,
 * and each node's Name holds the group id as text. Selecting a node parses that id, asks
 * PersonProvider for matching persons and refills the grid. The hidden PersonId column keeps each
 * row's id so that the Details button can open PersonDetails for that person. Child forms are
 * shown modally and disposed as soon as they close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelneVik.WorkShop.BusinessLayer;
namespace WelneVik.WorkShop.PhoneBook
{
    public partial class ManageGroups : Form
    {
        public ManageGroups()
        {
            InitializeComponent();
        }

        private void ManageGroups_Load(object sender, EventArgs e)
        {
            // The tree is passed by ref, and BindGroups clears it before filling it from
            // GroupProvider.
            TreeOfGroups.BindGroups(ref treeofgroups);
        }
        private void treeofgroups_Click(object sender, EventArgs e)
        {
            
        }

        private void treeofgroups_MouseClick(object sender, MouseEventArgs e)
        {
           
        }

        private void treeofgroups_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
         
        }

        private void treeofgroups_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only GroupId is set on the criteria, so the search is by group alone. The node's
            // Name holds the group's AutoId as text, set by BindGroups, so a Name of "7" becomes
            // 7.
            SearchCriteriaInfo cr = new SearchCriteriaInfo();
            cr.GroupId =  int.Parse(treeofgroups.SelectedNode.Name);
            PersonInfo[] persons = PersonProvider.Instance().Find(cr);
            // Clearing first keeps rows from the previously selected group out of the new list.
            grdvwPersons.Rows.Clear();
            foreach (PersonInfo person in persons)
            {
                               
                // Values follow column order: the hidden PersonId, then first and last name joined
                // by a space, then the job title. The button column takes its caption from its own
                // Text.
                grdvwPersons.Rows.Add(new string[] {  person.AutoId.ToString(), person.FName + " " + person.LName, person.JobTitle});
                
            }
        }

        private void grdvwPersons_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on a header report a row or column index of -1. They are ignored so that the
            // indexing below stays in range.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (grdvwPersons.Columns[e.ColumnIndex].Name == "btnshowdetails")
            {
                    // The id is read back from the hidden PersonId cell of the clicked row.
                    PersonDetails frm = new PersonDetails(int.Parse(grdvwPersons.Rows[e.RowIndex].Cells["PersonId"].Value.ToString()));
                    frm.ShowDialog();
                    // A closed modal form is hidden, not disposed.
                    frm.Dispose();
                
            }
            else if (grdvwPersons.Columns[e.ColumnIndex].Name == "bntRemove")
            { 
            
            }
        }

        private void grdvwPersons_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The column at index 3 is checked by type before the cast, so the cast cannot throw.
            if (e.RowIndex > -1 && grdvwPersons.Columns[3] is DataGridViewCheckBoxColumn)
            {
                DataGridViewCheckBoxColumn column = (DataGridViewCheckBoxColumn)grdvwPersons.Columns[3];
                column.Selected = !column.Selected;
            }
        }

        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            AddGroup frm = new AddGroup(true);
            // ShowDialog blocks until AddGroup closes, so the rebind below sees any group it
            // added.
            frm.ShowDialog();
            frm.Dispose();
            TreeOfGroups.BindGroups(ref treeofgroups);
        }

        private void btnRemovegroup_Click(object sender, EventArgs e)
        {
            TreeNode node = treeofgroups.SelectedNode;
            // Without a selected node there is no id to delete, so the user is told and nothing
            // else happens.
            if (null==node)
            {
                MessageBox.Show("Choose group node to delete", "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DialogResult dlgr= MessageBox.Show("Are you sure to remove group: " + node.Text +" ?\n - This will remove all group childs\n - This will remove all persons on that group."
                , "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dlgr == DialogResult.Yes)
            {
                // The group id comes from the node's Name, as in AfterSelect. The user has already
                // confirmed the removal.
                bool result=GroupProvider.Instance().Delete(int.Parse(node.Name));
                // On false the tree is left unchanged and no message is shown.
                if (result)
                {
                    TreeOfGroups.BindGroups(ref treeofgroups);
                    MessageBox.Show("Group removed successfully", "Successfully", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
            

        }

        private void btnAdvancedSearch_Click(object sender, EventArgs e)
        {
            // Shown modally and disposed after it closes, like the other dialogs on this form.
            AdvancedSearch frm = new AdvancedSearch();
            frm.ShowDialog();
            frm.Dispose();
        }
    }
   
    public partial class ManageGroups : Form
    {
        private System.ComponentModel.IContainer components = null;
        #region init form components
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Dispose releases the container only when it is not null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpPgroup = new System.Windows.Forms.GroupBox();
            this.treeofgroups = new System.Windows.Forms.TreeView();
            this.btnRemovegroup = new System.Windows.Forms.Button();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.btnAdvancedSearch = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grdvwPersons = new System.Windows.Forms.DataGridView();
            this.PersonId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.personName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.personJobTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnshowdetails = new System.Windows.Forms.DataGridViewButtonColumn();
            this.grpPgroup.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwPersons)).BeginInit();
            this.SuspendLayout();
            // 
            // grpPgroup
            // 
            this.grpPgroup.Controls.Add(this.treeofgroups);
            this.grpPgroup.Controls.Add(this.btnRemovegroup);
            this.grpPgroup.Controls.Add(this.btnAddGroup);
            this.grpPgroup.Location = new System.Drawing.Point(12, 12);
            this.grpPgroup.Name = "grpPgroup";
            this.grpPgroup.Size = new System.Drawing.Size(246, 383);
            this.grpPgroup.TabIndex = 3;
            this.grpPgroup.TabStop = false;
            this.grpPgroup.Text = "Choose Group";
            // 
            // treeofgroups
            // 
            this.treeofgroups.BackColor = System.Drawing.Color.Gainsboro;
            this.treeofgroups.ForeColor = System.Drawing.Color.Navy;
            this.treeofgroups.FullRowSelect = true;
            this.treeofgroups.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.treeofgroups.Location = new System.Drawing.Point(14, 19);
            this.treeofgroups.Name = "treeofgroups";
            this.treeofgroups.Size = new System.Drawing.Size(226, 319);
            this.treeofgroups.TabIndex = 1;
            this.treeofgroups.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeofgroups_MouseClick);
            this.treeofgroups.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeofgroups_AfterSelect);
            this.treeofgroups.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeofgroups_NodeMouseClick);
            this.treeofgroups.Click += new System.EventHandler(this.treeofgroups_Click);
            // 
            // btnRemovegroup
            // 
            this.btnRemovegroup.Location = new System.Drawing.Point(121, 344);
            this.btnRemovegroup.Name = "btnRemovegroup";
            this.btnRemovegroup.Size = new System.Drawing.Size(93, 23);
            this.btnRemovegroup.TabIndex = 3;
            this.btnRemovegroup.Text = "Remove Group";
            this.btnRemovegroup.UseVisualStyleBackColor = true;
            this.btnRemovegroup.Click += new System.EventHandler(this.btnRemovegroup_Click);
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Location = new System.Drawing.Point(14, 344);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(89, 23);
            this.btnAddGroup.TabIndex = 2;
            this.btnAddGroup.Text = "Add Group";
            this.btnAddGroup.UseVisualStyleBackColor = true;
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // btnAdvancedSearch
            // 
            this.btnAdvancedSearch.Location = new System.Drawing.Point(680, 0);
            this.btnAdvancedSearch.Name = "btnAdvancedSearch";
            this.btnAdvancedSearch.Size = new System.Drawing.Size(120, 21);
            this.btnAdvancedSearch.TabIndex = 5;
            this.btnAdvancedSearch.Text = "Advanced Search";
            this.btnAdvancedSearch.UseVisualStyleBackColor = true;
            this.btnAdvancedSearch.Click += new System.EventHandler(this.btnAdvancedSearch_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdvwPersons);
            this.groupBox1.Location = new System.Drawing.Point(264, 22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(536, 373);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Group Persons";
            // 
            // grdvwPersons
            // 
            this.grdvwPersons.AllowUserToAddRows = false;
            this.grdvwPersons.AllowUserToDeleteRows = false;
            this.grdvwPersons.AllowUserToOrderColumns = true;
            this.grdvwPersons.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdvwPersons.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PersonId,
            this.personName,
            this.personJobTitle,
            this.btnshowdetails});
            this.grdvwPersons.Location = new System.Drawing.Point(6, 19);
            this.grdvwPersons.Name = "grdvwPersons";
            this.grdvwPersons.ReadOnly = true;
            this.grdvwPersons.Size = new System.Drawing.Size(508, 348);
            this.grdvwPersons.TabIndex = 4;
            this.grdvwPersons.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdvwPersons_CellClick);
            this.grdvwPersons.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdvwPersons_CellContentClick);
            // 
            // PersonId
            // 
            this.PersonId.HeaderText = "Peron Id";
            this.PersonId.Name = "PersonId";
            this.PersonId.ReadOnly = true;
            this.PersonId.Visible = false;
            // 
            // personName
            // 
            this.personName.HeaderText = "Name";
            this.personName.Name = "personName";
            this.personName.ReadOnly = true;
            this.personName.Width = 180;
            // 
            // personJobTitle
            // 
            this.personJobTitle.HeaderText = "job Title";
            this.personJobTitle.Name = "personJobTitle";
            this.personJobTitle.ReadOnly = true;
            this.personJobTitle.Width = 150;
            // 
            // btnshowdetails
            // 
            this.btnshowdetails.HeaderText = "Show Details";
            this.btnshowdetails.Name = "btnshowdetails";
            this.btnshowdetails.ReadOnly = true;
            this.btnshowdetails.Text = "Details";
            this.btnshowdetails.UseColumnTextForButtonValue = true;
            // 
            // ManageGroups
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(808, 405);
            this.Controls.Add(this.btnAdvancedSearch);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpPgroup);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageGroups";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ManageGroups";
            this.Load += new System.EventHandler(this.ManageGroups_Load);
            this.grpPgroup.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdvwPersons)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// These controls are created and laid out in InitializeComponent, and the handlers above
        /// reach them through these fields.
        /// </summary>
        private GroupBox grpPgroup;
        private TreeView treeofgroups;
        private Button btnRemovegroup;
        private Button btnAddGroup;
        private Button btnAdvancedSearch;
        private GroupBox groupBox1;
        private DataGridView grdvwPersons;
        /// <summary>
        /// PersonId is hidden, but its cells hold each row's id for the Details button.
        /// </summary>
        private DataGridViewTextBoxColumn PersonId;
        private DataGridViewTextBoxColumn personName;
        private DataGridViewTextBoxColumn personJobTitle;
        private DataGridViewButtonColumn btnshowdetails;
    
    }
}

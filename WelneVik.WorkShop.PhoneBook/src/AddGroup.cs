/*
 * A dialog for adding one group: on load it fills the parent list with a placeholder entry
 * followed by every stored group, and on Add it checks the name, saves the group through the
 * provider and closes with DialogResult.OK. A caller that opens it with ShowDialog can check for
 * OK before rebuilding its own view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelneVik.WorkShop.BusinessLayer;
namespace WelneVik.WorkShop.PhoneBook
{
    public partial class AddGroup : Form
    {
        /// <summary>
        /// ManageGroups passes true, to add a group: the only thing this dialog does.
        /// </summary>
        public AddGroup(bool addNew)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the parent list each time the dialog loads, so groups added since the last opening
        /// appear.
        /// </summary>
        private void AddGroup_Load(object sender, EventArgs e)
        {
            // The first entry has no parent, so the new group becomes a root.
            GroupInfo none = new GroupInfo();
            // Its AutoId stays 0, so choosing it gives the new group a ParentGroup of 0.
            none.Name = "(none: a root group)";
            List<GroupInfo> groups = new List<GroupInfo>();
            groups.Add(none);
            groups.AddRange(GroupProvider.Instance().Find());
            // DisplayMember is set before DataSource, so the list shows group names from the
            // moment it is bound.
            cmbParentGroup.DisplayMember = "Name";
            cmbParentGroup.DataSource = groups;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A name made only of spaces counts as empty; the dialog shows a message and stays
            // open.
            if (txtName.Text.Trim().Length == 0)
            {
                MessageBox.Show("Enter the group name", "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            GroupInfo group = new GroupInfo();
            group.Name = txtName.Text.Trim();
            // The list is a DropDownList bound to the placeholder and the stored groups, so the
            // selected item is expected to be one of these GroupInfo objects.
            group.ParentGroup = ((GroupInfo)cmbParentGroup.SelectedItem).AutoId;
            // If Add returns false, the dialog stays open with no message and DialogResult stays
            // unset.
            if (GroupProvider.Instance().Add(group))
            {
                // OK is the signal the caller checks before rebinding its tree.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting a result; CancelButton also routes the Esc key here.
            Close();
        }
    }

    public partial class AddGroup : Form
    {
        private System.ComponentModel.IContainer components = null;
        #region init form components
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblParentGroup = new System.Windows.Forms.Label();
            this.cmbParentGroup = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(80, 20);
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(98, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblParentGroup
            // 
            this.lblParentGroup.Location = new System.Drawing.Point(12, 44);
            this.lblParentGroup.Name = "lblParentGroup";
            this.lblParentGroup.Size = new System.Drawing.Size(80, 20);
            this.lblParentGroup.Text = "Parent group";
            // 
            // cmbParentGroup
            // 
            this.cmbParentGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParentGroup.Location = new System.Drawing.Point(98, 41);
            this.cmbParentGroup.Name = "cmbParentGroup";
            this.cmbParentGroup.Size = new System.Drawing.Size(200, 21);
            this.cmbParentGroup.TabIndex = 2;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(98, 76);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(89, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add Group";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(209, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AddGroup
            // 
            this.AcceptButton = this.btnAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 111);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblParentGroup);
            this.Controls.Add(this.cmbParentGroup);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Group";
            this.Load += new System.EventHandler(this.AddGroup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        private Label lblName;
        private TextBox txtName;
        private Label lblParentGroup;
        private ComboBox cmbParentGroup;
        private Button btnAdd;
        private Button btnCancel;

    }
}

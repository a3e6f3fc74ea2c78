/*
 * Runs a person search from a form of criteria and shows the matches in a grid. On load, the
 * group, name-filter, telephone-type and sort-order combo boxes are bound to their lists. On
 * Search (the button, or Enter because it is the AcceptButton), every control is read into one
 * SearchCriteriaInfo and passed to PersonProvider's Find, and each person returned becomes one
 * grid row. The casts in the click handler rely on the combo boxes holding exactly what the load
 * handler bound.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelneVik.WorkShop.BusinessLayer;
namespace WelneVik.WorkShop.PhoneBook
{
    public partial class AdvancedSearch : Form
    {
        public AdvancedSearch()
        {
            // Creates the controls and wires the Load and Click handlers, so it must run before
            // any control field is used.
            InitializeComponent();
        }

        private void AdvancedSearch_Load(object sender, EventArgs e)
        {
            // The first group entry has id 0, which searches every group.
            GroupInfo any = new GroupInfo();
            // This placeholder is added first, so binding selects it by default, and its Name is
            // the text the list shows.
            any.Name = "(any)";
            List<GroupInfo> groups = new List<GroupInfo>();
            groups.Add(any);
            groups.AddRange(GroupProvider.Instance().Find());
            cmbGroup.DisplayMember = "Name";
            cmbGroup.DataSource = groups;
            // Binding an Enum.GetValues array makes each SelectedItem a boxed enum value, which is
            // why the click handler can cast it straight back.
            cmbFilterNameBy.DataSource = Enum.GetValues(typeof(Globals.FilterNameBy));
            cmbTelephoneType.DataSource = Enum.GetValues(typeof(Globals.TelephoneTypes));
            cmbSortBy.DataSource = Enum.GetValues(typeof(Globals.SortBy));
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchCriteriaInfo cr = new SearchCriteriaInfo();
            cr.Name = txtName.Text;
            cr.FilterNameBy = (Globals.FilterNameBy)cmbFilterNameBy.SelectedItem;
            cr.GroupId = ((GroupInfo)cmbGroup.SelectedItem).AutoId;
            // An unchecked date stays DateTime.MinValue, which Find sends as no bound.
            if (dtpFromDate.Checked) cr.FromDate = dtpFromDate.Value.Date;
            if (dtpToDate.Checked) cr.ToDate = dtpToDate.Value.Date;
            cr.TelephoneType = (Globals.TelephoneTypes)cmbTelephoneType.SelectedItem;
            cr.TeleNumber = txtTeleNumber.Text;
            // The four sort flags and the SortBy order are passed separately, and Find decides how
            // they combine.
            cr.SortByName = chkSortByName.Checked;
            cr.SortByGroup = chkSortByGroup.Checked;
            cr.SortByTele = chkSortByTele.Checked;
            cr.SortByBirthDate = chkSortByBirthDate.Checked;
            cr.SortBy = (Globals.SortBy)cmbSortBy.SelectedItem;
            PersonInfo[] persons = PersonProvider.Instance().Find(cr);
            // Old rows are cleared first so that each search replaces the previous results instead
            // of adding to them.
            grdvwPersons.Rows.Clear();
            foreach (PersonInfo person in persons)
            {
                List<string> numbers = new List<string>();
                foreach (PersonTelephoneInfo telephone in person.Telephones)
                    numbers.Add(telephone.Number);
                // Cells follow the column order Name, Job Title, Birth Date, Group, Telephones;
                // the numbers "111" and "222" show as "111, 222", and a person with no telephones
                // gets an empty cell.
                grdvwPersons.Rows.Add(new string[] { person.FName + " " + person.LName, person.JobTitle, person.BirthDate.ToShortDateString(), person.Group.Name, String.Join(", ", numbers.ToArray()) });
            }
        }
    }

    public partial class AdvancedSearch : Form
    {
        /// <summary>
        /// Stays null unless components are added to it, and Dispose checks for that before
        /// disposing it.
        /// </summary>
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
            this.lblFilterNameBy = new System.Windows.Forms.Label();
            this.cmbFilterNameBy = new System.Windows.Forms.ComboBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.cmbGroup = new System.Windows.Forms.ComboBox();
            this.lblTelephoneType = new System.Windows.Forms.Label();
            this.cmbTelephoneType = new System.Windows.Forms.ComboBox();
            this.lblTeleNumber = new System.Windows.Forms.Label();
            this.txtTeleNumber = new System.Windows.Forms.TextBox();
            this.lblFromDate = new System.Windows.Forms.Label();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.lblToDate = new System.Windows.Forms.Label();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.lblSortBy = new System.Windows.Forms.Label();
            this.cmbSortBy = new System.Windows.Forms.ComboBox();
            this.chkSortByName = new System.Windows.Forms.CheckBox();
            this.chkSortByGroup = new System.Windows.Forms.CheckBox();
            this.chkSortByTele = new System.Windows.Forms.CheckBox();
            this.chkSortByBirthDate = new System.Windows.Forms.CheckBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.grdvwPersons = new System.Windows.Forms.DataGridView();
            this.personName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.personJobTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.personBirthDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.personGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.personTelephones = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwPersons)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(88, 20);
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(102, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(180, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblFilterNameBy
            // 
            this.lblFilterNameBy.Location = new System.Drawing.Point(12, 41);
            this.lblFilterNameBy.Name = "lblFilterNameBy";
            this.lblFilterNameBy.Size = new System.Drawing.Size(88, 20);
            this.lblFilterNameBy.Text = "Filter name by";
            // 
            // cmbFilterNameBy
            // 
            this.cmbFilterNameBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFilterNameBy.Location = new System.Drawing.Point(102, 38);
            this.cmbFilterNameBy.Name = "cmbFilterNameBy";
            this.cmbFilterNameBy.Size = new System.Drawing.Size(180, 20);
            this.cmbFilterNameBy.TabIndex = 2;
            // 
            // lblGroup
            // 
            this.lblGroup.Location = new System.Drawing.Point(12, 67);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(88, 20);
            this.lblGroup.Text = "Group";
            // 
            // cmbGroup
            // 
            this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroup.Location = new System.Drawing.Point(102, 64);
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.Size = new System.Drawing.Size(180, 20);
            this.cmbGroup.TabIndex = 3;
            // 
            // lblTelephoneType
            // 
            this.lblTelephoneType.Location = new System.Drawing.Point(12, 93);
            this.lblTelephoneType.Name = "lblTelephoneType";
            this.lblTelephoneType.Size = new System.Drawing.Size(88, 20);
            this.lblTelephoneType.Text = "Telephone type";
            // 
            // cmbTelephoneType
            // 
            this.cmbTelephoneType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTelephoneType.Location = new System.Drawing.Point(102, 90);
            this.cmbTelephoneType.Name = "cmbTelephoneType";
            this.cmbTelephoneType.Size = new System.Drawing.Size(180, 20);
            this.cmbTelephoneType.TabIndex = 4;
            // 
            // lblTeleNumber
            // 
            this.lblTeleNumber.Location = new System.Drawing.Point(12, 119);
            this.lblTeleNumber.Name = "lblTeleNumber";
            this.lblTeleNumber.Size = new System.Drawing.Size(88, 20);
            this.lblTeleNumber.Text = "Telephone no.";
            // 
            // txtTeleNumber
            // 
            this.txtTeleNumber.Location = new System.Drawing.Point(102, 116);
            this.txtTeleNumber.Name = "txtTeleNumber";
            this.txtTeleNumber.Size = new System.Drawing.Size(180, 20);
            this.txtTeleNumber.TabIndex = 5;
            // 
            // lblFromDate
            // 
            this.lblFromDate.Location = new System.Drawing.Point(310, 15);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Size = new System.Drawing.Size(88, 20);
            this.lblFromDate.Text = "Born from";
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Checked = false;
            this.dtpFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFromDate.Location = new System.Drawing.Point(400, 12);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.ShowCheckBox = true;
            this.dtpFromDate.Size = new System.Drawing.Size(180, 20);
            this.dtpFromDate.TabIndex = 6;
            // 
            // lblToDate
            // 
            this.lblToDate.Location = new System.Drawing.Point(310, 41);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Size = new System.Drawing.Size(88, 20);
            this.lblToDate.Text = "Born to";
            // 
            // dtpToDate
            // 
            this.dtpToDate.Checked = false;
            this.dtpToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpToDate.Location = new System.Drawing.Point(400, 38);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.ShowCheckBox = true;
            this.dtpToDate.Size = new System.Drawing.Size(180, 20);
            this.dtpToDate.TabIndex = 7;
            // 
            // lblSortBy
            // 
            this.lblSortBy.Location = new System.Drawing.Point(310, 67);
            this.lblSortBy.Name = "lblSortBy";
            this.lblSortBy.Size = new System.Drawing.Size(88, 20);
            this.lblSortBy.Text = "Sort order";
            // 
            // cmbSortBy
            // 
            this.cmbSortBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSortBy.Location = new System.Drawing.Point(400, 64);
            this.cmbSortBy.Name = "cmbSortBy";
            this.cmbSortBy.Size = new System.Drawing.Size(180, 20);
            this.cmbSortBy.TabIndex = 8;
            // 
            // chkSortByName
            // 
            this.chkSortByName.Location = new System.Drawing.Point(310, 90);
            this.chkSortByName.Name = "chkSortByName";
            this.chkSortByName.Size = new System.Drawing.Size(125, 20);
            this.chkSortByName.TabIndex = 9;
            this.chkSortByName.Text = "Sort by name";
            // 
            // chkSortByGroup
            // 
            this.chkSortByGroup.Location = new System.Drawing.Point(440, 90);
            this.chkSortByGroup.Name = "chkSortByGroup";
            this.chkSortByGroup.Size = new System.Drawing.Size(140, 20);
            this.chkSortByGroup.TabIndex = 10;
            this.chkSortByGroup.Text = "Sort by group";
            // 
            // chkSortByTele
            // 
            this.chkSortByTele.Location = new System.Drawing.Point(310, 114);
            this.chkSortByTele.Name = "chkSortByTele";
            this.chkSortByTele.Size = new System.Drawing.Size(125, 20);
            this.chkSortByTele.TabIndex = 11;
            this.chkSortByTele.Text = "Sort by number";
            // 
            // chkSortByBirthDate
            // 
            this.chkSortByBirthDate.Location = new System.Drawing.Point(440, 114);
            this.chkSortByBirthDate.Name = "chkSortByBirthDate";
            this.chkSortByBirthDate.Size = new System.Drawing.Size(140, 20);
            this.chkSortByBirthDate.TabIndex = 12;
            this.chkSortByBirthDate.Text = "Sort by birth date";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(491, 144);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(89, 23);
            this.btnSearch.TabIndex = 13;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // grdvwPersons
            // 
            this.grdvwPersons.AllowUserToAddRows = false;
            this.grdvwPersons.AllowUserToDeleteRows = false;
            this.grdvwPersons.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdvwPersons.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.personName,
            this.personJobTitle,
            this.personBirthDate,
            this.personGroup,
            this.personTelephones});
            this.grdvwPersons.Location = new System.Drawing.Point(12, 172);
            this.grdvwPersons.Name = "grdvwPersons";
            this.grdvwPersons.ReadOnly = true;
            this.grdvwPersons.Size = new System.Drawing.Size(588, 250);
            this.grdvwPersons.TabIndex = 14;
            // 
            // personName
            // 
            this.personName.HeaderText = "Name";
            this.personName.Name = "personName";
            this.personName.ReadOnly = true;
            this.personName.Width = 150;
            // 
            // personJobTitle
            // 
            this.personJobTitle.HeaderText = "Job Title";
            this.personJobTitle.Name = "personJobTitle";
            this.personJobTitle.ReadOnly = true;
            this.personJobTitle.Width = 110;
            // 
            // personBirthDate
            // 
            this.personBirthDate.HeaderText = "Birth Date";
            this.personBirthDate.Name = "personBirthDate";
            this.personBirthDate.ReadOnly = true;
            this.personBirthDate.Width = 80;
            // 
            // personGroup
            // 
            this.personGroup.HeaderText = "Group";
            this.personGroup.Name = "personGroup";
            this.personGroup.ReadOnly = true;
            this.personGroup.Width = 110;
            // 
            // personTelephones
            // 
            this.personTelephones.HeaderText = "Telephones";
            this.personTelephones.Name = "personTelephones";
            this.personTelephones.ReadOnly = true;
            this.personTelephones.Width = 130;
            // 
            // AdvancedSearch
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 434);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblFilterNameBy);
            this.Controls.Add(this.cmbFilterNameBy);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.lblTelephoneType);
            this.Controls.Add(this.cmbTelephoneType);
            this.Controls.Add(this.lblTeleNumber);
            this.Controls.Add(this.txtTeleNumber);
            this.Controls.Add(this.lblFromDate);
            this.Controls.Add(this.dtpFromDate);
            this.Controls.Add(this.lblToDate);
            this.Controls.Add(this.dtpToDate);
            this.Controls.Add(this.lblSortBy);
            this.Controls.Add(this.cmbSortBy);
            this.Controls.Add(this.chkSortByName);
            this.Controls.Add(this.chkSortByGroup);
            this.Controls.Add(this.chkSortByTele);
            this.Controls.Add(this.chkSortByBirthDate);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.grdvwPersons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Advanced Search";
            this.Load += new System.EventHandler(this.AdvancedSearch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdvwPersons)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        private Label lblName;
        private TextBox txtName;
        private Label lblFilterNameBy;
        private ComboBox cmbFilterNameBy;
        private Label lblGroup;
        private ComboBox cmbGroup;
        private Label lblTelephoneType;
        private ComboBox cmbTelephoneType;
        private Label lblTeleNumber;
        private TextBox txtTeleNumber;
        private Label lblFromDate;
        /// <summary>
        /// Both date pickers start unchecked with a check box shown, so a date bound is sent only
        /// after the user ticks it.
        /// </summary>
        private DateTimePicker dtpFromDate;
        private Label lblToDate;
        private DateTimePicker dtpToDate;
        private Label lblSortBy;
        private ComboBox cmbSortBy;
        private CheckBox chkSortByName;
        private CheckBox chkSortByGroup;
        private CheckBox chkSortByTele;
        private CheckBox chkSortByBirthDate;
        private Button btnSearch;
        private DataGridView grdvwPersons;
        private DataGridViewTextBoxColumn personName;
        private DataGridViewTextBoxColumn personJobTitle;
        private DataGridViewTextBoxColumn personBirthDate;
        private DataGridViewTextBoxColumn personGroup;
        private DataGridViewTextBoxColumn personTelephones;

    }
}

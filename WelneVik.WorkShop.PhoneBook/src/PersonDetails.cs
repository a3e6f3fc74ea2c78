/*
 * Shows one person read-only. The constructor keeps the id, and when the form loads it fetches
 * that person with PersonProvider's GetInfo, then fills the read-only text boxes, the picture and
 * one telephone grid row per number. The Close button, or Esc through CancelButton, closes the
 * form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WelneVik.WorkShop.BusinessLayer;
namespace WelneVik.WorkShop.PhoneBook
{
    public partial class PersonDetails : Form
    {
        private int _PersonId;

        /// <summary>
        /// The parameter has the same name as the field, so this. is needed; without it the
        /// parameter would be assigned to itself and the field would stay 0.
        /// </summary>
        public PersonDetails(int _PersonId)
        {
            InitializeComponent();
            this._PersonId = _PersonId;
        }

        private void PersonDetails_Load(object sender, EventArgs e)
        {
            // Read only: the person as GetInfo gives it, with the group and the telephones.
            PersonInfo person = PersonProvider.Instance().GetInfo(_PersonId);
            txtFName.Text = person.FName;
            txtLName.Text = person.LName;
            txtJobTitle.Text = person.JobTitle;
            // ToShortDateString uses the current culture's short date pattern, so the text can
            // differ between machines.
            txtBirthDate.Text = person.BirthDate.ToShortDateString();
            txtAddress.Text = person.Address;
            txtEMail.Text = person.EMail;
            txtGroup.Text = person.Group.Name;
            txtNote.Text = person.Note;
            // The MemoryStream is left open because an Image made by FromStream reads its stream
            // for its whole lifetime; a null Image leaves the box empty.
            if (person.Image != null)
                picImage.Image = Image.FromStream(new MemoryStream(person.Image));
            foreach (PersonTelephoneInfo telephone in person.Telephones)
            {
                // Cells follow the column order Number, Type, Extension, and the type and
                // extension are shown through ToString.
                grdvwTelephones.Rows.Add(new string[] { telephone.Number, telephone.TelephoneType.ToString(), telephone.WorkExt.ToString() });
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }

    public partial class PersonDetails : Form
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
            this.lblFName = new System.Windows.Forms.Label();
            this.txtFName = new System.Windows.Forms.TextBox();
            this.lblLName = new System.Windows.Forms.Label();
            this.txtLName = new System.Windows.Forms.TextBox();
            this.lblJobTitle = new System.Windows.Forms.Label();
            this.txtJobTitle = new System.Windows.Forms.TextBox();
            this.lblBirthDate = new System.Windows.Forms.Label();
            this.txtBirthDate = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblEMail = new System.Windows.Forms.Label();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.txtGroup = new System.Windows.Forms.TextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.grdvwTelephones = new System.Windows.Forms.DataGridView();
            this.teleNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.teleType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.teleWorkExt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwTelephones)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFName
            // 
            this.lblFName.Location = new System.Drawing.Point(12, 15);
            this.lblFName.Name = "lblFName";
            this.lblFName.Size = new System.Drawing.Size(80, 20);
            this.lblFName.Text = "First name";
            // 
            // txtFName
            // 
            this.txtFName.Location = new System.Drawing.Point(98, 12);
            this.txtFName.Name = "txtFName";
            this.txtFName.ReadOnly = true;
            this.txtFName.Size = new System.Drawing.Size(220, 20);
            this.txtFName.TabIndex = 1;
            // 
            // lblLName
            // 
            this.lblLName.Location = new System.Drawing.Point(12, 41);
            this.lblLName.Name = "lblLName";
            this.lblLName.Size = new System.Drawing.Size(80, 20);
            this.lblLName.Text = "Last name";
            // 
            // txtLName
            // 
            this.txtLName.Location = new System.Drawing.Point(98, 38);
            this.txtLName.Name = "txtLName";
            this.txtLName.ReadOnly = true;
            this.txtLName.Size = new System.Drawing.Size(220, 20);
            this.txtLName.TabIndex = 2;
            // 
            // lblJobTitle
            // 
            this.lblJobTitle.Location = new System.Drawing.Point(12, 67);
            this.lblJobTitle.Name = "lblJobTitle";
            this.lblJobTitle.Size = new System.Drawing.Size(80, 20);
            this.lblJobTitle.Text = "Job title";
            // 
            // txtJobTitle
            // 
            this.txtJobTitle.Location = new System.Drawing.Point(98, 64);
            this.txtJobTitle.Name = "txtJobTitle";
            this.txtJobTitle.ReadOnly = true;
            this.txtJobTitle.Size = new System.Drawing.Size(220, 20);
            this.txtJobTitle.TabIndex = 3;
            // 
            // lblBirthDate
            // 
            this.lblBirthDate.Location = new System.Drawing.Point(12, 93);
            this.lblBirthDate.Name = "lblBirthDate";
            this.lblBirthDate.Size = new System.Drawing.Size(80, 20);
            this.lblBirthDate.Text = "Birth date";
            // 
            // txtBirthDate
            // 
            this.txtBirthDate.Location = new System.Drawing.Point(98, 90);
            this.txtBirthDate.Name = "txtBirthDate";
            this.txtBirthDate.ReadOnly = true;
            this.txtBirthDate.Size = new System.Drawing.Size(220, 20);
            this.txtBirthDate.TabIndex = 4;
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(12, 119);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(80, 20);
            this.lblAddress.Text = "Address";
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(98, 116);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.ReadOnly = true;
            this.txtAddress.Size = new System.Drawing.Size(220, 20);
            this.txtAddress.TabIndex = 5;
            // 
            // lblEMail
            // 
            this.lblEMail.Location = new System.Drawing.Point(12, 145);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(80, 20);
            this.lblEMail.Text = "E-mail";
            // 
            // txtEMail
            // 
            this.txtEMail.Location = new System.Drawing.Point(98, 142);
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.ReadOnly = true;
            this.txtEMail.Size = new System.Drawing.Size(220, 20);
            this.txtEMail.TabIndex = 6;
            // 
            // lblGroup
            // 
            this.lblGroup.Location = new System.Drawing.Point(12, 171);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(80, 20);
            this.lblGroup.Text = "Group";
            // 
            // txtGroup
            // 
            this.txtGroup.Location = new System.Drawing.Point(98, 168);
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.ReadOnly = true;
            this.txtGroup.Size = new System.Drawing.Size(220, 20);
            this.txtGroup.TabIndex = 7;
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(12, 197);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(80, 20);
            this.lblNote.Text = "Note";
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(98, 194);
            this.txtNote.Name = "txtNote";
            this.txtNote.ReadOnly = true;
            this.txtNote.Size = new System.Drawing.Size(220, 20);
            this.txtNote.TabIndex = 8;
            // 
            // picImage
            // 
            this.picImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picImage.Location = new System.Drawing.Point(330, 12);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(150, 150);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picImage.TabStop = false;
            // 
            // grdvwTelephones
            // 
            this.grdvwTelephones.AllowUserToAddRows = false;
            this.grdvwTelephones.AllowUserToDeleteRows = false;
            this.grdvwTelephones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdvwTelephones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.teleNumber,
            this.teleType,
            this.teleWorkExt});
            this.grdvwTelephones.Location = new System.Drawing.Point(12, 226);
            this.grdvwTelephones.Name = "grdvwTelephones";
            this.grdvwTelephones.ReadOnly = true;
            this.grdvwTelephones.Size = new System.Drawing.Size(468, 120);
            this.grdvwTelephones.TabIndex = 9;
            // 
            // teleNumber
            // 
            this.teleNumber.HeaderText = "Number";
            this.teleNumber.Name = "teleNumber";
            this.teleNumber.ReadOnly = true;
            this.teleNumber.Width = 180;
            // 
            // teleType
            // 
            this.teleType.HeaderText = "Type";
            this.teleType.Name = "teleType";
            this.teleType.ReadOnly = true;
            // 
            // teleWorkExt
            // 
            this.teleWorkExt.HeaderText = "Extension";
            this.teleWorkExt.Name = "teleWorkExt";
            this.teleWorkExt.ReadOnly = true;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(391, 354);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(89, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // PersonDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(492, 389);
            this.Controls.Add(this.lblFName);
            this.Controls.Add(this.txtFName);
            this.Controls.Add(this.lblLName);
            this.Controls.Add(this.txtLName);
            this.Controls.Add(this.lblJobTitle);
            this.Controls.Add(this.txtJobTitle);
            this.Controls.Add(this.lblBirthDate);
            this.Controls.Add(this.txtBirthDate);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lblEMail);
            this.Controls.Add(this.txtEMail);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.txtGroup);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.picImage);
            this.Controls.Add(this.grdvwTelephones);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PersonDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Person Details";
            this.Load += new System.EventHandler(this.PersonDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwTelephones)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        private Label lblFName;
        private TextBox txtFName;
        private Label lblLName;
        private TextBox txtLName;
        private Label lblJobTitle;
        private TextBox txtJobTitle;
        private Label lblBirthDate;
        private TextBox txtBirthDate;
        private Label lblAddress;
        private TextBox txtAddress;
        private Label lblEMail;
        private TextBox txtEMail;
        private Label lblGroup;
        private TextBox txtGroup;
        private Label lblNote;
        private TextBox txtNote;
        private PictureBox picImage;
        private DataGridView grdvwTelephones;
        private DataGridViewTextBoxColumn teleNumber;
        private DataGridViewTextBoxColumn teleType;
        private DataGridViewTextBoxColumn teleWorkExt;
        private Button btnClose;

    }
}

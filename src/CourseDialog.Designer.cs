namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    partial class CourseDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            BrariVan.Application.Framework.WinForms.MetadataLeaf helpButtonMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf cancelButtonMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf acceptButtonMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf labelMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf nameMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf locationMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf instructorMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf dateMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf phoneMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf faxMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf typeMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf courseFeeMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf extMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf scheduleMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf contactMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf commentsMetadata = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataContainer buttonBarMetadata = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            this._brariVanLabel = new BrariVan.Application.Framework.WinForms.BrariVanLabel();
            this.nameTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.trainingCourseBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.locationComboBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledComboBox();
            this.locationCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.instructorComboBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledComboBox();
            this.technicianInfoCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dateDateTimePicker = new BrariVan.Application.Framework.WinForms.BrariVanLabeledDateTimePicker();
            this.phoneTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.phoneContactBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.faxTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.faxContactBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.typeTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.courseFeeTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.extTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.scheduleTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.contactTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.trainingCourseContactInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.commentsMemo = new BrariVan.Application.Framework.WinForms.BrariVanLabeledMemo();
            this.dialogButtonBar1 = new BrariVan.Application.Framework.WinForms.DialogButtonBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutOrganizer1 = new BrariVan.Application.Framework.WinForms.TableLayoutOrganizer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trainingCourseBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.locationCollectionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.technicianInfoCollectionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phoneContactBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faxContactBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trainingCourseContactInfoBindingSource)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _brariVanLabel
            // 
            this._brariVanLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._brariVanLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._brariVanLabel, 2);
            this._brariVanLabel.Location = new System.Drawing.Point(0, 0);
            this._brariVanLabel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this._brariVanLabel.Name = "_brariVanLabel";
            this._brariVanLabel.Size = new System.Drawing.Size(452, 26);
            this._brariVanLabel.TabIndex = 0;
            this._brariVanLabel.Text = "Courses are used in tracking training activities. Specify the basic course information below and associate users to the courses from the Training module.";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Caption = "Name:";
            this.tableLayoutPanel1.SetColumnSpan(this.nameTextBox, 2);
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trainingCourseBindingSource, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.nameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.nameTextBox.FormKey = null;
            this.nameTextBox.HasPaddingForErrorIcon = true;
            this.nameTextBox.Location = new System.Drawing.Point(0, 36);
            this.nameTextBox.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(457, 38);
            this.nameTextBox.TabIndex = 1;
            // 
            // trainingCourseBindingSource
            // 
            this.trainingCourseBindingSource.DataSource = typeof(BrariVan.Core.BOM.Training.TrainingCourse);
            // 
            // locationComboBox
            // 
            this.locationComboBox.Caption = "Location:";
            this.locationComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.trainingCourseBindingSource, "Location", true));
            this.locationComboBox.DataSource = null;
            this.locationComboBox.DisplayMember = "Name";
            this.locationComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.locationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationComboBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.locationComboBox.FormKey = null;
            this.locationComboBox.HasPaddingForErrorIcon = true;
            this.locationComboBox.Location = new System.Drawing.Point(0, 84);
            this.locationComboBox.Margin = new System.Windows.Forms.Padding(0, 10, 0, 2);
            this.locationComboBox.Name = "locationComboBox";
            this.locationComboBox.Size = new System.Drawing.Size(228, 38);
            this.locationComboBox.TabIndex = 2;
            // 
            // locationCollectionBindingSource
            // 
            this.locationCollectionBindingSource.DataSource = typeof(BrariVan.Core.BOM.Administration.LocationCollection);
            // 
            // instructorComboBox
            // 
            this.instructorComboBox.Caption = "Instructor:";
            this.instructorComboBox.DataSource = null;
            this.instructorComboBox.DisplayMember = "Name";
            this.instructorComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instructorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.instructorComboBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.instructorComboBox.FormKey = null;
            this.instructorComboBox.HasPaddingForErrorIcon = true;
            this.instructorComboBox.Location = new System.Drawing.Point(0, 134);
            this.instructorComboBox.Margin = new System.Windows.Forms.Padding(0, 10, 0, 2);
            this.instructorComboBox.Name = "instructorComboBox";
            this.instructorComboBox.Size = new System.Drawing.Size(228, 38);
            this.instructorComboBox.TabIndex = 4;
            this.instructorComboBox.ValueMember = "Name";
            // 
            // technicianInfoCollectionBindingSource
            // 
            this.technicianInfoCollectionBindingSource.DataSource = typeof(BrariVan.Core.BOM.Administration.TechnicianInfoCollection);
            // 
            // dateDateTimePicker
            // 
            this.dateDateTimePicker.Caption = "Date:";
            this.dateDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.trainingCourseBindingSource, "CourseStartDate", true));
            this.dateDateTimePicker.DateTime = new System.DateTime(((long)(0)));
            this.dateDateTimePicker.DisplayFormatString = "g";
            this.dateDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateDateTimePicker.EditFormatString = "g";
            this.dateDateTimePicker.EditMask = "g";
            this.dateDateTimePicker.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.dateDateTimePicker.FormKey = null;
            this.dateDateTimePicker.HasPaddingForErrorIcon = true;
            this.dateDateTimePicker.Location = new System.Drawing.Point(0, 280);
            this.dateDateTimePicker.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.dateDateTimePicker.Name = "dateDateTimePicker";
            this.dateDateTimePicker.Size = new System.Drawing.Size(228, 38);
            this.dateDateTimePicker.TabIndex = 10;
            this.dateDateTimePicker.Text = "1/1/0001 12:00 AM";
            // 
            // phoneTextBox
            // 
            this.phoneTextBox.Caption = "Phone:";
            this.phoneTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.phoneContactBindingSource, "Number", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.phoneTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phoneTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.phoneTextBox.FormKey = null;
            this.phoneTextBox.HasPaddingForErrorIcon = true;
            this.phoneTextBox.Location = new System.Drawing.Point(0, 184);
            this.phoneTextBox.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.phoneTextBox.Name = "phoneTextBox";
            this.phoneTextBox.Size = new System.Drawing.Size(228, 38);
            this.phoneTextBox.TabIndex = 6;
            // 
            // phoneContactBindingSource
            // 
            this.phoneContactBindingSource.DataSource = typeof(BrariVan.Core.BOM.PhoneContact);
            // 
            // faxTextBox
            // 
            this.faxTextBox.Caption = "Fax:";
            this.faxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.faxContactBindingSource, "Number", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.faxTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.faxTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.faxTextBox.FormKey = null;
            this.faxTextBox.HasPaddingForErrorIcon = true;
            this.faxTextBox.Location = new System.Drawing.Point(0, 232);
            this.faxTextBox.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.faxTextBox.Name = "faxTextBox";
            this.faxTextBox.Size = new System.Drawing.Size(228, 38);
            this.faxTextBox.TabIndex = 8;
            // 
            // faxContactBindingSource
            // 
            this.faxContactBindingSource.DataSource = typeof(BrariVan.Core.BOM.FaxContact);
            // 
            // typeTextBox
            // 
            this.typeTextBox.Caption = "Type:";
            this.typeTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trainingCourseBindingSource, "Type", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.typeTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.typeTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.typeTextBox.FormKey = null;
            this.typeTextBox.HasPaddingForErrorIcon = true;
            this.typeTextBox.Location = new System.Drawing.Point(238, 84);
            this.typeTextBox.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.typeTextBox.Name = "typeTextBox";
            this.typeTextBox.Size = new System.Drawing.Size(219, 40);
            this.typeTextBox.TabIndex = 3;
            // 
            // courseFeeTextBox
            // 
            this.courseFeeTextBox.Caption = "Course Fee:";
            this.courseFeeTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trainingCourseBindingSource, "Cost", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "", "C2"));
            this.courseFeeTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.courseFeeTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.courseFeeTextBox.FormKey = null;
            this.courseFeeTextBox.HasPaddingForErrorIcon = true;
            this.courseFeeTextBox.Location = new System.Drawing.Point(238, 134);
            this.courseFeeTextBox.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.courseFeeTextBox.Name = "courseFeeTextBox";
            this.courseFeeTextBox.Size = new System.Drawing.Size(219, 40);
            this.courseFeeTextBox.TabIndex = 5;
            // 
            // extTextBox
            // 
            this.extTextBox.Caption = "Extension:";
            this.extTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.phoneContactBindingSource, "Extension", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.extTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.extTextBox.FormKey = null;
            this.extTextBox.HasPaddingForErrorIcon = true;
            this.extTextBox.Location = new System.Drawing.Point(238, 184);
            this.extTextBox.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.extTextBox.Name = "extTextBox";
            this.extTextBox.Size = new System.Drawing.Size(219, 38);
            this.extTextBox.TabIndex = 7;
            // 
            // scheduleTextBox
            // 
            this.scheduleTextBox.Caption = "Schedule:";
            this.scheduleTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trainingCourseBindingSource, "ScheduleComment", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.scheduleTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scheduleTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.scheduleTextBox.FormKey = null;
            this.scheduleTextBox.HasPaddingForErrorIcon = true;
            this.scheduleTextBox.Location = new System.Drawing.Point(238, 232);
            this.scheduleTextBox.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.scheduleTextBox.Name = "scheduleTextBox";
            this.scheduleTextBox.Size = new System.Drawing.Size(219, 38);
            this.scheduleTextBox.TabIndex = 9;
            // 
            // contactTextBox
            // 
            this.contactTextBox.Caption = "Contact Person:";
            this.contactTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trainingCourseContactInfoBindingSource, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.contactTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contactTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.contactTextBox.FormKey = null;
            this.contactTextBox.HasPaddingForErrorIcon = true;
            this.contactTextBox.Location = new System.Drawing.Point(238, 280);
            this.contactTextBox.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.contactTextBox.Name = "contactTextBox";
            this.contactTextBox.Size = new System.Drawing.Size(219, 38);
            this.contactTextBox.TabIndex = 11;
            // 
            // trainingCourseContactInfoBindingSource
            // 
            this.trainingCourseContactInfoBindingSource.DataSource = typeof(BrariVan.Core.BOM.Training.TrainingCourseContactInfo);
            // 
            // commentsMemo
            // 
            this.commentsMemo.AcceptsReturn = true;
            this.commentsMemo.Caption = "Comments:";
            this.tableLayoutPanel1.SetColumnSpan(this.commentsMemo, 2);
            this.commentsMemo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trainingCourseBindingSource, "Description", true));
            this.commentsMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commentsMemo.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.TopRight;
            this.commentsMemo.FormKey = null;
            this.commentsMemo.HasPaddingForErrorIcon = true;
            this.commentsMemo.Location = new System.Drawing.Point(0, 328);
            this.commentsMemo.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.commentsMemo.Name = "commentsMemo";
            this.commentsMemo.Size = new System.Drawing.Size(457, 81);
            this.commentsMemo.TabIndex = 12;
            // 
            // dialogButtonBar1
            // 
            this.dialogButtonBar1.AutoSize = true;
            this.dialogButtonBar1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dialogButtonBar1.CancelResult = System.Windows.Forms.DialogResult.Cancel;
            this.dialogButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dialogButtonBar1.FormDefaultButtons = true;
            this.dialogButtonBar1.Location = new System.Drawing.Point(10, 419);
            this.dialogButtonBar1.Margin = new System.Windows.Forms.Padding(0);
            helpButtonMetadata.ComponentName = "helpButton";
            helpButtonMetadata.Id = 1748;
            cancelButtonMetadata.ComponentName = "cancelButton";
            cancelButtonMetadata.Id = 1750;
            acceptButtonMetadata.ComponentName = "acceptButton";
            acceptButtonMetadata.Id = 1749;
            this.dialogButtonBar1.MetadataIds.Add(helpButtonMetadata);
            this.dialogButtonBar1.MetadataIds.Add(cancelButtonMetadata);
            this.dialogButtonBar1.MetadataIds.Add(acceptButtonMetadata);
            this.dialogButtonBar1.MinimumSize = new System.Drawing.Size(300, 23);
            this.dialogButtonBar1.Name = "dialogButtonBar1";
            this.dialogButtonBar1.Padding = new System.Windows.Forms.Padding(0, 20, 5, 0);
            this.dialogButtonBar1.Size = new System.Drawing.Size(457, 43);
            this.dialogButtonBar1.TabIndex = 1;
            this.dialogButtonBar1.CancelButtonClick += new System.EventHandler(this.dialogButtonBar1_CancelButtonClick);
            this.dialogButtonBar1.AcceptButtonClick += new System.EventHandler(this.dialogButtonBar1_AcceptButtonClick);
            this.dialogButtonBar1.HelpButtonClick += new System.EventHandler(this.dialogButtonBar1_HelpButtonClick);
            this.dialogButtonBar1.ConsolidateMetadataIds();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._brariVanLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.locationComboBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.instructorComboBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.dateDateTimePicker, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.phoneTextBox, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.faxTextBox, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.typeTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.courseFeeTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.extTextBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.scheduleTextBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.contactTextBox, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.commentsMemo, 0, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(457, 409);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutOrganizer1
            // 
            this.tableLayoutOrganizer1.IsSettingTabIndexes = true;
            // 
            // CourseDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 472);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.dialogButtonBar1);
            this.FormMetadataId = 1734;
            this.HelpContextId = 1082;
            labelMetadata.ComponentName = "BrariVanLabel";
            labelMetadata.Id = 1735;
            labelMetadata.ThisComponent = this._brariVanLabel;
            nameMetadata.ComponentName = "BrariVanLabeledTextBox";
            nameMetadata.Id = 1736;
            nameMetadata.ThisComponent = this.nameTextBox;
            locationMetadata.ComponentName = "BrariVanLabeledComboBox";
            locationMetadata.Id = 1737;
            locationMetadata.ThisComponent = this.locationComboBox;
            instructorMetadata.ComponentName = "BrariVanLabeledComboBox";
            instructorMetadata.Id = 1739;
            instructorMetadata.ThisComponent = this.instructorComboBox;
            dateMetadata.ComponentName = "BrariVanLabeledDateTimePicker";
            dateMetadata.Id = 1745;
            dateMetadata.ThisComponent = this.dateDateTimePicker;
            phoneMetadata.ComponentName = "BrariVanLabeledTextBox";
            phoneMetadata.Id = 1741;
            phoneMetadata.ThisComponent = this.phoneTextBox;
            faxMetadata.ComponentName = "BrariVanLabeledTextBox";
            faxMetadata.Id = 1743;
            faxMetadata.ThisComponent = this.faxTextBox;
            typeMetadata.ComponentName = "BrariVanLabeledTextBox";
            typeMetadata.Id = 1738;
            typeMetadata.ThisComponent = this.typeTextBox;
            courseFeeMetadata.ComponentName = "BrariVanLabeledTextBox";
            courseFeeMetadata.Id = 1740;
            courseFeeMetadata.ThisComponent = this.courseFeeTextBox;
            extMetadata.ComponentName = "BrariVanLabeledTextBox";
            extMetadata.Id = 1742;
            extMetadata.ThisComponent = this.extTextBox;
            scheduleMetadata.ComponentName = "BrariVanLabeledTextBox";
            scheduleMetadata.Id = 1744;
            scheduleMetadata.ThisComponent = this.scheduleTextBox;
            contactMetadata.ComponentName = "BrariVanLabeledTextBox";
            contactMetadata.Id = 1746;
            contactMetadata.ThisComponent = this.contactTextBox;
            commentsMetadata.ComponentName = "BrariVanLabeledMemo";
            commentsMetadata.Id = 1747;
            commentsMetadata.ThisComponent = this.commentsMemo;
            buttonBarMetadata.ComponentName = "DialogButtonBar";
            buttonBarMetadata.MetadataIds.Add(helpButtonMetadata);
            buttonBarMetadata.MetadataIds.Add(cancelButtonMetadata);
            buttonBarMetadata.MetadataIds.Add(acceptButtonMetadata);
            buttonBarMetadata.ThisComponent = this.dialogButtonBar1;
            this.MetadataIds.Add(labelMetadata);
            this.MetadataIds.Add(nameMetadata);
            this.MetadataIds.Add(locationMetadata);
            this.MetadataIds.Add(instructorMetadata);
            this.MetadataIds.Add(dateMetadata);
            this.MetadataIds.Add(phoneMetadata);
            this.MetadataIds.Add(faxMetadata);
            this.MetadataIds.Add(typeMetadata);
            this.MetadataIds.Add(courseFeeMetadata);
            this.MetadataIds.Add(extMetadata);
            this.MetadataIds.Add(scheduleMetadata);
            this.MetadataIds.Add(contactMetadata);
            this.MetadataIds.Add(commentsMetadata);
            this.MetadataIds.Add(buttonBarMetadata);
            this.MinimumSize = new System.Drawing.Size(480, 500);
            this.Name = "CourseDialog";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 5, 10);
            this.Text = "CourseDialog";
            ((System.ComponentModel.ISupportInitialize)(this.trainingCourseBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.locationCollectionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.technicianInfoCollectionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phoneContactBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faxContactBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trainingCourseContactInfoBindingSource)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private BrariVan.Application.Framework.WinForms.DialogButtonBar dialogButtonBar1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private BrariVan.Application.Framework.WinForms.BrariVanLabel _brariVanLabel;
        private BrariVan.Application.Framework.WinForms.TableLayoutOrganizer tableLayoutOrganizer1;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox nameTextBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledComboBox locationComboBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledComboBox instructorComboBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledDateTimePicker dateDateTimePicker;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox phoneTextBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox faxTextBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox typeTextBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox courseFeeTextBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox extTextBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox scheduleTextBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox contactTextBox;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledMemo commentsMemo;
        private System.Windows.Forms.BindingSource trainingCourseBindingSource;
        private System.Windows.Forms.BindingSource locationCollectionBindingSource;
        private System.Windows.Forms.BindingSource trainingCourseContactInfoBindingSource;
        private System.Windows.Forms.BindingSource phoneContactBindingSource;
        private System.Windows.Forms.BindingSource faxContactBindingSource;
        private System.Windows.Forms.BindingSource technicianInfoCollectionBindingSource;
    }
}

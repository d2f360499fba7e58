namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    partial class UserCourseHistoryPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _commandObservers != null)
            {
                _commandObservers.Dispose();
                _commandObservers = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer1 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer1 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.ViewDefinition viewDefinition1 = new BrariVan.Application.Framework.WinForms.ViewDefinition();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject1 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject2 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject3 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject4 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject5 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject6 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.UnboundFieldObject unboundFieldObject1 = new BrariVan.Application.Framework.WinForms.UnboundFieldObject();
            BrariVan.Application.Framework.WinForms.UnboundFieldObject unboundFieldObject2 = new BrariVan.Application.Framework.WinForms.UnboundFieldObject();
            BrariVan.Application.Framework.WinForms.UnboundFieldObject unboundFieldObject3 = new BrariVan.Application.Framework.WinForms.UnboundFieldObject();
            BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf1 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf2 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer2 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            this.removeButton = new BrariVan.Application.Framework.WinForms.BrariVanButton();
            this.addButton = new BrariVan.Application.Framework.WinForms.BrariVanButton();
            this.courseHistoryGrid = new BrariVan.Application.Framework.WinForms.BrariVanGrid();
            this.tableLayoutOrganizer1 = new BrariVan.Application.Framework.WinForms.TableLayoutOrganizer(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // removeButton
            // 
            this.removeButton.AutoSize = true;
            this.removeButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.removeButton.Location = new System.Drawing.Point(455, 0);
            this.removeButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.removeButton.MaximumSize = new System.Drawing.Size(200, 23);
            this.removeButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(75, 23);
            this.removeButton.TabIndex = 1;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // addButton
            // 
            this.addButton.AutoSize = true;
            this.addButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.addButton.Location = new System.Drawing.Point(370, 0);
            this.addButton.Margin = new System.Windows.Forms.Padding(0);
            this.addButton.MaximumSize = new System.Drawing.Size(200, 23);
            this.addButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 0;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // courseHistoryGrid
            // 
            this.courseHistoryGrid.AllowPreviewing = false;
            this.courseHistoryGrid.AllowViewManagement = false;
            this.courseHistoryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.courseHistoryGrid.Location = new System.Drawing.Point(0, 0);
            this.courseHistoryGrid.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            metadataContainer1.ComponentName = "internalMenuStrip";
            metadataLinkableContainer1.ComponentName = null;
            metadataLinkableContainer1.Id = -1;
            metadataContainer1.MetadataIds.Add(metadataLinkableContainer1);
            this.courseHistoryGrid.MetadataIds.Add(metadataContainer1);
            this.courseHistoryGrid.Name = "courseHistoryGrid";
            this.courseHistoryGrid.Renderer.Source = null;
            this.courseHistoryGrid.SaveSettings = true;
            this.courseHistoryGrid.ShowAutoFilterRow = false;
            this.courseHistoryGrid.ShowGroupPanel = false;
            this.courseHistoryGrid.ShowIndicator = false;
            this.courseHistoryGrid.Size = new System.Drawing.Size(530, 413);
            this.courseHistoryGrid.TabIndex = 0;
            fieldObject1.FieldName = "Id";
            fieldObject1.IsPrimaryKey = true;
            fieldObject2.FieldName = "Department";
            fieldObject3.FieldName = "DepartmentNumber";
            fieldObject4.FieldName = "Location";
            fieldObject5.FieldName = "User";
            fieldObject6.FieldName = "UserDefinedFields";
            viewDefinition1.KeyFields.Add(fieldObject1);
            viewDefinition1.KeyFields.Add(fieldObject2);
            viewDefinition1.KeyFields.Add(fieldObject3);
            viewDefinition1.KeyFields.Add(fieldObject4);
            viewDefinition1.KeyFields.Add(fieldObject5);
            viewDefinition1.KeyFields.Add(fieldObject6);
            viewDefinition1.MaxRows = 5000;
            viewDefinition1.TableName = "TRAIHIST";
            unboundFieldObject1.DisplayMember = "Location.Name";
            unboundFieldObject1.FieldName = "LocationName";
            unboundFieldObject1.UnboundColumnType = DevExpress.Data.UnboundColumnType.String;
            unboundFieldObject2.DisplayMember = "Department.Name";
            unboundFieldObject2.FieldName = "DepartmentName";
            unboundFieldObject2.UnboundColumnType = DevExpress.Data.UnboundColumnType.String;
            unboundFieldObject3.DisplayMember = "DepartmentNumber.Number";
            unboundFieldObject3.FieldName = "DeptNumber";
            viewDefinition1.UnboundFields.Add(unboundFieldObject1);
            viewDefinition1.UnboundFields.Add(unboundFieldObject2);
            viewDefinition1.UnboundFields.Add(unboundFieldObject3);
            this.courseHistoryGrid.ViewDefinitions.Add(viewDefinition1);
            this.courseHistoryGrid.ViewKey = "UserCourseHistoryPanel.CourseHistoryGrid";
            this.courseHistoryGrid.DoubleClick += new System.EventHandler(this.courseHistoryGrid_DoubleClick);
            this.courseHistoryGrid.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.courseHistoryGrid_SelectionChanged);
            this.courseHistoryGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.courseHistoryGrid_KeyDown);
            this.courseHistoryGrid.ConsolidateMetadataIds();
            // 
            // tableLayoutOrganizer1
            // 
            this.tableLayoutOrganizer1.IsSettingTabIndexes = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.courseHistoryGrid, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(535, 446);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.removeButton);
            this.flowLayoutPanel1.Controls.Add(this.addButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 423);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(530, 23);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // UserCourseHistoryPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            metadataLeaf1.ComponentName = "removeButton";
            metadataLeaf1.Id = 3430;
            metadataLeaf1.ThisComponent = this.removeButton;
            metadataLeaf2.ComponentName = "addButton";
            metadataLeaf2.Id = 3429;
            metadataLeaf2.ThisComponent = this.addButton;
            metadataContainer2.ComponentName = "BrariVanGrid";
            metadataContainer2.MetadataIds.Add(metadataContainer1);
            metadataContainer2.ThisComponent = this.courseHistoryGrid;
            this.MetadataIds.Add(metadataLeaf1);
            this.MetadataIds.Add(metadataLeaf2);
            this.MetadataIds.Add(metadataContainer2);
            this.Name = "UserCourseHistoryPanel";
            this.Size = new System.Drawing.Size(535, 446);
            this.ConsolidateMetadataIds();
            this.courseHistoryGrid.LoadComponentSettings();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BrariVan.Application.Framework.WinForms.TableLayoutOrganizer tableLayoutOrganizer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private BrariVan.Application.Framework.WinForms.BrariVanButton removeButton;
        private BrariVan.Application.Framework.WinForms.BrariVanButton addButton;
        private BrariVan.Application.Framework.WinForms.BrariVanGrid courseHistoryGrid;
    }
}

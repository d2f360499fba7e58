using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using System.ComponentModel;
using BrariVan.Application.TechnicianClient.AddIn.Training.Properties;


namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    public class TrainingBrowsePanel : BrariVanPanel
    {
        private TrainingExplorer _trainingExplorer;
        private EventHandler<EditableObjectSelectionChangeEventArgs> _trainingSelectionChangedEvent;

        /// <summary>
        /// Custom accessors store handlers in a private delegate so NotifyGridSelectionChanged can
        /// raise the event.
        /// </summary>
        public event EventHandler<EditableObjectSelectionChangeEventArgs> TrainingSelectionChange
        {
            add
            {
                _trainingSelectionChangedEvent = (EventHandler<EditableObjectSelectionChangeEventArgs>)System.Delegate.Combine(_trainingSelectionChangedEvent, value);
            }
            remove
            {
                _trainingSelectionChangedEvent = (EventHandler<EditableObjectSelectionChangeEventArgs>)System.Delegate.Remove(_trainingSelectionChangedEvent, value);
            }
        }

        public TrainingBrowsePanel()
        {
            InitializeComponent();
        }

        public TrainingBrowsePanel(TrainingExplorer trainingExplorer)
            : this()
        {
            // Outside a running TDE (for example in the designer) the explorer is never stored and
            // no commands, subscriptions or grid data are set up, so handlers that use it will
            // fail if they run.
            if (TDE.IsRunning)
            {
                _trainingExplorer = trainingExplorer;
                SetUpCommands();

                // This subscription to a module-wide event is removed in Dispose.
                AdministrationAddIn.Instance.AdministrationModule.Events.UserChange +=
                    new EventHandler<UserChangeEventArgs>(Events_UserChange);
                SetUpGrid();
            }
        }

        private void Events_UserChange(object sender, UserChangeEventArgs e)
        {
            if (e.User == null)
                return;

            // The handler returns early when the event carries no user, so a change without a user
            // leaves the grid and command states untouched.
            int[] userIds = { e.User.Id };
            // This refresh runs for every change type, so Add and Edit refresh the row twice and
            // Delete refreshes before the row is removed.
            trainingGrid.RefreshData(userIds);

            switch (e.EditableObjectChangeType)
            {
                case EditableObjectChangeType.Add:
                    trainingGrid.RefreshData(userIds);
                    break;
                case EditableObjectChangeType.Delete:
                    trainingGrid.DeleteRows(userIds);
                    // Clearing the selection after removing the row keeps commands from acting on
                    // a user that no longer exists.
                    trainingGrid.ActiveView.ClearSelection();
                    break;
                case EditableObjectChangeType.Edit:
                    trainingGrid.RefreshData(userIds);
                    break;
            }

            //Notify commands
            _trainingExplorer.ExplorerCommands.ValidateCommandsState();
        }

        #region Properties

        /// <summary>
        /// Hides rather than overrides Dispose, so this runs only when called through a
        /// TrainingBrowsePanel reference; base.Dispose runs first, then the explorer and grid
        /// references are released.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();

            _trainingExplorer = null;
            if (trainingGrid != null)
            {
                trainingGrid.Dispose();
                trainingGrid = null;
            }
        }

        public BrariVanGrid TrainingGrid
        {
            get
            {
                return trainingGrid;
            }
        }

        #endregion Properties

        #region Operations

        protected override void BindPanelToData()
        {
            base.BindPanelToData();
            ApplyMetadata();
        }

        public void ApplyMetadata()
        {
            // Metadata is applied only when the explorer's command bars sit on an BrariVanForm;
            // otherwise the menu items keep their designer settings.
            BrariVanForm parentForm = _trainingExplorer.CommandBars.ParentForm as BrariVanForm;
            if (parentForm == null)
                return;

            //Module commands
            parentForm.ApplyMetadata(openToolStripMenuItem, 1882);
            parentForm.ApplyMetadata(printToolStripMenuItem, 3852);
            parentForm.ApplyMetadata(emailUserToolStripMenuItem, 3420);
        }

        #endregion Operations

        #region Private Methods

        private void SetUpGrid()
        {
            //Populate training grid with data
            trainingGrid.AllowAutoRefresh = true;
            trainingGrid.InitializeGrid(TDE.Credentials);
        }

        //Command registration for In-Place
        private void SetUpCommands()
        {
            _trainingExplorer.ExplorerCommandObservers["OpenUserCourseHistory"].Add(openToolStripMenuItem);
            _trainingExplorer.ExplorerCommandObservers["SelectReport"].Add(printToolStripMenuItem);
            _trainingExplorer.ExplorerCommandObservers["EmailUser"].Add(emailUserToolStripMenuItem);
        }

        private void trainingGrid_DoubleClick(object sender, EventArgs e)
        {
            _trainingExplorer.OpenUser();
        }

        private void trainingGrid_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter opens the selected user just as a double-click does; marking it handled keeps
            // the grid from also processing the key.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                _trainingExplorer.OpenUser();
            }
        }

        private void trainingGrid_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            NotifyGridSelectionChanged();
        }

        private void NotifyGridSelectionChanged()
        {
            // The event is raised with empty arguments, so subscribers must read the current
            // selection from the grid themselves.
            if (_trainingSelectionChangedEvent != null)
                _trainingSelectionChangedEvent(this, new EditableObjectSelectionChangeEventArgs());
        }

        #endregion Private Methods

        #region Menu Item Handlers

        private void emailUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The user is read from the explorer when the menu item is clicked, so the command
            // acts on the current selection.
            TrainingCommandExceutionEventArgs commandEventArgs = new TrainingCommandExceutionEventArgs(_trainingExplorer.GetUser());

            ApplicationCommand emailUserCommand = _trainingExplorer.ExplorerCommands["EmailUser"];
            emailUserCommand.Execute(this, commandEventArgs);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _trainingExplorer.OpenUser();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _trainingExplorer.ExplorerCommands["SelectReport"].Execute(this);
        }

        #endregion Menu Item Handlers

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _trainingExplorer != null)
            {
                AdministrationAddIn.Instance.AdministrationModule.Events.UserChange -= new EventHandler<UserChangeEventArgs>(Events_UserChange);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BrariVan.Application.Framework.WinForms.MetadataContainer PanelMetadata12 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer PanelMetadata13 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.ViewDefinition ViewDefinition12 = new BrariVan.Application.Framework.WinForms.ViewDefinition();
            BrariVan.Application.Framework.WinForms.FieldObject FieldObject20 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject FieldObject21 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject FieldObject22 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject FieldObject23 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject FieldObject24 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject FieldObject25 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject FieldObject26 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer PanelMetadata14 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer PanelMetadata15 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer PanelMetadata16 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataContainer NameMetadata1 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            this.openToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.printToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.emailUserToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.trainingGrid = new BrariVan.Application.Framework.WinForms.BrariVanGrid();
            this.trainingGridContextMenuStrip = new BrariVan.Application.Framework.WinForms.BrariVanContextMenuStrip(this.components);
            this.trainingGridContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.Open_16x16;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.print_course_history;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printToolStripMenuItem.Text = "Print Report...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // emailUserToolStripMenuItem
            // 
            this.emailUserToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.emailuser_16x16;
            this.emailUserToolStripMenuItem.Name = "emailUserToolStripMenuItem";
            this.emailUserToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.emailUserToolStripMenuItem.Text = "Email User";
            this.emailUserToolStripMenuItem.Click += new System.EventHandler(this.emailUserToolStripMenuItem_Click);
            // 
            // trainingGrid
            // 
            this.trainingGrid.AllowPreviewing = false;
            this.trainingGrid.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.trainingGrid.ContextMenuStrip = this.trainingGridContextMenuStrip;
            this.trainingGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trainingGrid.Location = new System.Drawing.Point(0, 0);
            PanelMetadata12.ComponentName = "internalMenuStrip";
            PanelMetadata13.ComponentName = null;
            PanelMetadata13.Id = -1;
            PanelMetadata12.MetadataIds.Add(PanelMetadata13);
            this.trainingGrid.MetadataIds.Add(PanelMetadata12);
            this.trainingGrid.MultiSelect = false;
            this.trainingGrid.Name = "trainingGrid";
            this.trainingGrid.PreviewPaneLocation = BrariVan.Application.Framework.WinForms.PreviewLocation.Right;
            this.trainingGrid.Renderer.Source = null;
            this.trainingGrid.SaveSettings = true;
            this.trainingGrid.ShowIndicator = false;
            this.trainingGrid.ShowStatus = true;
            this.trainingGrid.Size = new System.Drawing.Size(502, 369);
            this.trainingGrid.TabIndex = 0;
            ViewDefinition12.HiddenFields.Add(FieldObject20);
            FieldObject20.FieldName = "LanguageID";
            ViewDefinition12.HiddenFields.Add(FieldObject21);
            FieldObject21.FieldName = "Password";
            ViewDefinition12.HiddenFields.Add(FieldObject22);
            FieldObject22.FieldName = "PASSWORDFLAGS";
            ViewDefinition12.HiddenFields.Add(FieldObject23);
            FieldObject23.FieldName = "SelfServiceAccess";
            ViewDefinition12.HiddenFields.Add(FieldObject24);
            FieldObject24.FieldName = "SessionID";
            ViewDefinition12.HiddenFields.Add(FieldObject25);
            FieldObject25.FieldName = "SID";
            ViewDefinition12.KeyFields.Add(FieldObject26);
            FieldObject26.FieldName = "UserId";
            FieldObject26.IsPrimaryKey = true;
            ViewDefinition12.MaxRows = 5000;
            ViewDefinition12.TableName = "tiuser";
            this.trainingGrid.ViewDefinitions.Add(ViewDefinition12);
            this.trainingGrid.ViewKey = "TrainingBrowse.TrainingBrowseGrid";
            this.trainingGrid.DoubleClick += new System.EventHandler(this.trainingGrid_DoubleClick);
            this.trainingGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trainingGrid_KeyUp);
            this.trainingGrid.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.trainingGrid_SelectionChanged);
            this.trainingGrid.ConsolidateMetadataIds();
            // 
            // trainingGridContextMenuStrip
            // 
            this.trainingGridContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.printToolStripMenuItem,
            this.emailUserToolStripMenuItem});
            PanelMetadata14.ComponentName = null;
            PanelMetadata14.Id = 1882;
            PanelMetadata14.ThisComponent = this.openToolStripMenuItem;
            PanelMetadata15.ComponentName = null;
            PanelMetadata15.Id = 3852;
            PanelMetadata15.ThisComponent = this.printToolStripMenuItem;
            PanelMetadata16.ComponentName = null;
            PanelMetadata16.Id = 3420;
            PanelMetadata16.ThisComponent = this.emailUserToolStripMenuItem;
            this.trainingGridContextMenuStrip.MetadataIds.Add(PanelMetadata14);
            this.trainingGridContextMenuStrip.MetadataIds.Add(PanelMetadata15);
            this.trainingGridContextMenuStrip.MetadataIds.Add(PanelMetadata16);
            this.trainingGridContextMenuStrip.Name = "trainingGridContextMenuStrip";
            this.trainingGridContextMenuStrip.Size = new System.Drawing.Size(153, 92);
            // 
            // TrainingBrowsePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trainingGrid);
            NameMetadata1.ComponentName = "BrariVanGrid";
            NameMetadata1.MetadataIds.Add(PanelMetadata12);
            NameMetadata1.ThisComponent = this.trainingGrid;
            this.MetadataIds.Add(NameMetadata1);
            this.Name = "TrainingBrowsePanel";
            this.Size = new System.Drawing.Size(502, 369);
            this.ConsolidateMetadataIds();
            ((System.Configuration.IPersistComponentSettings)(this.trainingGrid)).LoadComponentSettings();
            this.trainingGridContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private BrariVan.Application.Framework.WinForms.BrariVanGrid trainingGrid;
        private BrariVan.Application.Framework.WinForms.BrariVanContextMenuStrip trainingGridContextMenuStrip;
        private BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem printToolStripMenuItem;
        private BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem openToolStripMenuItem;
        private BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem emailUserToolStripMenuItem;

        #endregion Component Designer generated code
    }
}

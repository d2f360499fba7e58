/*
 * A WinForms panel that lists users from the "tiuser" table (keyed by UserId) in a grid and sends
 * its Open, Print Report and Email User menu actions to a TrainingExplorer. The explorer-taking
 * constructor only does setup when TDE.IsRunning. It stores the explorer, registers the three menu
 * items as command observers, subscribes to the administration module's UserChange event and
 * initializes the grid. User changes refresh or remove grid rows by user id and then ask the
 * explorer to revalidate its commands. Grid selection changes are re-raised through
 * TrainingSelectionChange.
 */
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
        /// <summary>
        /// Backing delegate for TrainingSelectionChange; it is null while nobody is subscribed.
        /// </summary>
        private EventHandler<EditableObjectSelectionChangeEventArgs> _trainingSelectionChangedEvent;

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
            // When this is false, only the designer controls exist and _trainingExplorer stays
            // null; the handlers below that use the explorer rely on this branch having run.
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
            // A change with no user is ignored entirely, including command revalidation.
            if (e.User == null)
                return;

            int[] userIds = { e.User.Id };
            // This refresh runs for every change type, including types the switch below does not
            // list.
            trainingGrid.RefreshData(userIds);

            switch (e.EditableObjectChangeType)
            {
                case EditableObjectChangeType.Add:
                    trainingGrid.RefreshData(userIds);
                    break;
                case EditableObjectChangeType.Delete:
                    // Removing the row leaves no valid selection, so the view's selection is
                    // cleared as well.
                    trainingGrid.DeleteRows(userIds);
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
        /// Hides the base Dispose rather than overriding it, so it runs only when called through a
        /// TrainingBrowsePanel reference.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();

            // The explorer is cleared only after base.Dispose(), because Dispose(bool)
            // unsubscribes from UserChange only while _trainingExplorer is non-null.
            _trainingExplorer = null;
            if (trainingGrid != null)
            {
                trainingGrid.Dispose();
                // After this, the TrainingGrid property returns null.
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
            // Menu metadata is reapplied each time the panel is rebound to data.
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
            parentForm.ApplyMetadata(openToolStripMenuItem, TrainingMenuBarKeys.OpenId);
            parentForm.ApplyMetadata(printToolStripMenuItem, TrainingMenuBarKeys.PrintReportId);
            parentForm.ApplyMetadata(emailUserToolStripMenuItem, TrainingMenuBarKeys.EmailUserId);
        }

        #endregion Operations

        #region Private Methods

        private void SetUpGrid()
        {
            //Populate training grid with data
            trainingGrid.AllowAutoRefresh = true;
            // AllowAutoRefresh is set before the grid is initialized with the current credentials.
            trainingGrid.InitializeGrid(TDE.Credentials);
        }

        //Command registration for In-Place
        private void SetUpCommands()
        {
            // The observer keys must match the explorer's command names; "SelectReport" and
            // "EmailUser" are also the keys the click handlers execute.
            _trainingExplorer.ExplorerCommandObservers["OpenUserCourseHistory"].Add(openToolStripMenuItem);
            _trainingExplorer.ExplorerCommandObservers["SelectReport"].Add(printToolStripMenuItem);
            _trainingExplorer.ExplorerCommandObservers["EmailUser"].Add(emailUserToolStripMenuItem);
        }

        private void trainingGrid_DoubleClick(object sender, EventArgs e)
        {
            // A double-click, Enter in the grid and the Open menu item all lead to OpenUser.
            _trainingExplorer.OpenUser();
        }

        private void trainingGrid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking Enter as handled keeps it from being processed further after the user is
                // opened.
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
            // The event args carry no selection details, so subscribers must read the selection
            // from the grid themselves.
            if (_trainingSelectionChangedEvent != null)
                _trainingSelectionChangedEvent(this, new EditableObjectSelectionChangeEventArgs());
        }

        #endregion Private Methods

        #region Menu Item Handlers

        private void emailUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The explorer supplies the target user, which is passed to the command through the
            // event args.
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
            // Unlike Email User, this command runs with no extra arguments.
            _trainingExplorer.ExplorerCommands["SelectReport"].Execute(this);
        }

        #endregion Menu Item Handlers

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The explorer is non-null only when the constructor subscribed, so this check pairs
            // each unsubscribe with a subscription. The new delegate removes the earlier one
            // because delegates compare by target and method.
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
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer1 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer1 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.ViewDefinition viewDefinition1 = new BrariVan.Application.Framework.WinForms.ViewDefinition();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject1 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject2 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject3 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject4 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject5 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject6 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject7 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer2 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer3 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer4 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer2 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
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
            metadataContainer1.ComponentName = "internalMenuStrip";
            metadataLinkableContainer1.ComponentName = null;
            metadataLinkableContainer1.Id = -1;
            metadataContainer1.MetadataIds.Add(metadataLinkableContainer1);
            this.trainingGrid.MetadataIds.Add(metadataContainer1);
            this.trainingGrid.MultiSelect = false;
            this.trainingGrid.Name = "trainingGrid";
            this.trainingGrid.PreviewPaneLocation = BrariVan.Application.Framework.WinForms.PreviewLocation.Right;
            this.trainingGrid.Renderer.Source = null;
            this.trainingGrid.SaveSettings = true;
            this.trainingGrid.ShowIndicator = false;
            this.trainingGrid.ShowStatus = true;
            this.trainingGrid.Size = new System.Drawing.Size(502, 369);
            this.trainingGrid.TabIndex = 0;
            viewDefinition1.HiddenFields.Add(fieldObject1);
            fieldObject1.FieldName = "LanguageID";
            viewDefinition1.HiddenFields.Add(fieldObject2);
            fieldObject2.FieldName = "Password";
            viewDefinition1.HiddenFields.Add(fieldObject3);
            fieldObject3.FieldName = "PASSWORDFLAGS";
            viewDefinition1.HiddenFields.Add(fieldObject4);
            fieldObject4.FieldName = "SelfServiceAccess";
            viewDefinition1.HiddenFields.Add(fieldObject5);
            fieldObject5.FieldName = "SessionID";
            viewDefinition1.HiddenFields.Add(fieldObject6);
            fieldObject6.FieldName = "SID";
            viewDefinition1.KeyFields.Add(fieldObject7);
            fieldObject7.FieldName = "UserId";
            fieldObject7.IsPrimaryKey = true;
            viewDefinition1.MaxRows = 5000;
            viewDefinition1.TableName = "tiuser";
            this.trainingGrid.ViewDefinitions.Add(viewDefinition1);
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
            metadataLinkableContainer2.ComponentName = null;
            metadataLinkableContainer2.Id = 1882;
            metadataLinkableContainer2.ThisComponent = this.openToolStripMenuItem;
            metadataLinkableContainer3.ComponentName = null;
            metadataLinkableContainer3.Id = 3852;
            metadataLinkableContainer3.ThisComponent = this.printToolStripMenuItem;
            metadataLinkableContainer4.ComponentName = null;
            metadataLinkableContainer4.Id = 3420;
            metadataLinkableContainer4.ThisComponent = this.emailUserToolStripMenuItem;
            this.trainingGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer2);
            this.trainingGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer3);
            this.trainingGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer4);
            this.trainingGridContextMenuStrip.Name = "trainingGridContextMenuStrip";
            this.trainingGridContextMenuStrip.Size = new System.Drawing.Size(153, 92);
            // 
            // TrainingBrowsePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trainingGrid);
            metadataContainer2.ComponentName = "BrariVanGrid";
            metadataContainer2.MetadataIds.Add(metadataContainer1);
            metadataContainer2.ThisComponent = this.trainingGrid;
            this.MetadataIds.Add(metadataContainer2);
            this.Name = "TrainingBrowsePanel";
            this.Size = new System.Drawing.Size(502, 369);
            this.ConsolidateMetadataIds();
            ((System.Configuration.IPersistComponentSettings)(this.trainingGrid)).LoadComponentSettings();
            this.trainingGridContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created by InitializeComponent; owned and disposed by this panel, which sets it to null
        /// in its public Dispose.
        /// </summary>
        private BrariVan.Application.Framework.WinForms.BrariVanGrid trainingGrid;
        private BrariVan.Application.Framework.WinForms.BrariVanContextMenuStrip trainingGridContextMenuStrip;
        private BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem printToolStripMenuItem;
        private BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem openToolStripMenuItem;
        private BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem emailUserToolStripMenuItem;

        #endregion Component Designer generated code
    }
}

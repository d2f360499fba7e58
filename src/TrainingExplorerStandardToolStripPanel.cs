/*
 * Hosts the training explorer's standard toolbar, with open, print, e-mail and help buttons, and
 * binds those buttons to a TrainingExplorer passed to the constructor. The constructor builds the
 * controls, then registers three buttons as observers of named explorer commands and wires all
 * four Click events. Clicks either call the explorer directly or run a command by the same name
 * the button observes. Dispose() undoes both registrations while the explorer reference is still
 * set, then clears it, and Dispose(bool) uses that cleared reference to decide whether tear-down
 * is still pending.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;
    using BrariVan.Application.TechnicianClient.AddIn.Training.Properties;

    internal class TrainingExplorerStandardToolStripPanel : BrariVanToolStripPanel
    {
        #region Private Properties

        /// <summary>
        /// Set once by the constructor and cleared by Dispose(); while it is non-null,
        /// Dispose(bool) treats the tear-down as not yet done.
        /// </summary>
        private TrainingExplorer _trainingExplorer;

        #endregion

        #region Public Properties

        public override BrariVanToolStrip ToolStrip
        {
            get
            {
                return this.trainingToolStrip;
            }
        }

        #endregion

        #region Constructors

        public TrainingExplorerStandardToolStripPanel(TrainingExplorer trainingExplorer)
            : base()
        {
            _trainingExplorer = trainingExplorer;
            // InitializeComponent must run first because it creates the buttons; registering
            // before it would add null observers and fail on null Click events.
            InitializeComponent();
            SetUpCommands(true);
            SetUpEventHandlers(true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The doAdd flag keeps the add and remove lists side by side, so a button added here must
        /// also be removed in the else branch.
        /// </summary>
        private void SetUpCommands(bool doAdd)
        {
            if (doAdd)
            {
                // The open button observes "OpenUserCourseHistory", but its click calls OpenUser
                // directly rather than running that command.
                _trainingExplorer.ExplorerCommandObservers["OpenUserCourseHistory"].Add(openToolStripButton);
                _trainingExplorer.ExplorerCommandObservers["SelectReport"].Add(printToolStripButton);
                _trainingExplorer.ExplorerCommandObservers["EmailUser"].Add(emailUserToolStripButton);
            }
            else
            {
                _trainingExplorer.ExplorerCommandObservers["OpenUserCourseHistory"].Remove(openToolStripButton);
                _trainingExplorer.ExplorerCommandObservers["SelectReport"].Remove(printToolStripButton);
                _trainingExplorer.ExplorerCommandObservers["EmailUser"].Remove(emailUserToolStripButton);
            }
        }

        private void SetUpEventHandlers(bool doAdd)
        {
            if (doAdd)
            {
                openToolStripButton.Click += new EventHandler(openToolStripButton_Click);
                printToolStripButton.Click += new EventHandler(printToolStripButton_Click);
                emailUserToolStripButton.Click += new EventHandler(emailUserToolStripButton_Click);
                // The help click goes straight to the explorer's OnHelp, so removing it later
                // needs the same explorer instance for the delegates to match.
                helpToolStripButton.Click += new EventHandler(_trainingExplorer.OnHelp);
            }
            else
            {
                openToolStripButton.Click -= new EventHandler(openToolStripButton_Click);
                printToolStripButton.Click -= new EventHandler(printToolStripButton_Click);
                emailUserToolStripButton.Click -= new EventHandler(emailUserToolStripButton_Click);
                helpToolStripButton.Click -= new EventHandler(_trainingExplorer.OnHelp);
            }
        }

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="commandName">Name of the command to execute.</param>
        private void ExecuteCommand(string commandName)
        {
            // The name must match a key used in ExplorerCommandObservers, such as "SelectReport"
            // or "EmailUser".
            _trainingExplorer.RunCommand(commandName);
        }

        #endregion

        #region Event Handlers

        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            _trainingExplorer.OpenUser();
        }

        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            ExecuteCommand("SelectReport");
        }

        private void emailUserToolStripButton_Click(object sender, EventArgs e)
        {
            ExecuteCommand("EmailUser");
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs the tear-down steps of a Create-Construct-Dispose pattern.
        /// </summary>
        public void Dispose()
        {
            CleanupPanelResources();
            // Both removals read _trainingExplorer, so they must run before the field is set to
            // null.
            SetUpCommands(false);
            SetUpEventHandlers(false);
            // Clearing the field lets a later Dispose(true) call skip the tear-down branch, so the
            // teardown does not run twice.
            _trainingExplorer = null;
            base.Dispose();
        }

        #endregion

        #region Disposers

        protected override void Dispose(bool disposing)
        {
            // Disposed through its parent or an IDisposable reference, the panel still runs the
            // tear-down steps, which end in the base disposal.
            if (disposing && _trainingExplorer != null)
            {
                Dispose();
                return;
            }
            // Reached once the explorer reference is null, either after the public Dispose() has
            // run or when it never ran with disposing true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MetadataLeaf metadataLeaf1 = new MetadataLeaf();
            MetadataLeaf metadataLeaf2 = new MetadataLeaf();
            MetadataLeaf metadataLeaf3 = new MetadataLeaf();
            MetadataLeaf metadataLeaf4 = new MetadataLeaf();
            MetadataContainer toolStripMetadata = new MetadataContainer();
            this.openToolStripButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripButton();
            this.printToolStripButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripButton();
            this.emailUserToolStripButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripButton();
            this.helpToolStripButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripButton();
            this.trainingToolStrip = new BrariVan.Application.Framework.WinForms.BrariVanToolStrip();
            ((System.ComponentModel.ISupportInitialize)(this.trainingToolStrip)).BeginInit();
            this.trainingToolStrip.SuspendLayout();
            this.SuspendLayout();
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.Open_16x16;
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.openToolStripButton.Text = "Open Library Item";
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.print_course_history;
            this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.printToolStripButton.Text = "Print";
            this.emailUserToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.emailUserToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.emailuser_16x16;
            this.emailUserToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.emailUserToolStripButton.Name = "emailUserToolStripButton";
            this.emailUserToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.emailUserToolStripButton.Text = "E-mail User";
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.Help;
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.helpToolStripButton.Text = "Help";
            this.trainingToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.trainingToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.openToolStripButton, 
                this.printToolStripButton, 
                this.emailUserToolStripButton, 
                this.helpToolStripButton
            });
            this.trainingToolStrip.Location = new System.Drawing.Point(0, 0);
            metadataLeaf1.ComponentName = null;
            metadataLeaf1.Id = 568;
            metadataLeaf1.ThisComponent = this.openToolStripButton;
            metadataLeaf2.ComponentName = null;
            metadataLeaf2.Id = 5026;
            metadataLeaf2.ThisComponent = this.printToolStripButton;
            metadataLeaf3.ComponentName = null;
            metadataLeaf3.Id = 579;
            metadataLeaf3.ThisComponent = this.emailUserToolStripButton;
            metadataLeaf4.ComponentName = null;
            metadataLeaf4.Id = 584;
            metadataLeaf4.ThisComponent = this.helpToolStripButton;
            this.trainingToolStrip.MetadataIds.Add(metadataLeaf1);
            this.trainingToolStrip.MetadataIds.Add(metadataLeaf2);
            this.trainingToolStrip.MetadataIds.Add(metadataLeaf3);
            this.trainingToolStrip.MetadataIds.Add(metadataLeaf4);
            this.trainingToolStrip.Name = "trainingToolStrip";
            this.trainingToolStrip.SettingsKey = "TrainingToolBar.toolStripContainer.trainingToolStrip";
            this.trainingToolStrip.Size = new System.Drawing.Size(133, 25);
            this.trainingToolStrip.TabIndex = 0;
            this.trainingToolStrip.Text = "Standard Toolbar";
            this.trainingToolStrip.ToolStripMetadataId = 535;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trainingToolStrip);
            toolStripMetadata.ComponentName = "trainingToolStrip";
            toolStripMetadata.MetadataIds.Add(metadataLeaf1);
            toolStripMetadata.MetadataIds.Add(metadataLeaf2);
            toolStripMetadata.MetadataIds.Add(metadataLeaf3);
            toolStripMetadata.MetadataIds.Add(metadataLeaf4);
            toolStripMetadata.ThisComponent = this.trainingToolStrip;
            this.MetadataIds.Add(toolStripMetadata);
            this.Name = "TrainingExplorerStandardToolStripPanel";
            this.Size = new System.Drawing.Size(184, 48);
            this.ConsolidateMetadataIds();
            this.trainingToolStrip.LoadComponentSettings();
            ((System.ComponentModel.ISupportInitialize)(this.trainingToolStrip)).EndInit();
            this.trainingToolStrip.ResumeLayout(false);
            this.trainingToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Declared but never assigned in InitializeComponent, so the check in Dispose(bool) finds
        /// it null unless something else sets it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BrariVanToolStrip trainingToolStrip;
        private BrariVanToolStripButton openToolStripButton;
        private BrariVanToolStripButton helpToolStripButton;
        private BrariVanToolStripButton printToolStripButton;
        private BrariVanToolStripButton emailUserToolStripButton;

        #endregion

    }
}

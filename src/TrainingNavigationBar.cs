namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraNavBar;

    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;
    using BrariVan.Application.TechnicianClient.AddIn.Administration;
    using BrariVan.Application.TechnicianClient.AddIn.Training.Properties;
    using System.ComponentModel;

    /// <summary>
    /// Implements the Training Explorer Bar.
    /// </summary>
    public class TrainingNavigationBar : BrariVanPanel
    {
        /// <summary>
        /// Metadata ids for the task and See Also items. Each is passed to SetMetadataId when its
        /// item is built, so changing a value changes which metadata entry that item binds to.
        /// </summary>
        public const int OpenMetadataId = 3422;
        public const int PrintMetadataId = 3423;
        public const int EmailUserMetadataId = 3424;
        public const int ReportsMetadataId = 3425;
        public const int CoursesMetadataId = 3426;
        public const int UsersMetadataId = 3427;

        #region Private Properties

        TrainingExplorer _trainingExplorer;
        BrariVanNavBarItem _openNavBarItem;
        BrariVanNavBarItem _printNavBarItem;
        BrariVanNavBarItem _emailUserNavBarItem;
        /// <summary>
        /// These two stay null for non-administrators, because BuildSeeAlsoItems returns before
        /// creating them.
        /// </summary>
        BrariVanNavBarItem _courseNavBarItem;
        BrariVanNavBarItem _usersNavBarItem;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the Training Explorer Bar.
        /// </summary>
        /// <param name="trainingExplorer">Explorer to use for which commands are associated with this navigation bar.</param>
        public TrainingNavigationBar(TrainingExplorer trainingExplorer)
        {
            // Order matters. InitializeComponent creates trainingBrowseNavBar, which
            // BuildNavBarItems then fills. SetUpCommands needs both the explorer and the built
            // item fields, so it must come last.
            _trainingExplorer = trainingExplorer;
            InitializeComponent();
            BuildNavBarItems();
            SetUpCommands();
        }

        #endregion

        #region Private Methods

        private void SetUpCommands()
        {
            // Only the three task items are registered as observers. They start disabled in
            // BuildNavBarItem. The See Also items are enabled directly in BuildSeeAlsoItems
            // instead.
            _trainingExplorer.ExplorerCommandObservers["OpenUserCourseHistory"].Add(_openNavBarItem);
            _trainingExplorer.ExplorerCommandObservers["SelectReport"].Add(_printNavBarItem);
            _trainingExplorer.ExplorerCommandObservers["EmailUser"].Add(_emailUserNavBarItem);
        }

        /// <summary>
        /// Initializes the Nav Bar items used on this Nav Bar.
        /// </summary>
        private void BuildNavBarItems()
        {
            // Clears anything already in the control so that a repeated build does not duplicate
            // groups or items.
            trainingBrowseNavBar.Groups.Clear();
            trainingBrowseNavBar.Items.Clear();

            // Task group and items
            BrariVanNavBarGroup tasksGroup = BuildNavBarGroup("tasksNavBarGroup", "Tasks", 427, trainingBrowseNavBar);
            tasksGroup.Expanded = true;
            _openNavBarItem = BuildNavBarItem("openNavBarItem", "Open Course History", Resources.Open_16x16, OpenMetadataId, trainingBrowseNavBar, tasksGroup);
            _openNavBarItem.LinkClicked += new NavBarLinkEventHandler(_openNavBarItem_LinkClicked);
            _printNavBarItem = BuildNavBarItem("printNavBarItem", "Print Course History", Resources.print_course_history, PrintMetadataId, trainingBrowseNavBar, tasksGroup);
            _printNavBarItem.LinkClicked += new NavBarLinkEventHandler(_printNavBarItem_LinkClicked);
            _emailUserNavBarItem = BuildNavBarItem("emailUserNavBarItem", "Email User", Resources.emailuser_16x16, EmailUserMetadataId, trainingBrowseNavBar, tasksGroup);
            _emailUserNavBarItem.LinkClicked += new NavBarLinkEventHandler(_emailUserNavBarItem_LinkClicked);

            // See also group and items
            BrariVanNavBarGroup seeAlsoGroup = BuildNavBarGroup("seeAlsoNavBarGroup", "See Also", 3754, trainingBrowseNavBar);
            seeAlsoGroup.Expanded = true;
            BuildSeeAlsoItems(seeAlsoGroup);
            // Non-administrators get no See Also links, so the group is hidden rather than shown
            // empty.
            if (seeAlsoGroup.ItemLinks.Count == 0)
            {
                seeAlsoGroup.Visible = false;
            }

            // Search group
            BrariVanNavBarGroup searchGroup = BuildNavBarGroup("searchNavBarGroup", "Search", -1, trainingBrowseNavBar);
            if (searchGroup.ItemLinks.Count == 0)
            {
                searchGroup.Visible = false;
            }

            // Makes Tasks the group shown first.
            trainingBrowseNavBar.ActiveGroup = tasksGroup;
        }

        /// <summary>
        /// Creates a <see cref="BrariVanNavBarGroup"/>.
        /// </summary>
        /// <param name="name">Name of the nav bar group.</param>
        /// <param name="caption">Caption of the nav bar group.</param>
        /// <param name="metadataId">Metadata id for the nav bar group.</param>
        /// <param name="navBarControl">Nav bar control into which the nav bar group is placed.</param>
        /// <returns>The new nav bar group.</returns>
        private BrariVanNavBarGroup BuildNavBarGroup(string name, string caption, int metadataId, NavBarControl navBarControl)
        {
            BrariVanNavBarGroup navBarGroup = new BrariVanNavBarGroup();
            navBarGroup.Caption = caption;
            navBarGroup.Expanded = false;
            navBarGroup.GroupStyle = NavBarGroupStyle.LargeIconsText;
            navBarGroup.Name = name;

            navBarControl.Groups.Add(navBarGroup);

            SetMetadataId(navBarGroup, metadataId);

            return navBarGroup;
        }

        /// <summary>
        /// Creates a <see cref="BrariVanNavBarItem"/>.
        /// </summary>
        /// <param name="name">Name of the nav bar item.</param>
        /// <param name="caption">Caption of the nav bar item.</param>
        /// <param name="icon">Icon of the nav bar item.</param>
        /// <param name="metadataId">Metadata id for the nav bar item.</param>
        /// <param name="navBarControl">Nav Bar control to which the nav bar item should be added.</param>
        /// <param name="navBarGroup">Nav Bar group to which the nav bar item should be added.</param>
        /// <returns>The new nav bar item.</returns>
        private BrariVanNavBarItem BuildNavBarItem(string name, string caption, Icon icon, int metadataId, NavBarControl navBarControl, BrariVanNavBarGroup navBarGroup)
        {
            // Converts the icon to a bitmap so both icon and image resources share one builder.
            Image image = icon.ToBitmap();
            return BuildNavBarItem(name, caption, image, metadataId, navBarControl, navBarGroup);
        }

        /// <summary>
        /// Creates a <see cref="BrariVanNavBarItem"/>.
        /// </summary>
        /// <param name="name">Name of the nav bar item.</param>
        /// <param name="caption">Caption of the nav bar item.</param>
        /// <param name="image">Image of the nav bar item.</param>
        /// <param name="metadataId">Metadata id for the nav bar item.</param>
        /// <param name="navBarControl">Nav Bar control to which the nav bar item should be added.</param>
        /// <param name="navBarGroup">Nav Bar group to which the nav bar item should be added.</param>
        /// <returns>The new nav bar item.</returns>
        private BrariVanNavBarItem BuildNavBarItem(string name, string caption, Image image, int metadataId, NavBarControl navBarControl, BrariVanNavBarGroup navBarGroup)
        {
            // Items start disabled. The item must be in the control's Items collection before a
            // link to it is added to the group, and its metadata id is set last.
            BrariVanNavBarItem navBarItem = new BrariVanNavBarItem();
            navBarItem.Appearance.Options.UseTextOptions = true;
            navBarItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            navBarItem.Caption = caption;
            navBarItem.Name = name;
            navBarItem.SmallImage = image;
            navBarItem.Enabled = false;

            navBarControl.Items.Add(navBarItem);
            navBarGroup.ItemLinks.Add(new NavBarItemLink(navBarItem));

            SetMetadataId(navBarItem, metadataId);

            return navBarItem;
        }

        /// <summary>
        /// Builds the see also items section of the Nav Bar.
        /// </summary>
        /// <param name="seeAlsoNavBarGroup">Nav Bar Group into which these items are placed.</param>
        private void BuildSeeAlsoItems(BrariVanNavBarGroup seeAlsoNavBarGroup)
        {
            // Administrator check. Non-administrators get no See Also items, and the caller then
            // hides the empty group.
            bool isAdmin = TDE.Security.IsAdministrator();
            if(!isAdmin)
            {
                return;
            }

            _courseNavBarItem = BuildNavBarItem("coursesNavBarItem", "Courses", Resources.TrainingCourses_16x16, CoursesMetadataId, trainingBrowseNavBar, seeAlsoNavBarGroup);
            _courseNavBarItem.LinkClicked += new NavBarLinkEventHandler(_courseNavBarItem_LinkClicked);
            _usersNavBarItem = BuildNavBarItem("usersNavBarItem", "Users", Resources.user_16, UsersMetadataId, trainingBrowseNavBar, seeAlsoNavBarGroup);
            _usersNavBarItem.LinkClicked += new NavBarLinkEventHandler(_usersNavBarItem_LinkClicked);

            // This line is reached only for administrators, so both items end up enabled.
            _courseNavBarItem.Enabled = isAdmin;
            _usersNavBarItem.Enabled = isAdmin;
        }

        /// <summary>
        /// Attempts to find, create, and set up the specified user control for Administration.
        /// </summary>
        /// <param name="panelName">Fully qualified user control name to be found/instantiated.</param>
        private void OpenConfigPanel(string panelName)
        {
            // Tells the administration console command which panel to open before running it. If
            // the command is missing or is not a DisplayAdministrationConsole, the click does
            // nothing.
            DisplayAdministrationConsole command = AdministrationAddIn.Instance.AdministrationModule.Commands["DisplayAdministrationConsole"] as DisplayAdministrationConsole;
            if (command != null)
            {
                command.PanelToOpenName = panelName;
                command.Execute(null);
            }
        }

        #endregion

        #region Event Handlers

        private void _emailUserNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            _trainingExplorer.RunCommand("EmailUser");
        }

        private void _printNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            _trainingExplorer.RunCommand("SelectReport");
        }

        private void _openNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Opening a user calls the explorer directly rather than going through RunCommand, the
            // same as the toolbar's open button.
            _trainingExplorer.OpenUser();
        }

        private void _courseNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            OpenConfigPanel("CoursesBaseDataConfigurationPanel");
        }

        private void _usersNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            OpenConfigPanel("UserBaseDataConfigurationPanel");
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// BeginUpdate must be paired with the EndUpdate below, so the nav bar holds its redraw
        /// until metadata is fully applied.
        /// </summary>
        protected override void BeginApplyMetadata()
        {
            trainingBrowseNavBar.BeginUpdate();
        }

        protected override void EndApplyMetadata()
        {
            trainingBrowseNavBar.EndUpdate();
        }

        #endregion

        #region Disposers

        protected override void Dispose(bool disposing)
        {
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
            this.trainingBrowseNavBar = new DevExpress.XtraNavBar.NavBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.trainingBrowseNavBar)).BeginInit();
            this.SuspendLayout();
            // 
            // trainingBrowseNavBar
            // 
            this.trainingBrowseNavBar.ActiveGroup = null;
            this.trainingBrowseNavBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trainingBrowseNavBar.Location = new System.Drawing.Point(0, 0);
            this.trainingBrowseNavBar.Name = "trainingBrowseNavBar";
            this.trainingBrowseNavBar.Size = new System.Drawing.Size(181, 439);
            this.trainingBrowseNavBar.TabIndex = 2;
            this.trainingBrowseNavBar.Text = "navBarControl1";
            this.trainingBrowseNavBar.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            // 
            // TrainingNavigationBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trainingBrowseNavBar);
            this.Name = "TrainingNavigationBar";
            this.Size = new System.Drawing.Size(181, 439);
            ConsolidateMetadataIds();
            ((System.ComponentModel.ISupportInitialize)(this.trainingBrowseNavBar)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private NavBarControl trainingBrowseNavBar;

        #endregion

    }
}

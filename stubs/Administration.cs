// Stand-in for the client program's administration add-in: its modules and events, the user
// service, the administration console and its panels, the user dialog with its editor pages, the
// search dialog, the reporting command and the mail client (which writes .eml files).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Core.BOM;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Notification;
using BrariVan.Core.DataAccess;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Business.Administration
{
    /// <summary>
    /// Reads the client program's users.
    /// </summary>
    public class AdministrationService
    {
        /// <summary>
        /// The user of that id, null when there is none; a user without an address has no Email.
        /// </summary>
        public User GetUser(DBSession dbSession, int id)
        {
            DataTable rows = dbSession.Query("SELECT UserId, FullName, Email FROM tiuser WHERE UserId = @p0", id);
            if (rows.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = rows.Rows[0];
            string address = row["Email"] as string;
            return new User
            {
                Id = Convert.ToInt32(row["UserId"]),
                FullName = row["FullName"] as string,
                Email = string.IsNullOrEmpty(address) ? null : new EmailContact { Address = address }
            };
        }
    }
}

namespace BrariVan.Core.SystemNotification
{
    /// <summary>
    /// The mail client is not rebuilt: a message is written as an RFC 822 .eml file into the mail
    /// folder (setting "MailFolder", default outbox/ beside the database).
    /// </summary>
    public static class Email
    {
        public static string MailFolder
        {
            get
            {
                return ConfigurationManager.AppSettings["MailFolder"]
                    ?? Path.Combine(Path.GetDirectoryName(TDE.Credentials.DatabaseFile), "outbox");
            }
        }

        public static string SendClientSideMapiMailMessage(BrariVan.Core.BOM.Notification.Message message)
        {
            StringBuilder text = new StringBuilder();
            text.Append("X-Unsent: 1\r\n");
            text.Append("Date: " + DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture) + DateTime.Now.ToString("zzz").Replace(":", string.Empty) + "\r\n");
            if (message.ToAddresses.Count > 0)
            {
                text.Append("To: " + string.Join(", ", message.ToAddresses.Select(a => "\"" + a.Value + "\" <" + a.Key + ">")) + "\r\n");
            }
            text.Append("Subject: " + (message.Subject ?? string.Empty) + "\r\n");
            text.Append("MIME-Version: 1.0\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n");
            text.Append(message.Body ?? string.Empty);

            Directory.CreateDirectory(MailFolder);
            string path = Path.Combine(MailFolder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".eml");
            File.WriteAllText(path, text.ToString());
            MessageBox.Show("The new message was written to " + path, "E-mail");
            return path;
        }
    }
}

namespace BrariVan.Application.TechnicianClient.AddIn.Administration
{
    using BrariVan.Business.Administration;

    #region Add-in, modules, events

    /// <summary>
    /// Host METADATA ids of the administration add-in's own texts.
    /// </summary>
    internal static class AdministrationMetadata
    {
        public const int AddInName = 90001;
        public const int BaseData = 90030;
        public const int Users = 90031;
        public const int BaseDataDescription = 90032;
    }

    public sealed class AdministrationModuleErrorCode : ErrorCode
    {
        private AdministrationModuleErrorCode(string code) : base(code) { }

        [DefaultErrorMessage("An error occurred while trying to search users")]
        public static readonly AdministrationModuleErrorCode SearchUsers = new AdministrationModuleErrorCode("Module.Administration.001");

        [DefaultErrorMessage("An error occurred while trying to delete an item")]
        public static readonly AdministrationModuleErrorCode DeleteBaseData = new AdministrationModuleErrorCode("Module.Administration.002");

        [DefaultErrorMessage("An error occurred while trying to show the report")]
        public static readonly AdministrationModuleErrorCode SelectReport = new AdministrationModuleErrorCode("Module.Administration.003");

        [DefaultErrorMessage("An error occurred while trying to open the administration console")]
        public static readonly AdministrationModuleErrorCode DisplayAdministrationConsole = new AdministrationModuleErrorCode("Module.Administration.004");
    }

    public sealed class AdministrationAddIn : ApplicationAddIn
    {
        private readonly ConfigurationPanelDescriptorCollection _configurationPanelDescriptors = new ConfigurationPanelDescriptorCollection();
        private readonly BOMEntityDataCache _dataCache = new BOMEntityDataCache();

        public static AdministrationAddIn Instance
        {
            get { return TDE.AddIns[typeof(AdministrationAddIn).FullName] as AdministrationAddIn; }
        }

        public override int NameMetadataId
        {
            get { return AdministrationMetadata.AddInName; }
        }

        public AdministrationModule AdministrationModule { get; private set; }

        public ReportingModule ReportingModule { get; private set; }

        public ConfigurationPanelDescriptorCollection ConfigurationPanelDescriptors
        {
            get { return _configurationPanelDescriptors; }
        }

        public BOMEntityDataCache DataCache
        {
            get { return _dataCache; }
        }

        public override void LoadModules()
        {
            AdministrationModule = (AdministrationModule)AddModule(new AdministrationModule(this));
            ReportingModule = (ReportingModule)AddModule(new ReportingModule(this));
        }

        /// <summary>
        /// The technicians, in the order of the TECHNICIAN table.
        /// </summary>
        public static TechnicianInfoCollection GetTechnicians(ShowTechniciansConfiguration.TechniciansArea area)
        {
            TechnicianInfoCollection technicians = new TechnicianInfoCollection();
            using (DBSession session = DBSession.OpenNew(TDE.Credentials).Connect())
            {
                foreach (DataRow row in session.Query("SELECT Name FROM TECHNICIAN ORDER BY TechnicianId").Rows)
                {
                    technicians.Add(new TechnicianInfo((string)row["Name"]));
                }
            }
            return technicians;
        }
    }

    public class EditorPageLoadEventArgs : EventArgs
    {
        public EditorPageLoadEventArgs(string hostName)
        {
            HostName = hostName;
        }

        public string HostName { get; private set; }
    }

    public class UserChangeEventArgs : EditableObjectChangeEventArgs
    {
        public UserChangeEventArgs(User user, EditableObjectChangeType editableObjectChangeType)
            : base(user, editableObjectChangeType) { }

        public User User
        {
            get { return (User)EditableObject; }
        }
    }

    /// <summary>
    /// The administration module's events.
    /// </summary>
    public class AdministrationModuleEvents
    {
        public event EventHandler<EventArgs> AdministrationConsoleLoad;

        public event EventHandler<EditorPageLoadEventArgs> EditorPageLoad;

        public event EventHandler<UserChangeEventArgs> UserChange;

        public void OnAdministrationConsoleLoad(object sender)
        {
            if (AdministrationConsoleLoad != null)
            {
                AdministrationConsoleLoad(sender, EventArgs.Empty);
            }
        }

        public void OnEditorPageLoad(object sender, string hostName)
        {
            if (EditorPageLoad != null)
            {
                EditorPageLoad(sender, new EditorPageLoadEventArgs(hostName));
            }
        }

        public void OnUserChange(object sender, User user, EditableObjectChangeType editableObjectChangeType)
        {
            if (UserChange != null)
            {
                UserChange(sender, new UserChangeEventArgs(user, editableObjectChangeType));
            }
        }
    }

    /// <summary>
    /// A page another module adds to an editor dialog.
    /// </summary>
    public interface IEditorPage
    {
        object EntityObject { get; set; }
        bool IsDirty { get; }
        string LocalizedPageName { get; }
        string PageName { get; }
        int PositionIndex { get; }
        void Save(DBSession dbSession);
        UserControl UserControl { get; }
    }

    public class EditorPageRegistry : List<IEditorPage>
    {
        public bool Contains(string pageName)
        {
            return this.Any(p => p.PageName == pageName);
        }
    }

    public sealed class AdministrationModule : ApplicationModule
    {
        private readonly AdministrationModuleEvents _events = new AdministrationModuleEvents();
        private readonly EditorPageRegistry _userEditorPageRegistry = new EditorPageRegistry();
        private readonly AdministrationService _service = new AdministrationService();

        public AdministrationModule(ApplicationAddIn addIn) : base(typeof(AdministrationModule).FullName, addIn) { }

        public override int NameMetadataId
        {
            get { return AdministrationMetadata.AddInName; }
        }

        public AdministrationModuleEvents Events
        {
            get { return _events; }
        }

        public EditorPageRegistry UserEditorPageRegistry
        {
            get { return _userEditorPageRegistry; }
        }

        public AdministrationService Service
        {
            get { return _service; }
        }

        /// <summary>
        /// The console is reached from the main window's Tools menu, not the navigation bar.
        /// </summary>
        protected override void InitializeCore()
        {
            IsVisible = false;
        }

        protected internal override void LoadCommands()
        {
            Commands.Add(new DisplayAdministrationConsole(this));
        }
    }

    public sealed class ReportingModule : ApplicationModule
    {
        public ReportingModule(ApplicationAddIn addIn) : base(typeof(ReportingModule).FullName, addIn) { }

        protected override void InitializeCore()
        {
            IsVisible = false;
        }

        protected internal override void LoadCommands()
        {
            Commands.Add(new ReportingCommand(this));
        }
    }

    #endregion

    #region Locations

    public interface ILocationAndDepartmentHandler
    {
        BrariVanLabeledComboBox DepartmentComboBox { get; }
        DepartmentInfoCollection DepartmentInfoCollection { get; set; }
        BrariVanLabeledComboBox DepartmentNumberComboBox { get; }
        DepartmentNumberInfoCollection DepartmentNumberInfoCollection { get; set; }
        BrariVanLabeledComboBox LocationComboBox { get; }
        LocationInfoCollection LocationInfoCollection { get; set; }
    }

    public static class AdministrationHelperMethods
    {
        /// <summary>
        /// Reads the locations and binds them to the handler's location combo box.
        /// </summary>
        public static void BindLocationInfos(ILocationAndDepartmentHandler handler)
        {
            LocationInfoCollection locations = new LocationInfoCollection();
            using (DBSession session = DBSession.OpenNew(TDE.Credentials).Connect())
            {
                foreach (DataRow row in session.Query("SELECT LocationId, Name FROM LOCATION ORDER BY Name").Rows)
                {
                    locations.Add(new LocationInfo(Convert.ToInt32(row["LocationId"]), (string)row["Name"]));
                }
            }
            handler.LocationInfoCollection = locations;
            handler.LocationComboBox.DataSource = locations;
        }
    }

    #endregion

    #region Configuration panels

    public interface IConfigurationPanel
    {
        string PanelName { get; }
        Control Control { get; }
    }

    public abstract class ConfigurationPanelFactory
    {
        public abstract IConfigurationPanel GetPanel(ConfigurationPanelDescriptor configurationPanelDescriptor);
    }

    /// <summary>
    /// A node of the console's tree: which factory builds its panel, its title and its children.
    /// </summary>
    public class ConfigurationPanelDescriptor
    {
        private readonly List<ConfigurationPanelDescriptor> _children = new List<ConfigurationPanelDescriptor>();

        public ConfigurationPanelDescriptor(ConfigurationPanelFactory factory, string panelName, int titleMetadataId, Icon smallIcon)
        {
            Factory = factory;
            PanelName = panelName;
            Title = TDE.Localizer[titleMetadataId];
            SmallIcon = smallIcon;
        }

        public ConfigurationPanelFactory Factory { get; private set; }

        public string PanelName { get; private set; }

        public string Title { get; private set; }

        public Icon SmallIcon { get; private set; }

        public List<ConfigurationPanelDescriptor> ChildConfigurationPanelDescriptors
        {
            get { return _children; }
        }
    }

    /// <summary>
    /// The console's tree; the indexer finds a descriptor anywhere in it by panel name.
    /// </summary>
    public class ConfigurationPanelDescriptorCollection : List<ConfigurationPanelDescriptor>
    {
        public ConfigurationPanelDescriptor this[string panelName]
        {
            get { return Find(this, panelName); }
        }

        private static ConfigurationPanelDescriptor Find(IEnumerable<ConfigurationPanelDescriptor> descriptors, string panelName)
        {
            foreach (ConfigurationPanelDescriptor descriptor in descriptors)
            {
                ConfigurationPanelDescriptor found = descriptor.PanelName == panelName ? descriptor : Find(descriptor.ChildConfigurationPanelDescriptors, panelName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A landing page: title, image, description, usage and a link to each child.
    /// </summary>
    public class LandingConfigurationPanel : UserControl, IConfigurationPanel
    {
        public LandingConfigurationPanel(string panelName, string title, int helpContextId, string description, string usageDescription,
            Image largeImage, Icon smallIcon, IList<ConfigurationPanelDescriptor> children)
        {
            PanelName = panelName;
            FlowLayoutPanel layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(10) };
            layout.Controls.Add(new PictureBox { Image = largeImage, SizeMode = PictureBoxSizeMode.AutoSize });
            layout.Controls.Add(new Label { Name = "titleLabel", Text = title, AutoSize = true, Font = new Font(Font.FontFamily, 14, FontStyle.Bold) });
            layout.Controls.Add(new Label { Name = "descriptionLabel", Text = description, AutoSize = true, MaximumSize = new Size(500, 0) });
            layout.Controls.Add(new Label { Name = "usageLabel", Text = usageDescription, AutoSize = true, MaximumSize = new Size(500, 0), Padding = new Padding(0, 10, 0, 10) });
            foreach (ConfigurationPanelDescriptor child in children)
            {
                LinkLabel link = new LinkLabel { Name = child.PanelName, Text = child.Title, AutoSize = true };
                string panelToOpen = child.PanelName;
                link.LinkClicked += delegate
                {
                    AdministrationConsole console = FindForm() as AdministrationConsole;
                    if (console != null)
                    {
                        console.OpenPanel(panelToOpen);
                    }
                };
                layout.Controls.Add(link);
            }
            Controls.Add(layout);
        }

        public string PanelName { get; private set; }

        public Control Control
        {
            get { return this; }
        }
    }

    /// <summary>
    /// A base data page: section text, a grid of its view, and New, Open and Delete through the
    /// given commands; the grid reloads after each.
    /// </summary>
    public class BaseDataConfigurationPanel : UserControl, IConfigurationPanel
    {
        private readonly BrariVanGrid _grid = new BrariVanGrid { Dock = DockStyle.Fill, MultiSelect = false };
        private readonly CreateEntityCommand _createCommand;
        private readonly OpenLookupTableEntityCommand _openCommand;
        private readonly DeleteBaseDataCommand _deleteCommand;
        private readonly string _keyField;
        private readonly Button _openButton = new Button { Name = "openButton", Text = "Open" };
        private readonly Button _deleteButton = new Button { Name = "deleteButton", Text = "Delete" };

        public BaseDataConfigurationPanel(string panelName, string title, string sectionText, ViewDefinition viewDefinition,
            CreateEntityCommand createCommand, OpenLookupTableEntityCommand openCommand, DeleteBaseDataCommand deleteCommand,
            string keyField, Image largeImage, Icon smallIcon, int helpContextId)
        {
            PanelName = panelName;
            _createCommand = createCommand;
            _openCommand = openCommand;
            _deleteCommand = deleteCommand;
            _keyField = keyField;

            _grid.ViewDefinitions.Add(viewDefinition);
            _grid.DoubleClick += delegate { OpenSelected(); };
            _grid.SelectionChanged += delegate { EnableButtons(); };

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            Button newButton = new Button { Name = "newButton", Text = "New", Visible = createCommand != null };
            Button helpButton = new Button { Name = "helpButton", Text = "Help" };
            newButton.Click += delegate { CreateNew(); };
            _openButton.Click += delegate { OpenSelected(); };
            _deleteButton.Click += delegate { DeleteSelected(); };
            helpButton.Click += delegate { MessageBox.Show("Help topic " + helpContextId, title); };
            _deleteButton.Visible = deleteCommand != null;
            buttons.Controls.AddRange(new Control[] { newButton, _openButton, _deleteButton, helpButton });

            Controls.Add(_grid);
            Controls.Add(buttons);
            Controls.Add(new Label { Name = "sectionLabel", Text = sectionText, Dock = DockStyle.Top, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Height = 30 });
        }

        public string PanelName { get; private set; }

        public string ViewKey
        {
            get { return _grid.ViewKey; }
            set { _grid.ViewKey = value; }
        }

        public Control Control
        {
            get { return this; }
        }

        protected BrariVanGrid Grid
        {
            get { return _grid; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _grid.InitializeGrid(TDE.Credentials);
            EnableButtons();
        }

        private void EnableButtons()
        {
            _openButton.Enabled = _grid.IsDataRowActive;
            _deleteButton.Enabled = _grid.IsDataRowActive;
        }

        private void CreateNew()
        {
            _createCommand.EntityName = string.Empty;
            _createCommand.Execute(this);
            _grid.RefreshData(null);
        }

        protected virtual void OpenSelected()
        {
            if (_openCommand == null || _grid.SelectedDataRow == null)
            {
                return;
            }
            _openCommand.LoadInfoObject(_grid.SelectedDataRow);
            _openCommand.Execute(this);
            _grid.RefreshData(null);
        }

        private void DeleteSelected()
        {
            if (_grid.SelectedDataRow == null)
            {
                return;
            }
            _deleteCommand.Id = Convert.ToInt32(_grid.SelectedValue(_keyField));
            _deleteCommand.Execute(this);
            _grid.RefreshData(null);
        }
    }

    /// <summary>
    /// The host's users page: the tiuser grid; Open shows the user dialog.
    /// </summary>
    public class UserBaseDataConfigurationPanel : BaseDataConfigurationPanel
    {
        public UserBaseDataConfigurationPanel(ConfigurationPanelDescriptor descriptor)
            : base(descriptor.PanelName, descriptor.Title, descriptor.Title, UsersView(), null, null, null, "UserId", null, descriptor.SmallIcon, -1) { }

        private static ViewDefinition UsersView()
        {
            ViewDefinition view = new ViewDefinition { TableName = "tiuser" };
            view.KeyFields.Add(new FieldObject { FieldName = "UserId", IsPrimaryKey = true });
            foreach (string hidden in new[] { "LanguageID", "Password", "PASSWORDFLAGS", "SelfServiceAccess", "SessionID", "SID" })
            {
                view.HiddenFields.Add(new FieldObject { FieldName = hidden });
            }
            return view;
        }

        protected override void OpenSelected()
        {
            if (Grid.SelectedDataRow == null)
            {
                return;
            }
            User user;
            using (DBSession session = DBSession.OpenNew(TDE.Credentials).Connect())
            {
                user = AdministrationAddIn.Instance.AdministrationModule.Service.GetUser(session, Convert.ToInt32(Grid.SelectedValue("UserId")));
            }
            using (UserDialog dialog = new UserDialog(user))
            {
                dialog.ShowDialog(this);
            }
            Grid.RefreshData(null);
        }
    }

    /// <summary>
    /// Builds the console's own pages: the base data landing page and the users page.
    /// </summary>
    public class AdministrationConfigurationPanelFactory : ConfigurationPanelFactory
    {
        public static readonly AdministrationConfigurationPanelFactory Instance = new AdministrationConfigurationPanelFactory();

        public override IConfigurationPanel GetPanel(ConfigurationPanelDescriptor descriptor)
        {
            if (descriptor.PanelName == "UserBaseDataConfigurationPanel")
            {
                return new UserBaseDataConfigurationPanel(descriptor);
            }
            return new LandingConfigurationPanel(descriptor.PanelName, descriptor.Title, -1, TDE.Localizer[AdministrationMetadata.BaseDataDescription],
                string.Empty, null, descriptor.SmallIcon, descriptor.ChildConfigurationPanelDescriptors);
        }
    }

    /// <summary>
    /// The administration console: the descriptor tree, built afresh on each load, and the chosen
    /// node's panel.
    /// </summary>
    public class AdministrationConsole : BrariVanForm
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Left, Width = 220, HideSelection = false };
        private readonly Panel _panelHost = new Panel { Dock = DockStyle.Fill };
        private readonly string _panelToOpenName;

        public AdministrationConsole(string panelToOpenName)
        {
            _panelToOpenName = panelToOpenName;
            Text = "Administration Console";
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(_panelHost);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_tree);
            _tree.AfterSelect += delegate(object sender, TreeViewEventArgs e) { ShowPanel((ConfigurationPanelDescriptor)e.Node.Tag); };
        }

        /// <summary>
        /// The panel shown now.
        /// </summary>
        public IConfigurationPanel CurrentPanel { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ConfigurationPanelDescriptorCollection descriptors = AdministrationAddIn.Instance.ConfigurationPanelDescriptors;
            descriptors.Clear();
            ConfigurationPanelDescriptor root = new ConfigurationPanelDescriptor(AdministrationConfigurationPanelFactory.Instance, "BaseDataRootConfigurationPanel", AdministrationMetadata.BaseData, null);
            root.ChildConfigurationPanelDescriptors.Add(new ConfigurationPanelDescriptor(AdministrationConfigurationPanelFactory.Instance, "UserBaseDataConfigurationPanel", AdministrationMetadata.Users, null));
            descriptors.Add(root);
            AdministrationAddIn.Instance.AdministrationModule.Events.OnAdministrationConsoleLoad(this);

            _tree.Nodes.Clear();
            AddNodes(_tree.Nodes, descriptors);
            _tree.ExpandAll();
            OpenPanel(_panelToOpenName ?? root.PanelName);
        }

        private static void AddNodes(TreeNodeCollection nodes, IEnumerable<ConfigurationPanelDescriptor> descriptors)
        {
            foreach (ConfigurationPanelDescriptor descriptor in descriptors)
            {
                TreeNode node = nodes.Add(descriptor.PanelName, descriptor.Title);
                node.Tag = descriptor;
                AddNodes(node.Nodes, descriptor.ChildConfigurationPanelDescriptors);
            }
        }

        /// <summary>
        /// Chooses the node of that panel name.
        /// </summary>
        public void OpenPanel(string panelName)
        {
            TreeNode[] nodes = _tree.Nodes.Find(panelName, true);
            if (nodes.Length > 0)
            {
                _tree.SelectedNode = nodes[0];
                ShowPanel((ConfigurationPanelDescriptor)nodes[0].Tag);
            }
        }

        private void ShowPanel(ConfigurationPanelDescriptor descriptor)
        {
            if (CurrentPanel != null && CurrentPanel.PanelName == descriptor.PanelName)
            {
                return;
            }
            _panelHost.Controls.Clear();
            CurrentPanel = descriptor.Factory.GetPanel(descriptor);
            CurrentPanel.Control.Dock = DockStyle.Fill;
            _panelHost.Controls.Add(CurrentPanel.Control);
        }
    }

    /// <summary>
    /// Opens the administration console, at the named panel when one is set.
    /// </summary>
    [CommandHandler("DisplayAdministrationConsole")]
    public sealed class DisplayAdministrationConsole : ApplicationCommand
    {
        public DisplayAdministrationConsole(ApplicationModule module) : base(module) { }

        public string PanelToOpenName { get; set; }

        protected override ErrorCode ErrorCode
        {
            get { return AdministrationModuleErrorCode.DisplayAdministrationConsole; }
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            string panelName = PanelToOpenName;
            PanelToOpenName = null;
            using (AdministrationConsole console = new AdministrationConsole(panelName))
            {
                console.ShowDialog();
            }
        }

        public override object Clone()
        {
            DisplayAdministrationConsole clone = new DisplayAdministrationConsole(Module);
            CloneProperties(clone);
            return clone;
        }
    }

    public class BaseDataDeleteEventArgs : EventArgs
    {
        public BaseDataDeleteEventArgs(object entity)
        {
            Entity = entity;
        }

        public object Entity { get; private set; }
    }

    /// <summary>
    /// Deletes a base data row through a service: the factory type's GetInstance(credentials) gives
    /// the service, whose named get and delete methods are called, then the session is saved. A row
    /// in use (the database refuses) gives the locked message instead.
    /// </summary>
    [CommandHandler("DeleteBaseData")]
    public sealed class DeleteBaseDataCommand : ApplicationCommand
    {
        public const int DefaultObjectLockedTitleID = 90020;
        public const int DefaultObjectLockedTextID = 90021;

        private readonly Type _serviceFactoryType;
        private readonly string _getMethodName;
        private readonly string _deleteMethodName;
        private readonly int _lockedTitleId;
        private readonly int _lockedTextId;

        public event EventHandler<BaseDataDeleteEventArgs> BaseDataDeleted;

        public DeleteBaseDataCommand(ApplicationModule module, Type serviceFactoryType, string getMethodName, string deleteMethodName, int lockedTitleId, int lockedTextId)
            : base(module)
        {
            _serviceFactoryType = serviceFactoryType;
            _getMethodName = getMethodName;
            _deleteMethodName = deleteMethodName;
            _lockedTitleId = lockedTitleId;
            _lockedTextId = lockedTextId;
        }

        /// <summary>
        /// The id of the row to delete.
        /// </summary>
        public int Id { get; set; }

        protected override ErrorCode ErrorCode
        {
            get { return AdministrationModuleErrorCode.DeleteBaseData; }
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            object service = _serviceFactoryType.GetMethod("GetInstance").Invoke(null, new object[] { TDE.Credentials });
            DBSession session = DBSession.OpenNew(TDE.Credentials);
            try
            {
                object entity = service.GetType().GetMethod(_getMethodName).Invoke(service, new object[] { session.Connect(), Id });
                if (entity == null)
                {
                    return;
                }
                service.GetType().GetMethod(_deleteMethodName).Invoke(service, new object[] { session, entity });
                try
                {
                    session.SaveChanges();
                }
                catch (Mono.Data.Sqlite.SqliteException exception) when (exception.ErrorCode == Mono.Data.Sqlite.SQLiteErrorCode.Constraint)
                {
                    args.Cancel = true;
                    MessageBox.Show(TDE.Localizer[_lockedTextId], TDE.Localizer[_lockedTitleId], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (BaseDataDeleted != null)
                {
                    BaseDataDeleted(this, new BaseDataDeleteEventArgs(entity));
                }
            }
            finally
            {
                session.Close();
                IDisposable disposable = service as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        public override object Clone()
        {
            DeleteBaseDataCommand clone = new DeleteBaseDataCommand(Module, _serviceFactoryType, _getMethodName, _deleteMethodName, _lockedTitleId, _lockedTextId);
            CloneProperties(clone);
            return clone;
        }
    }

    #endregion

    #region User dialog

    /// <summary>
    /// The user dialog (host name "UserDialog"): a General tab and one tab per registered editor page.
    /// Read-only for non-administrators.
    /// </summary>
    public class UserDialog : BrariVanDialog
    {
        public const string HostName = "UserDialog";

        private readonly User _user;
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly List<IEditorPage> _shownPages = new List<IEditorPage>();

        public UserDialog(User user)
        {
            _user = user;
            Text = user.FullName;
            Size = new Size(640, 560);
            DialogButtonBar buttons = new DialogButtonBar { Dock = DockStyle.Bottom, FormDefaultButtons = true, Height = 40 };
            buttons.AcceptButtonClick += delegate { SaveAndClose(); };
            buttons.CancelButtonClick += delegate { CancelAndClose(); };
            buttons.HelpButtonClick += delegate { Help(); };
            Controls.Add(_tabs);
            Controls.Add(buttons);

            TabPage general = new TabPage("General") { Name = "generalTab" };
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = "Full name:", AutoSize = true });
            layout.Controls.Add(new Label { Name = "fullNameLabel", Text = user.FullName, AutoSize = true });
            layout.Controls.Add(new Label { Text = "E-mail:", AutoSize = true });
            layout.Controls.Add(new Label { Name = "emailLabel", Text = user.Email == null ? string.Empty : user.Email.Address, AutoSize = true });
            general.Controls.Add(layout);
            _tabs.TabPages.Add(general);

            ReadOnly = !TDE.Security.IsAdministrator();
        }

        /// <summary>
        /// The page (by PageName) to show first.
        /// </summary>
        public string PageToOpenName { get; set; }

        protected override void BindFormToData()
        {
            base.BindFormToData();
            AdministrationModule module = AdministrationAddIn.Instance.AdministrationModule;
            module.Events.OnEditorPageLoad(this, HostName);
            foreach (IEditorPage page in module.UserEditorPageRegistry.OrderBy(p => p.PositionIndex))
            {
                page.EntityObject = _user;
                UserControl control = page.UserControl;
                control.Dock = DockStyle.Fill;
                TabPage tab = new TabPage(page.LocalizedPageName) { Name = page.PageName };
                tab.Controls.Add(control);
                _tabs.TabPages.Add(tab);
                _shownPages.Add(control as IEditorPage ?? page);
                if (page.PageName == PageToOpenName)
                {
                    _tabs.SelectedTab = tab;
                }
            }
        }

        /// <summary>
        /// Each shown page saves into the dialog's session, which is written when not read-only.
        /// </summary>
        public override void Persist()
        {
            foreach (IEditorPage page in _shownPages)
            {
                page.Save(DBSession);
            }
            if (!ReadOnly)
            {
                DBSession.SaveChanges();
            }
        }

        public override void NotifyEditableObjectChanged(EditableObjectChangeType editableObjectChangeType)
        {
            AdministrationAddIn.Instance.AdministrationModule.Events.OnUserChange(this, _user, EditableObjectChangeType.Edit);
            base.NotifyEditableObjectChanged(editableObjectChangeType);
        }
    }

    #endregion

    #region Search

    /// <summary>
    /// What a search dialog searches: a table, the field matched by name, and the fields shown.
    /// </summary>
    public class EntitySearchItem
    {
        public EntitySearchItem(string name, string tableName, string nameField, params string[] shownFields)
        {
            Name = name;
            TableName = tableName;
            NameField = nameField;
            ShownFields = shownFields;
        }

        public string Name { get; private set; }

        public string TableName { get; private set; }

        public string NameField { get; private set; }

        public string[] ShownFields { get; private set; }
    }

    public static class AdministrationSearchItems
    {
        public static readonly EntitySearchItem UserEntitySearchItem = new EntitySearchItem("Users", "tiuser", "FullName", "UserId", "FullName", "Email");
    }

    /// <summary>
    /// A name box and a result grid over the search item's table; the text goes as a parameter.
    /// </summary>
    public class ModuleSearchDialog : BrariVanForm
    {
        private readonly TextBox _nameTextBox = new TextBox { Name = "nameTextBox", Width = 300 };
        private readonly DataGridView _results = new DataGridView { Name = "resultsGrid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public ModuleSearchDialog()
        {
            Size = new Size(600, 400);
            Button searchButton = new Button { Name = "searchButton", Text = "Search" };
            searchButton.Click += delegate { Search(); };
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { new Label { Text = "Name:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _nameTextBox, searchButton });
            Controls.Add(_results);
            Controls.Add(top);
            AcceptButton = searchButton;
        }

        public EntitySearchItem EntitySearchItem { get; set; }

        public string SearchText
        {
            get { return _nameTextBox.Text; }
            set { _nameTextBox.Text = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = "Search " + EntitySearchItem.Name;
            Search();
        }

        /// <summary>
        /// Lists the rows whose name contains the text.
        /// </summary>
        public void Search()
        {
            using (DBSession session = DBSession.OpenNew(TDE.Credentials).Connect())
            {
                _results.DataSource = session.Query(
                    "SELECT " + string.Join(", ", EntitySearchItem.ShownFields) + " FROM " + EntitySearchItem.TableName +
                    " WHERE " + EntitySearchItem.NameField + " LIKE @p0 ORDER BY " + EntitySearchItem.NameField,
                    "%" + _nameTextBox.Text.Trim() + "%");
            }
        }
    }

    /// <summary>
    /// A search toolbar: a box whose text opens the search dialog on the selected search item.
    /// </summary>
    public class BrariVanSearchToolStripPanel : BrariVanToolStripPanel
    {
        private readonly BrariVanToolStrip _toolStrip = new BrariVanToolStrip { Text = "Search Toolbar" };
        private readonly ToolStripTextBox _searchTextBox = new SearchTextBox { Name = "searchTextBox" };

        public BrariVanSearchToolStripPanel(string settingsKey)
        {
            _toolStrip.SettingsKey = settingsKey;
            ToolStripButton searchButton = new ToolStripButton("Search") { Name = "searchButton" };
            searchButton.Click += delegate { OpenSearch(); };
            _searchTextBox.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;
                    OpenSearch();
                }
            };
            _toolStrip.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("Search:"), _searchTextBox, searchButton });
            Controls.Add(_toolStrip);
        }

        /// <summary>
        /// A search box of a fixed width (Mono sizes a tool strip text box to nothing).
        /// </summary>
        private sealed class SearchTextBox : ToolStripTextBox
        {
            public override Size GetPreferredSize(Size constrainingSize)
            {
                return new Size(150, base.GetPreferredSize(constrainingSize).Height);
            }
        }

        public EntitySearchItem SelectedEntitySearchItem { get; set; }

        public override BrariVanToolStrip ToolStrip
        {
            get { return _toolStrip; }
        }

        private void OpenSearch()
        {
            ModuleSearchDialog dialog = new ModuleSearchDialog { EntitySearchItem = SelectedEntitySearchItem, SearchText = _searchTextBox.Text };
            dialog.Show();
        }
    }

    #endregion

    #region Reporting

    /// <summary>
    /// Shows a plain report of the rows selected in its window's browse grid.
    /// </summary>
    [CommandHandler("SelectReport")]
    public sealed class ReportingCommand : ApplicationCommand
    {
        public ReportingCommand(ApplicationModule module) : base(module) { }

        protected override ErrorCode ErrorCode
        {
            get { return AdministrationModuleErrorCode.SelectReport; }
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            DataGridView grid = ((BrariVanGrid)ApplicationWindow.BrowseGrid).InnerGrid;
            List<DataGridViewColumn> columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            StringBuilder report = new StringBuilder(ApplicationWindow.Module.Name + " report, " + DateTime.Now.ToString("g") + "\r\n");
            foreach (DataGridViewRow row in grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index))
            {
                report.Append("\r\n");
                foreach (DataGridViewColumn column in columns)
                {
                    report.Append(column.HeaderText + ": " + row.Cells[column.Index].FormattedValue + "\r\n");
                }
            }

            using (Form form = new Form { Text = "Report", Size = new Size(500, 400), StartPosition = FormStartPosition.CenterParent })
            {
                form.Controls.Add(new TextBox { Name = "reportTextBox", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = report.ToString(), Font = new Font(FontFamily.GenericMonospace, 9) });
                form.ShowDialog();
            }
        }

        public override object Clone()
        {
            ReportingCommand clone = new ReportingCommand(Module);
            CloneProperties(clone);
            return clone;
        }
    }

    #endregion
}

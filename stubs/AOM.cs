// Stand-in for the client program's application object model: the running application (TDE), its
// security, add-ins, modules, commands and command observers, and METADATA texts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Localization;
using BrariVan.Core.Localization.Exceptions;
using BrariVan.Core.Security;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Core.Localization
{
    /// <summary>
    /// Texts of METADATA ids, read once from the signed-in database.
    /// </summary>
    public class Localizer
    {
        private Dictionary<int, string> _texts;

        public string this[int metadataId]
        {
            get { return GetLabelLocalized(metadataId); }
        }

        public string GetLabelLocalized(int metadataId)
        {
            string text;
            return TryGetText(metadataId, out text) ? text : string.Empty;
        }

        public bool TryGetText(int metadataId, out string text)
        {
            if (_texts == null)
            {
                _texts = new Dictionary<int, string>();
                using (DBSession session = DBSession.OpenNew(BrariVan.Application.Framework.AOM.TDE.Credentials).Connect())
                {
                    foreach (DataRow row in session.Query("SELECT Id, Text FROM METADATA").Rows)
                    {
                        _texts[Convert.ToInt32(row[0])] = Convert.ToString(row[1]);
                    }
                }
            }
            return _texts.TryGetValue(metadataId, out text);
        }
    }
}

namespace BrariVan.Core.Localization.Exceptions
{
    /// <summary>
    /// Builds the text shown to the technician for a failure: the message and its causes.
    /// </summary>
    public static class ExceptionMessages
    {
        public static string Describe(string message, Exception cause)
        {
            List<string> lines = new List<string> { message };
            for (Exception e = cause; e != null; e = e.InnerException)
            {
                if (e.Message != message && !lines.Contains(e.Message))
                {
                    lines.Add(e.Message);
                }
            }
            return string.Join(Environment.NewLine + Environment.NewLine, lines);
        }
    }
}

namespace BrariVan.Application.Framework.AOM
{
    #region The running application

    /// <summary>
    /// The running client program: who is signed in, the security service and the add-ins.
    /// </summary>
    public static class TDE
    {
        private static readonly ApplicationAddInCollection _addIns = new ApplicationAddInCollection();
        private static readonly SecurityService _security = new SecurityService();
        private static Localizer _localizer;

        public static Credentials Credentials { get; private set; }

        public static SecurityService Security
        {
            get { return _security; }
        }

        public static ApplicationAddInCollection AddIns
        {
            get { return _addIns; }
        }

        /// <summary>
        /// The host's own METADATA texts.
        /// </summary>
        public static Localizer Localizer
        {
            get { return _localizer; }
        }

        public static bool IsRunning { get; private set; }

        public static void ShowDialog(string title, string text)
        {
            MessageBox.Show(text, title);
        }

        /// <summary>
        /// Signs the technician in, creates the database when the file is new, registers the
        /// administration add-in and then the given add-ins, and brings each up.
        /// </summary>
        public static void Start(string technicianName, string databaseFile, params ApplicationAddIn[] addIns)
        {
            Credentials = new Credentials(technicianName, databaseFile);
            DBSession.EnsureDatabase(Credentials);
            _localizer = new Localizer();
            _security.SignIn(Credentials);

            List<ApplicationAddIn> all = new List<ApplicationAddIn> { new BrariVan.Application.TechnicianClient.AddIn.Administration.AdministrationAddIn() };
            all.AddRange(addIns);
            foreach (ApplicationAddIn addIn in all)
            {
                _addIns.Add(addIn);
                addIn.Initialize();
                addIn.LoadModules();
                foreach (ApplicationModule module in addIn.Modules)
                {
                    module.RegisterSecureableOperations();
                    module.Initialize();
                    module.LoadCommands();
                }
            }
            IsRunning = true;
        }

        /// <summary>
        /// Starts, shows the main window until it closes, then shuts down.
        /// </summary>
        public static void Run(string technicianName, string databaseFile, params ApplicationAddIn[] addIns)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            Start(technicianName, databaseFile, addIns);
            try
            {
                using (MainWindow window = new MainWindow())
                {
                    System.Windows.Forms.Application.Run(window);
                }
            }
            finally
            {
                Shutdown();
            }
        }

        /// <summary>
        /// Disposes the add-ins (and their modules) in reverse order.
        /// </summary>
        public static void Shutdown()
        {
            IsRunning = false;
            foreach (ApplicationAddIn addIn in _addIns.Reverse().ToList())
            {
                addIn.Dispose();
            }
            _addIns.Clear();
        }
    }

    /// <summary>
    /// The add-ins by key (the add-in's type name); a missing key gives null.
    /// </summary>
    public class ApplicationAddInCollection : IEnumerable<ApplicationAddIn>
    {
        private readonly List<ApplicationAddIn> _addIns = new List<ApplicationAddIn>();

        public ApplicationAddIn this[string key]
        {
            get { return _addIns.FirstOrDefault(a => a.GetType().FullName == key); }
        }

        internal void Add(ApplicationAddIn addIn)
        {
            _addIns.Add(addIn);
        }

        internal void Clear()
        {
            _addIns.Clear();
        }

        public IEnumerator<ApplicationAddIn> GetEnumerator()
        {
            return _addIns.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Sign-in is not rebuilt: the signed-in technician's TECHNICIAN row says whether they are an
    /// administrator (who holds every operation) and which operations they are granted.
    /// </summary>
    public class SecurityService
    {
        private Credentials _credentials;
        private readonly SecurableOperationCollection _registeredOperations = new SecurableOperationCollection();

        internal void SignIn(Credentials credentials)
        {
            _credentials = credentials;
            if (TechnicianRow() == null)
            {
                throw new ApplicationErrorException(CommandErrorCode.UnknownTechnician, credentials.TechnicianName);
            }
        }

        private DataRow TechnicianRow()
        {
            using (DBSession session = DBSession.OpenNew(_credentials).Connect())
            {
                DataTable rows = session.Query("SELECT IsAdministrator, Operations FROM TECHNICIAN WHERE Name = @p0", _credentials.TechnicianName);
                return rows.Rows.Count == 0 ? null : rows.Rows[0];
            }
        }

        public bool IsAdministrator()
        {
            return Convert.ToBoolean(TechnicianRow()["IsAdministrator"]);
        }

        public bool IsAuthorizedForExecution(SecurableOperation operation)
        {
            DataRow row = TechnicianRow();
            return Convert.ToBoolean(row["IsAdministrator"]) || Convert.ToString(row["Operations"])
                .Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Contains(operation.Name);
        }

        public void RegisterSecurableOperations(SecurableOperationCollection operations)
        {
            _registeredOperations.AddRange(operations.Where(o => !_registeredOperations.Any(r => r.Name == o.Name)));
        }
    }

    #endregion

    #region Add-ins and modules

    /// <summary>
    /// An add-in of the client program: it owns modules and a localizer.
    /// </summary>
    public abstract class ApplicationAddIn : IDisposable
    {
        private readonly List<ApplicationModule> _modules = new List<ApplicationModule>();
        private readonly Localizer _localizer = new Localizer();

        public virtual int NameMetadataId
        {
            get { return -1; }
        }

        public string Name
        {
            get { return _localizer[NameMetadataId]; }
        }

        public Localizer Localizer
        {
            get { return _localizer; }
        }

        public IList<ApplicationModule> Modules
        {
            get { return _modules.AsReadOnly(); }
        }

        public void Initialize()
        {
            InitializeCore();
        }

        protected virtual void InitializeCore() { }

        public abstract void LoadModules();

        protected ApplicationModule AddModule(ApplicationModule module)
        {
            _modules.Add(module);
            return module;
        }

        /// <summary>
        /// Shows a message box with the localized title and the localized text formatted with args.
        /// </summary>
        public DialogResult ShowDialog(int titleId, int textId, MessageBoxButtons buttons, MessageBoxIcon icon, params object[] args)
        {
            return MessageBox.Show(string.Format(_localizer[textId], args), _localizer[titleId], buttons, icon);
        }

        public void Dispose()
        {
            foreach (ApplicationModule module in Enumerable.Reverse(_modules))
            {
                module.Dispose();
            }
            DisposeCore();
        }

        protected virtual void DisposeCore() { }
    }

    /// <summary>
    /// A module of an add-in: its commands, rights, explorer and navigation bar item.
    /// </summary>
    public abstract class ApplicationModule : IDisposable
    {
        private readonly ApplicationCommandCollection _commands = new ApplicationCommandCollection();

        protected ApplicationModule(string key, ApplicationAddIn addIn)
        {
            Key = key;
            AddIn = addIn;
            IsVisible = true;
        }

        public string Key { get; private set; }

        public ApplicationAddIn AddIn { get; private set; }

        public virtual int NameMetadataId
        {
            get { return -1; }
        }

        public virtual int MenuNameMetadataId
        {
            get { return -1; }
        }

        public string Name
        {
            get { return AddIn.Localizer[NameMetadataId]; }
        }

        public bool IsVisible { get; set; }

        public ApplicationCommandCollection Commands
        {
            get { return _commands; }
        }

        public SecurableOperationCollection SecureableOperations { get; set; }

        public virtual void RegisterSecureableOperations() { }

        public void Initialize()
        {
            InitializeCore();
        }

        protected virtual void InitializeCore() { }

        protected internal abstract void LoadCommands();

        public virtual IExplorer CreateExplorer(CommandBarCollection commandBars)
        {
            return null;
        }

        public virtual NavigationBarItem CreateNavigationBarItem()
        {
            return null;
        }

        public void Dispose()
        {
            DisposeCore();
        }

        protected virtual void DisposeCore() { }
    }

    /// <summary>
    /// A module's button on the main window's navigation bar.
    /// </summary>
    public class NavigationBarItem
    {
        public NavigationBarItem(ApplicationModule module, Icon icon)
        {
            Module = module;
            Icon = icon;
        }

        public ApplicationModule Module { get; private set; }

        public Icon Icon { get; private set; }

        public string Caption
        {
            get { return Module.Name; }
        }

        /// <summary>
        /// The explorer's panel shown above the module buttons while the module is chosen.
        /// </summary>
        public Control ContainerControl { get; set; }
    }

    /// <summary>
    /// What the main window needs of a module's explorer.
    /// </summary>
    public interface IExplorer : IDisposable
    {
        ApplicationModule Module { get; }
        UserControl NavigationBarPanel { get; }
        UserControl BrowseControl { get; }
        object BrowseGrid { get; }
        void Initialize();
        void Activate();
        void Deactivate();
        void Close();
    }

    public class EntityCollection : List<object> { }

    public class ExplorerViewCollection : List<object> { }

    /// <summary>
    /// The main window's command bars by name, and the form they sit on.
    /// </summary>
    public class CommandBarCollection
    {
        private readonly Dictionary<CommandBarName, object> _bars = new Dictionary<CommandBarName, object>();

        public CommandBarCollection(Form parentForm)
        {
            ParentForm = parentForm;
        }

        public Form ParentForm { get; private set; }

        public object this[CommandBarName name]
        {
            get { return _bars[name]; }
            set { _bars[name] = value; }
        }
    }

    public enum CommandBarName
    {
        MenuBar,
        NavigationBar
    }

    #endregion

    #region Events

    public enum EditableObjectChangeType
    {
        New,
        Modify,
        EditAll,
        Add,
        Edit,
        Delete,
        Created,
        Deleted
    }

    /// <summary>
    /// Tells that an object was created, changed or deleted.
    /// </summary>
    public class EditableObjectChangeEventArgs : EventArgs
    {
        public EditableObjectChangeEventArgs(object editableObject, EditableObjectChangeType editableObjectChangeType)
        {
            EditableObject = editableObject;
            EditableObjectChangeType = editableObjectChangeType;
        }

        public object EditableObject { get; private set; }

        public EditableObjectChangeType EditableObjectChangeType { get; private set; }
    }

    public class EditableObjectSelectionChangeEventArgs : EventArgs { }

    /// <summary>
    /// Kept by the administration add-in for its entities.
    /// </summary>
    public class BOMEntityDataCache { }

    #endregion

    #region Errors

    [Serializable]
    public class ApplicationErrorException : BaseException
    {
        public ApplicationErrorException(ErrorCode code, params object[] parameters) : base(code, parameters) { }

        public ApplicationErrorException(Exception wrappedException, ErrorCode code, params object[] parameters) : base(wrappedException, code, parameters) { }
    }

    public sealed class AddInErrorCode : ErrorCode
    {
        private AddInErrorCode(string code) : base(code) { }

        [DefaultErrorMessage("The module {0} has not been initialized.")]
        public static readonly AddInErrorCode ModuleNotInitialized = new AddInErrorCode("AddIn.001");
    }

    public sealed class CommandErrorCode : ErrorCode
    {
        private CommandErrorCode(string code) : base(code) { }

        [DefaultErrorMessage("The value of {0} is not valid.")]
        public static readonly CommandErrorCode InvalidPropertyValue = new CommandErrorCode("Command.001");

        [DefaultErrorMessage("You are not authorized for the operation {0}.")]
        public static readonly CommandErrorCode NotAuthorized = new CommandErrorCode("Command.002");

        [DefaultErrorMessage("The technician {0} is not known.")]
        public static readonly CommandErrorCode UnknownTechnician = new CommandErrorCode("Command.003");
    }

    #endregion

    #region Commands

    /// <summary>
    /// Names a command; the command tables are keyed by that name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string name) : this(name, null) { }

        public CommandHandlerAttribute(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }
    }

    public class CommandExecutionEventArgs : CancelEventArgs
    {
        public CommandExecutionEventArgs(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; private set; }
    }

    /// <summary>
    /// A command: authorized, then executed; a failure is shown to the technician.
    /// </summary>
    public abstract class ApplicationCommand : ICloneable, IDisposable
    {
        private bool _enabled = true;

        protected ApplicationCommand(ApplicationModule module)
        {
            Module = module;
        }

        public event EventHandler EnabledChanged;

        public ApplicationModule Module { get; private set; }

        public string Name
        {
            get
            {
                CommandHandlerAttribute attribute = (CommandHandlerAttribute)Attribute.GetCustomAttribute(GetType(), typeof(CommandHandlerAttribute));
                return attribute == null ? GetType().Name : attribute.Name;
            }
        }

        public object Data { get; set; }

        public IExplorer ApplicationWindow { get; set; }

        public bool Enabled
        {
            get { return _enabled && IsEnablingPrerequisiteMet; }
            set
            {
                _enabled = value;
                OnEnabledChanged();
            }
        }

        /// <summary>
        /// Tells every observer the current state again.
        /// </summary>
        public void OnEnabledChanged()
        {
            if (EnabledChanged != null)
            {
                EnabledChanged(this, EventArgs.Empty);
            }
        }

        protected virtual bool IsEnablingPrerequisiteMet
        {
            get { return true; }
        }

        protected abstract ErrorCode ErrorCode { get; }

        protected virtual void AuthorizeCommand() { }

        /// <summary>
        /// Refuses when the signed-in technician lacks the operation.
        /// </summary>
        protected void ValidateExecutionAuthorization(SecurableOperation operation)
        {
            if (!TDE.Security.IsAuthorizedForExecution(operation))
            {
                throw new ApplicationErrorException(CommandErrorCode.NotAuthorized, operation.Name);
            }
        }

        protected abstract void ExecuteCore(object sender, CommandExecutionEventArgs args);

        public void Execute(object sender)
        {
            Execute(sender, new CommandExecutionEventArgs(Name));
        }

        public void Execute(object sender, CommandExecutionEventArgs args)
        {
            try
            {
                AuthorizeCommand();
                ExecuteCore(sender, args);
            }
            catch (Exception exception)
            {
                if (args != null)
                {
                    args.Cancel = true;
                }
                string message = ErrorCode == null ? "An error occurred while running " + Name + "." : ErrorCode.DefaultMessage;
                MessageBox.Show(ExceptionMessages.Describe(message, exception), Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs a read on a new session of the signed-in database, then closes the session.
        /// </summary>
        protected static T ReadOnNewSession<T>(Func<DBSession, T> read)
        {
            DBSession session = DBSession.OpenNew(TDE.Credentials);
            try
            {
                return read(session.Connect());
            }
            finally
            {
                session.Close();
            }
        }

        public abstract object Clone();

        protected void CloneProperties(ApplicationCommand clone)
        {
            clone.Data = Data;
            clone.ApplicationWindow = ApplicationWindow;
            clone._enabled = _enabled;
        }

        public void Dispose()
        {
            Data = null;
            ApplicationWindow = null;
        }
    }

    /// <summary>
    /// Commands by name.
    /// </summary>
    public class ApplicationCommandCollection : IEnumerable<ApplicationCommand>
    {
        private readonly List<ApplicationCommand> _commands = new List<ApplicationCommand>();

        public ApplicationCommand this[string name]
        {
            get { return _commands.FirstOrDefault(c => c.Name == name); }
        }

        public void Add(ApplicationCommand command)
        {
            _commands.RemoveAll(c => c.Name == command.Name);
            _commands.Add(command);
        }

        /// <summary>
        /// Re-applies every command's enabled state to its observers.
        /// </summary>
        public void ValidateCommandsState()
        {
            _commands.ForEach(c => c.OnEnabledChanged());
        }

        public IEnumerator<ApplicationCommand> GetEnumerator()
        {
            return _commands.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A command that creates an entity and hands back the new entity and its info object.
    /// </summary>
    public abstract class CreateEntityCommand : ApplicationCommand
    {
        protected CreateEntityCommand(ApplicationModule module) : base(module) { }

        public string EntityName { get; set; }

        public object NewEntity { get; set; }

        public object NewEntityInfo { get; set; }

        /// <summary>
        /// Reads the info object of the given id on a new session.
        /// </summary>
        public object RefreshInfoObject(int id)
        {
            return ReadOnNewSession(session => GetInfoObject(session, id));
        }

        protected virtual object GetInfoObject(DBSession dbSession, int id)
        {
            return null;
        }
    }

    /// <summary>
    /// A command that opens an entity of a lookup table from its info object.
    /// </summary>
    public abstract class OpenLookupTableEntityCommand : ApplicationCommand
    {
        protected OpenLookupTableEntityCommand(ApplicationModule module) : base(module) { }

        /// <summary>
        /// Builds the info object from a grid row (its columns by property name).
        /// </summary>
        public abstract void LoadInfoObject(DataRow row);
    }

    /// <summary>
    /// Opens the entity (TBOM) behind an info object (TInfo) chosen in a list.
    /// </summary>
    public abstract class ComboBoxOpenEntityCommand<TInfo, TBOM> : OpenLookupTableEntityCommand
        where TInfo : class
        where TBOM : class
    {
        /// <summary>
        /// Host METADATA id of the "no longer in the list" message.
        /// </summary>
        public const int ItemNotInListMetadataId = 90010;

        protected ComboBoxOpenEntityCommand(ApplicationModule module) : base(module) { }

        public TInfo InfoObject { get; set; }

        public TInfo ModifiedInfoObject { get; set; }

        public override void LoadInfoObject(DataRow row)
        {
            TInfo info = Activator.CreateInstance<TInfo>();
            foreach (PropertyInfo property in typeof(TInfo).GetProperties().Where(p => p.CanWrite))
            {
                DataColumn column = row.Table.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, property.Name, StringComparison.OrdinalIgnoreCase));
                if (column != null && row[column] != DBNull.Value)
                {
                    property.SetValue(info, Convert.ChangeType(row[column], property.PropertyType), null);
                }
            }
            InfoObject = info;
        }

        protected TBOM RetrieveBOMObject(TInfo info)
        {
            return ReadOnNewSession(session => GetBOMObject(session, info));
        }

        protected TInfo RetrieveInfoObject(int id)
        {
            return ReadOnNewSession(session => GetInfoObject(session, id));
        }

        protected abstract TBOM GetBOMObject(DBSession dbSession, TInfo info);

        protected abstract TInfo GetInfoObject(DBSession dbSession, int id);

        /// <summary>
        /// Tells the technician that the named item (of the labelled kind) is no longer in the list.
        /// </summary>
        protected void DisplayItemNotInLookupTableMessage(string name, int labelId)
        {
            string label = Module.AddIn.Localizer[labelId];
            MessageBox.Show(string.Format(TDE.Localizer[ItemNotInListMetadataId], label, name), label, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    #endregion

    #region Command observers

    /// <summary>
    /// Follows one command's Enabled state (or, without a command, the state it is given) and applies
    /// it to tool strip items, controls, navigation bar items and other observers.
    /// </summary>
    public class CommandObserver : IDisposable
    {
        private readonly ApplicationCommand _command;
        private readonly List<object> _targets = new List<object>();
        private bool _enabled = true;

        public CommandObserver() { }

        public CommandObserver(ApplicationCommand command)
        {
            _command = command;
            _enabled = command.Enabled;
            _command.EnabledChanged += Command_EnabledChanged;
        }

        public ApplicationCommand Command
        {
            get { return _command; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _targets.ToList().ForEach(Apply);
            }
        }

        public void Add(object target)
        {
            _targets.Add(target);
            Apply(target);
        }

        public void Remove(object target)
        {
            _targets.Remove(target);
        }

        private void Apply(object target)
        {
            if (target is ToolStripItem)
            {
                ((ToolStripItem)target).Enabled = _enabled;
            }
            else if (target is Control)
            {
                ((Control)target).Enabled = _enabled;
            }
            else if (target is DevExpress.XtraNavBar.NavBarItem)
            {
                ((DevExpress.XtraNavBar.NavBarItem)target).Enabled = _enabled;
            }
            else if (target is CommandObserver)
            {
                ((CommandObserver)target).Enabled = _enabled;
            }
        }

        private void Command_EnabledChanged(object sender, EventArgs e)
        {
            Enabled = _command.Enabled;
        }

        public void Dispose()
        {
            if (_command != null)
            {
                _command.EnabledChanged -= Command_EnabledChanged;
            }
            _targets.Clear();
        }
    }

    /// <summary>
    /// Observers that tie commands to controls.
    /// </summary>
    public class CommandObserverCollection : IDisposable
    {
        private readonly List<CommandObserver> _observers = new List<CommandObserver>();

        public void Add(ApplicationCommand command, object control)
        {
            CommandObserver observer = new CommandObserver(command);
            observer.Add(control);
            _observers.Add(observer);
        }

        public void Dispose()
        {
            _observers.ForEach(o => o.Dispose());
            _observers.Clear();
        }
    }

    /// <summary>
    /// An explorer's command observers by command name.
    /// </summary>
    public class CommandObserverDictionary : Dictionary<string, CommandObserver> { }

    #endregion
}

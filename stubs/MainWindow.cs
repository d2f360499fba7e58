// Stand-in for the client program's main window and its command bars: the menu bar, the tool strip
// area, the navigation bar with a button per module, and the explorer base class.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;

namespace BrariVan.Application.Framework.WinForms
{
    #region Tool strips and menu items

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(MenuBarItem item)
        {
            Item = item;
        }

        public MenuBarItem Item { get; private set; }
    }

    public class BrariVanToolStripButton : ToolStripButton { }

    public class BrariVanNavBarGroup : DevExpress.XtraNavBar.NavBarGroup { }

    public class BrariVanNavBarItem : DevExpress.XtraNavBar.NavBarItem { }

    public class BrariVanToolStripMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Gives each drop-down item without a mnemonic the first letter of its text not yet taken.
        /// </summary>
        public void AutomaticallyAssignReusableMnemonics(bool assign)
        {
            if (!assign)
            {
                return;
            }
            List<ToolStripItem> items = DropDownItems.Cast<ToolStripItem>().ToList();
            HashSet<char> taken = new HashSet<char>(items.Where(i => i.Text != null && i.Text.Contains("&"))
                .Select(i => char.ToUpperInvariant(i.Text[i.Text.IndexOf('&') + 1 < i.Text.Length ? i.Text.IndexOf('&') + 1 : 0])));
            foreach (ToolStripItem item in items.Where(i => !string.IsNullOrEmpty(i.Text) && !i.Text.Contains("&")))
            {
                int index = item.Text.ToUpperInvariant().Select((c, i) => new { c, i }).Where(x => char.IsLetter(x.c) && !taken.Contains(x.c)).Select(x => x.i).DefaultIfEmpty(-1).First();
                if (index >= 0)
                {
                    taken.Add(char.ToUpperInvariant(item.Text[index]));
                    item.Text = item.Text.Insert(index, "&");
                }
            }
        }
    }

    public class BrariVanContextMenuStrip : ContextMenuStrip
    {
        private readonly MetadataIdCollection _metadataIds = new MetadataIdCollection();

        public BrariVanContextMenuStrip(IContainer container) : base(container) { }

        public MetadataIdCollection MetadataIds
        {
            get { return _metadataIds; }
        }

        /// <summary>
        /// Applies the METADATA texts of the items when the menu opens.
        /// </summary>
        protected override void OnOpening(CancelEventArgs e)
        {
            foreach (MetadataLeaf leaf in _metadataIds.Leaves())
            {
                MetadataText.Apply(leaf.ThisComponent, leaf.Id);
            }
            base.OnOpening(e);
        }
    }

    /// <summary>
    /// A tool strip whose caption comes from METADATA.
    /// </summary>
    public class BrariVanToolStrip : ToolStrip, ISupportInitialize
    {
        private readonly MetadataIdCollection _metadataIds = new MetadataIdCollection();

        public MetadataIdCollection MetadataIds
        {
            get { return _metadataIds; }
        }

        public string SettingsKey { get; set; }

        public int ToolStripMetadataId { get; set; }

        /// <summary>
        /// Applies the caption and item texts from METADATA while the program runs.
        /// </summary>
        public void LoadComponentSettings()
        {
            if (TDE.IsRunning)
            {
                MetadataText.Apply(this, ToolStripMetadataId);
                foreach (MetadataLeaf leaf in _metadataIds.Leaves())
                {
                    MetadataText.Apply(leaf.ThisComponent, leaf.Id);
                }
            }
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout();
        }
    }

    /// <summary>
    /// A panel holding a tool strip that the toolbar manager shows in the main window.
    /// </summary>
    public abstract class BrariVanToolStripPanel : BrariVanPanel
    {
        public abstract BrariVanToolStrip ToolStrip { get; }

        /// <summary>
        /// Takes the tool strip back from the main window.
        /// </summary>
        protected void CleanupPanelResources()
        {
            if (ToolStrip != null && ToolStrip.Parent != this)
            {
                Controls.Add(ToolStrip);
            }
        }
    }

    #endregion

    #region Menu bar

    /// <summary>
    /// A menu or menu item of the main menu bar, with its child items by key.
    /// </summary>
    public class MenuBarItem
    {
        private readonly Dictionary<string, MenuBarItem> _items = new Dictionary<string, MenuBarItem>();
        private readonly CommandObserver _commandObserver = new CommandObserver();

        public event EventHandler<ItemEventArgs> Click;

        internal MenuBarItem(string key, int metadataId, ToolStripItem item)
        {
            Key = key;
            MetadataId = metadataId;
            ToolStripItem = item;
            _commandObserver.Add(item);
            item.Click += delegate
            {
                if (Click != null)
                {
                    Click(this, new ItemEventArgs(this));
                }
            };
        }

        public string Key { get; private set; }

        public int MetadataId { get; private set; }

        public ToolStripItem ToolStripItem { get; private set; }

        public BrariVanToolStripMenuItem WindowsTag
        {
            get { return ToolStripItem as BrariVanToolStripMenuItem; }
        }

        public Dictionary<string, MenuBarItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Follows the enabled state of the command observer it is added to.
        /// </summary>
        public CommandObserver CommandObserver
        {
            get { return _commandObserver; }
        }

        public Keys ShortcutKeys
        {
            get { return WindowsTag.ShortcutKeys; }
            set
            {
                WindowsTag.ShortcutKeys = value;
                // Mono's Windows Forms takes an item's shortcut only when it is added to a drop-down: add it again.
                ToolStrip owner = WindowsTag.Owner;
                if (owner != null)
                {
                    int index = owner.Items.IndexOf(WindowsTag);
                    owner.Items.Remove(WindowsTag);
                    owner.Items.Insert(index, WindowsTag);
                }
            }
        }

        public MenuBarItem this[string key]
        {
            get { return _items[key]; }
        }

        public MenuBarItem Add(string key, int metadataId)
        {
            return Add(key, metadataId, 0, (Image)null);
        }

        public MenuBarItem Add(string key, int metadataId, Icon icon)
        {
            return Add(key, metadataId, 0, icon.ToBitmap());
        }

        /// <summary>
        /// Adds an item at the 1-based position (0: at the end); its text comes from METADATA.
        /// </summary>
        public MenuBarItem Add(string key, int metadataId, int position, Image image)
        {
            BrariVanToolStripMenuItem item = new BrariVanToolStripMenuItem { Name = key, Text = key, Image = image };
            MetadataText.Apply(item, metadataId);
            return Insert(new MenuBarItem(key, metadataId, item), position);
        }

        public MenuBarItem AddSeparator(string key)
        {
            return AddSeparator(key, 0);
        }

        public MenuBarItem AddSeparator(string key, int position)
        {
            return Insert(new MenuBarItem(key, -1, new ToolStripSeparator { Name = key }), position);
        }

        private MenuBarItem Insert(MenuBarItem child, int position)
        {
            ToolStripItemCollection dropDown = WindowsTag.DropDownItems;
            int index = position <= 0 ? dropDown.Count : Math.Min(position - 1, dropDown.Count);
            dropDown.Insert(index, child.ToolStripItem);
            _items[child.Key] = child;
            return child;
        }

        public void Remove(string key)
        {
            MenuBarItem child;
            if (_items.TryGetValue(key, out child))
            {
                WindowsTag.DropDownItems.Remove(child.ToolStripItem);
                child.ToolStripItem.Dispose();
                _items.Remove(key);
            }
        }
    }

    /// <summary>
    /// The main window's menu bar: its menus by key.
    /// </summary>
    public class MainMenuBar
    {
        private readonly MenuStrip _menuStrip;
        private readonly Dictionary<string, MenuBarItem> _menus = new Dictionary<string, MenuBarItem>();

        public MainMenuBar(MenuStrip menuStrip)
        {
            _menuStrip = menuStrip;
        }

        public MenuBarItem this[string key]
        {
            get { return _menus[key]; }
        }

        public MenuBarItem AddMenu(string key, string text)
        {
            BrariVanToolStripMenuItem item = new BrariVanToolStripMenuItem { Name = key, Text = text };
            _menuStrip.Items.Add(item);
            MenuBarItem menu = new MenuBarItem(key, -1, item);
            _menus[key] = menu;
            return menu;
        }
    }

    #endregion

    #region Navigation bar and toolbars

    /// <summary>
    /// The main window's navigation bar: a button per module and the chosen module's panel above.
    /// </summary>
    public class MainNavigationBar
    {
        private readonly List<NavigationBarItem> _items = new List<NavigationBarItem>();

        public NavigationBarItem this[string moduleName]
        {
            get { return _items.FirstOrDefault(i => i.Caption == moduleName); }
        }

        internal void Add(NavigationBarItem item)
        {
            _items.Add(item);
        }

        public void AddContainerControl(NavigationBarItem item, Control control)
        {
            item.ContainerControl = control;
        }
    }

    /// <summary>
    /// Shows explorers' tool strips in the main window's tool strip area.
    /// </summary>
    public class ToolbarManager
    {
        private readonly Control _toolbarArea;
        private readonly List<BrariVanToolStripPanel> _panels = new List<BrariVanToolStripPanel>();

        public ToolbarManager(Control toolbarArea)
        {
            _toolbarArea = toolbarArea;
        }

        public void BuildToolbar(params BrariVanToolStripPanel[] panels)
        {
            CleanUp();
            _panels.AddRange(panels);
            foreach (BrariVanToolStripPanel panel in panels)
            {
                panel.ToolStrip.Dock = DockStyle.None;
                _toolbarArea.Controls.Add(panel.ToolStrip);
            }
        }

        /// <summary>
        /// Gives the tool strips back to their panels.
        /// </summary>
        public void CleanUp()
        {
            foreach (BrariVanToolStripPanel panel in _panels)
            {
                if (!panel.IsDisposed && panel.ToolStrip != null)
                {
                    panel.Controls.Add(panel.ToolStrip);
                }
            }
            _panels.Clear();
        }

        /// <summary>
        /// One checked item per tool strip, showing or hiding it.
        /// </summary>
        public void BuildViewToolbarsMenu(ToolStripMenuItem menu)
        {
            menu.DropDownItems.Clear();
            foreach (BrariVanToolStripPanel panel in _panels)
            {
                ToolStrip strip = panel.ToolStrip;
                ToolStripMenuItem item = new ToolStripMenuItem(strip.Text) { Checked = strip.Visible, CheckOnClick = true };
                item.CheckedChanged += delegate { strip.Visible = item.Checked; };
                menu.DropDownItems.Add(item);
            }
        }
    }

    #endregion

    #region Explorer

    /// <summary>
    /// The base of a module's explorer: its commands, their observers, the command bars and toolbars.
    /// </summary>
    public abstract class BrariVanApplicationExplorer : IExplorer
    {
        protected ToolbarManager _toolbarManager;
        private readonly ApplicationCommandCollection _explorerCommands = new ApplicationCommandCollection();
        private readonly CommandObserverDictionary _explorerCommandObservers = new CommandObserverDictionary();

        protected BrariVanApplicationExplorer(ApplicationModule module, CommandBarCollection commandBars)
        {
            Module = module;
            CommandBars = commandBars;
            MainWindow window = commandBars.ParentForm as MainWindow;
            _toolbarManager = new ToolbarManager(window == null ? new FlowLayoutPanel() : window.ToolbarArea);
        }

        public ApplicationModule Module { get; private set; }

        public CommandBarCollection CommandBars { get; private set; }

        public NavigationBarItem NavigationBarItem { get; set; }

        public int HelpContextId { get; set; }

        public ApplicationCommandCollection ExplorerCommands
        {
            get { return _explorerCommands; }
        }

        public CommandObserverDictionary ExplorerCommandObservers
        {
            get { return _explorerCommandObservers; }
        }

        public abstract UserControl NavigationBarPanel { get; }

        public abstract UserControl BrowseControl { get; }

        public abstract object BrowseGrid { get; }

        public abstract EntityCollection Entities { get; }

        public abstract EntityCollection SelectedEntities { get; }

        public abstract ExplorerViewCollection Views { get; }

        public void Initialize()
        {
            InitializeCore();
        }

        public void Activate()
        {
            ActivateCore();
        }

        public void Deactivate()
        {
            DeactivateCore();
        }

        public void Close()
        {
            CloseCore();
        }

        public void Dispose()
        {
            DisposeCore();
        }

        protected abstract void InitializeCore();

        protected abstract void ActivateCore();

        protected abstract void DeactivateCore();

        protected abstract void CloseCore();

        /// <summary>
        /// Stops the observers following the commands; they stay listed, so owned panels disposed
        /// afterwards can still remove their items from them.
        /// </summary>
        protected virtual void DisposeCore()
        {
            foreach (CommandObserver observer in _explorerCommandObservers.Values)
            {
                observer.Dispose();
            }
        }

        /// <summary>
        /// Shows the explorer's help topic.
        /// </summary>
        public void OnHelp(object sender, EventArgs e)
        {
            MessageBox.Show("Help topic " + HelpContextId, Module.Name);
        }
    }

    #endregion

    #region Main window

    /// <summary>
    /// The main window: menu bar, tool strip area, navigation bar and the chosen explorer's browse
    /// control.
    /// </summary>
    public class MainWindow : BrariVanForm
    {
        private readonly MenuStrip _menuStrip = new MenuStrip();
        private readonly FlowLayoutPanel _toolbarArea = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly Panel _navigationArea = new Panel { Dock = DockStyle.Left, Width = 200 };
        private readonly Panel _navigationPanelHost = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel _moduleButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.TopDown };
        private readonly Panel _browseArea = new Panel { Dock = DockStyle.Fill };
        private readonly MainMenuBar _mainMenuBar;
        private readonly MainNavigationBar _navigationBar = new MainNavigationBar();
        private readonly CommandBarCollection _commandBars;
        private readonly Dictionary<ApplicationModule, IExplorer> _explorers = new Dictionary<ApplicationModule, IExplorer>();
        private IExplorer _explorer;

        public MainWindow()
        {
            Text = "Technician Client - " + TDE.Credentials.TechnicianName;
            Size = new Size(1000, 650);
            _mainMenuBar = new MainMenuBar(_menuStrip);
            _commandBars = new CommandBarCollection(this);
            _commandBars[CommandBarName.MenuBar] = _mainMenuBar;
            _commandBars[CommandBarName.NavigationBar] = _navigationBar;

            MenuBarItem file = _mainMenuBar.AddMenu("File", "&File");
            _mainMenuBar.AddMenu("Edit", "&Edit");
            _mainMenuBar.AddMenu("View", "&View");
            MenuBarItem tools = _mainMenuBar.AddMenu("Tools", "&Tools");
            file.Add("File.Exit", -1).Click += delegate { Close(); };
            file["File.Exit"].ToolStripItem.Text = "E&xit";
            tools.Add("Tools.AdministrationConsole", -1).Click += delegate
            {
                BrariVan.Application.TechnicianClient.AddIn.Administration.AdministrationAddIn.Instance.AdministrationModule.Commands["DisplayAdministrationConsole"].Execute(this);
            };
            tools["Tools.AdministrationConsole"].ToolStripItem.Text = "&Administration Console...";

            _navigationArea.Controls.Add(_navigationPanelHost);
            _navigationArea.Controls.Add(_moduleButtons);
            Controls.Add(_browseArea);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_navigationArea);
            Controls.Add(_toolbarArea);
            Controls.Add(_menuStrip);
            MainMenuStrip = _menuStrip;

            foreach (ApplicationModule module in TDE.AddIns.SelectMany(a => a.Modules).Where(m => m.IsVisible))
            {
                NavigationBarItem item = module.CreateNavigationBarItem();
                if (item == null)
                {
                    continue;
                }
                _navigationBar.Add(item);
                ApplicationModule chosen = module;
                Button button = new Button { Text = item.Caption, Image = item.Icon == null ? null : item.Icon.ToBitmap(), ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, Width = 190, Height = 32 };
                button.Click += delegate { SelectModule(chosen); };
                _moduleButtons.Controls.Add(button);
            }
        }

        internal Control ToolbarArea
        {
            get { return _toolbarArea; }
        }

        /// <summary>
        /// The explorer of the chosen module, or null.
        /// </summary>
        public IExplorer Explorer
        {
            get { return _explorer; }
        }

        /// <summary>
        /// Leaves the chosen module, then chooses the given one (null: none): its explorer is created
        /// and initialized the first time, then activated and shown.
        /// </summary>
        public void SelectModule(ApplicationModule module)
        {
            if (_explorer != null)
            {
                _explorer.Deactivate();
                _navigationPanelHost.Controls.Clear();
                _browseArea.Controls.Clear();
                _explorer = null;
            }
            if (module == null)
            {
                return;
            }

            IExplorer explorer;
            if (!_explorers.TryGetValue(module, out explorer))
            {
                explorer = module.CreateExplorer(_commandBars);
                if (explorer == null)
                {
                    return;
                }
                explorer.Initialize();
                _explorers[module] = explorer;
            }
            explorer.Activate();
            _explorer = explorer;

            NavigationBarItem item = _navigationBar[module.Name];
            Control panel = item == null || item.ContainerControl == null ? explorer.NavigationBarPanel : item.ContainerControl;
            panel.Dock = DockStyle.Fill;
            _navigationPanelHost.Controls.Add(panel);
            if (explorer.BrowseControl != null)
            {
                explorer.BrowseControl.Dock = DockStyle.Fill;
                _browseArea.Controls.Add(explorer.BrowseControl);
            }
        }

        /// <summary>
        /// Closing deactivates, closes and disposes every explorer.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            SelectModule(null);
            foreach (IExplorer explorer in _explorers.Values.ToList())
            {
                explorer.Close();
            }
            _explorers.Clear();
        }
    }

    #endregion
}

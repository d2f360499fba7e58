/*
 * A training explorer that plugs its commands, menu items, toolbars and browse grid into the
 * host's shared command bars. InitializeCore registers named training-module commands, plus the
 * administration module's SelectReport command, in ExplorerCommands, each with a CommandObserver
 * under the same name. ActivateCore adds menu items whose observers join those command observers,
 * and DeactivateCore removes them by the keys Activate used. The browse panel's selection-change
 * event re-runs EnableDisableCommands. GetUser turns the selected grid row into a User loaded
 * through a new database session.
 */
using System;
using System.Windows.Forms;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.DataAccess;
using BrariVan.Utility.Common;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Training.Properties;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
	public class TrainingExplorer : BrariVanApplicationExplorer
	{
		/// <summary>
		/// Settings key passed to the search tool strip panel when it is first created.
		/// </summary>
		private const string SearchToolStripSettingsKey = "TrainingExplorerSearchToolStrip";

		/// <summary>
		/// Created on the first ActivateCore and kept across deactivations until DisposeCore; it is
		/// null before that, which EnableDisableCommands and SetupViewMenuItems check for.
		/// </summary>
		private TrainingBrowsePanel _trainingBrowser;
		private TrainingExplorerStandardToolStripPanel _standardToolStripPanel;
		private BrariVanSearchToolStripPanel _searchToolStripPanel;

		/// <summary>
		/// Replaced each time the View menu is rebuilt with doAdd true; its drop-down is filled by
		/// the toolbar manager.
		/// </summary>
		private MenuBarItem _toolbarsMenuItem;

		private UserControl _navigationBarPanel;

		#region BrariVanApplicationExplorer abstract overrides

		public override UserControl NavigationBarPanel
		{
			get
			{
				// Created once on first access, so the instance that InitializeCore hands to the
				// navigation bar is the same one DisposeCore disposes.
				if (_navigationBarPanel == null)
				{
					_navigationBarPanel = new TrainingNavigationBar(this);
				}
				return _navigationBarPanel;
			}
		}

		#endregion BrariVanApplicationExplorer abstract overrides

		#region Constructor

		internal TrainingExplorer(ApplicationModule module, CommandBarCollection commandBars)
			: base(module, commandBars)
		{
			HelpContextId = 8001;
		}

		#endregion Constructor

		#region BrariVanApplicationExplorer abstract overrides
		
		protected override void InitializeCore()
		{
			// Commands must be registered before any activation, because the menu setup in
			// ActivateCore indexes ExplorerCommandObservers by these same names.
			SetUpCommands();

			// Set up navigation bar
			MainNavigationBar navigationBar = (MainNavigationBar)CommandBars[CommandBarName.NavigationBar];
			// The navigation bar entry is looked up by this module's name, then the lazily built
			// panel is attached to it.
			NavigationBarItem = navigationBar[this.Module.Name];
			navigationBar.AddContainerControl(NavigationBarItem, NavigationBarPanel);
		}

		private void SetUpCommands()
		{
			// These commands are standard and defined in the training module
			SetupCommand("DeleteCourseEnrollment");
			SetupCommand("EmailUser");
			SetupCommand("NewCourse");
			SetupCommand("NewCourseEnrollment");
			SetupCommand("OpenCourse");
			SetupCommand("OpenCourseEnrollment");
			SetupCommand("OpenUserCourseHistory");
			SetupCommand("PrintCourseHistory");
			SetupCommand("SearchUsers");

			// This command is the report command defined in the admin module
			ReportingCommand selectReportCommand = (ReportingCommand)AdministrationAddIn.Instance.ReportingModule.Commands["SelectReport"];
			selectReportCommand.ApplicationWindow = this;
			CommandObserver selectReportCommandObserver = new CommandObserver(selectReportCommand);

			ExplorerCommands.Add(selectReportCommand);

			ExplorerCommandObservers.Add("SelectReport", selectReportCommandObserver);

			// If the browser has not been created yet, the selection test in EnableDisableCommands
			// is false, so the user commands start disabled and only SearchUsers is enabled.
			EnableDisableCommands();
		}

		protected override void ActivateCore()
		{
			// Menu and toolbar items are added on every activation and taken off again in
			// DeactivateCore.
			SetupFileMenuItems(true);
			SetupEditMenuItems(true);
			SetupToolsMenuItems(true);
			SetupViewMenuItems(true);
			SetupToolbarItems(true);

			// Create browser
			if (_trainingBrowser == null)
			{
				// Built after the View menu was set up, so on first activation the grid's view
				// items are absent until the View menu drop-down opens and rebuilds it.
				_trainingBrowser = new TrainingBrowsePanel(this);
				// Subscribed once, since the panel survives deactivation; DisposeCore removes the
				// handler.
				_trainingBrowser.TrainingSelectionChange += new EventHandler<EditableObjectSelectionChangeEventArgs>(_trainingBrowser_TrainingSelectionChange);
			}

			// Update commands to ensure they are properly enabled/disabled
			ExplorerCommands.ValidateCommandsState();
		}

		protected override void DeactivateCore()
		{
			SetupFileMenuItems(false);
			SetupEditMenuItems(false);
			SetupViewMenuItems(false);
			SetupToolsMenuItems(false);
			SetupToolbarItems(false);
		}

		protected override void CloseCore()
		{
			if (CommandBars != null)
			{
				// Closes the host form when there is one, then disposes this explorer in any case.
				CommandBars.ParentForm.Close();
			}
			Dispose();
		}

		protected override void DisposeCore()
		{
			// Base cleanup runs first, then each panel is disposed and its field cleared so later
			// null checks treat it as gone.
			base.DisposeCore();

			if (_searchToolStripPanel != null)
			{
				_searchToolStripPanel.Dispose();
				_searchToolStripPanel = null;
			}

			if (_standardToolStripPanel != null)
			{
				_standardToolStripPanel.Dispose();
				_standardToolStripPanel = null;
			}

			if (_navigationBarPanel != null)
			{
				_navigationBarPanel.Dispose();
				_navigationBarPanel = null;
			}

			if (_trainingBrowser != null)
			{
				// Removing with a new delegate works because delegate removal matches on target
				// and method, not instance.
				_trainingBrowser.TrainingSelectionChange -= new EventHandler<EditableObjectSelectionChangeEventArgs>(_trainingBrowser_TrainingSelectionChange);
				_trainingBrowser.Dispose();
				_trainingBrowser = null;
			}
		}
		
		public override UserControl BrowseControl
		{
			get { return _trainingBrowser; }
		}

		public override object BrowseGrid
		{
			// Reads through the browser, so it can be used only after ActivateCore has created it.
			get { return _trainingBrowser.TrainingGrid; }
		}

		public override EntityCollection Entities
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		public override EntityCollection SelectedEntities
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		public override ExplorerViewCollection Views
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		public void EnableDisableCommands()
		{
			// User-specific commands need exactly one selected row: with 0 or 2 rows the count
			// test fails and all four are disabled, while SearchUsers stays enabled regardless.
			bool userSelected = _trainingBrowser != null && _trainingBrowser.TrainingGrid.SelectedDataRowCount == 1;
			Module.Commands["OpenUserCourseHistory"].Enabled = userSelected;
            Module.Commands["PrintCourseHistory"].Enabled = userSelected;
            ExplorerCommands["SelectReport"].Enabled = userSelected;
            Module.Commands["EmailUser"].Enabled = userSelected;
            Module.Commands["SearchUsers"].Enabled = true;
		}

		public void RunCommand(string commandName)
		{
			// The event args carry the selected user from GetUser, which is null when no row is
			// selected.
			TrainingCommandExceutionEventArgs e = new TrainingCommandExceutionEventArgs(GetUser());
			ApplicationCommand command = ExplorerCommands[commandName];
			command.Execute(this, e);
		}

		/// <summary>
		/// This command will open a window to view/edit the User, through the OpenUserCourseHistory command provided by the training module.
		/// </summary>
		public void OpenUser()
		{
			Framework.WinForms.BrariVanGrid grid = _trainingBrowser.TrainingGrid;
			// Acts only with a selection and an enabled command; since Enabled needs exactly one
			// row, a two-row selection does nothing.
			if (grid.SelectedDataRowCount > 0)
			{
				// The as-cast yields null if the registered command is not an
				// OpenUserCourseHistoryCommand, and then nothing runs.
				OpenUserCourseHistoryCommand command = ExplorerCommands["OpenUserCourseHistory"] as OpenUserCourseHistoryCommand;

				if (command != null && command.Enabled)
				{
					command.User = GetUser();
					command.Execute(this);
				}
			}
		}

		#endregion BrariVanApplicationExplorer abstract overrides

		#region Member methods

		/// <summary>
		/// Binds the named module command to this window and stores its observer under the same
		/// name, which the menu setup methods later use to attach menu item observers.
		/// </summary>
		private ApplicationCommand SetupCommand(string commandName)
		{
			ApplicationCommand command = Module.Commands[commandName];
			command.ApplicationWindow = this;
			ExplorerCommands.Add(command);
			
			CommandObserver commandObserver = new CommandObserver(command);

			ExplorerCommandObservers.Add(commandName, commandObserver);

			return command;
		}

		private void SetupFileMenuItems(bool doAdd)
		{
			MainMenuBar mainMenu = (MainMenuBar)CommandBars[CommandBarName.MenuBar];
			MenuBarItem fileMenu = mainMenu["File"];

			if (doAdd)
			{
				// Positions 1, 2 and 3 place Open, a separator and Print Report in order; joining
				// the item's observer to the command's observer lets the item follow the command's
				// enabled state.
				MenuBarItem openCourseHistoryMenuItem = fileMenu.Add("File.Open", TrainingMenuBarKeys.OpenId, 1, Resources.Open_16x16);
				ExplorerCommandObservers["OpenUserCourseHistory"].Add(openCourseHistoryMenuItem.CommandObserver);
				openCourseHistoryMenuItem.Click += new EventHandler<ItemEventArgs>(openCourseHistoryMenuItem_Click);
				openCourseHistoryMenuItem.ShortcutKeys = Keys.O | Keys.Control;

				fileMenu.AddSeparator("OpenPrintSeparator", 2);
				
				MenuBarItem printReportMenuItem = fileMenu.Add("File.PrintReport", TrainingMenuBarKeys.PrintReportId, 3, Resources.print_course_history);
				ExplorerCommandObservers["SelectReport"].Add(printReportMenuItem.CommandObserver);
				// The Print Report item runs the SelectReport command through
				// selectReportMenuItem_Click.
				printReportMenuItem.Click += new EventHandler<ItemEventArgs>(selectReportMenuItem_Click);
			}
			else
			{
				// Removal mirrors the add path: detach observer, unhook the click, then remove the
				// item by key.
				MenuBarItem openCourseHistoryMenuItem = fileMenu["File.Open"];
				ExplorerCommandObservers["OpenUserCourseHistory"].Remove(openCourseHistoryMenuItem.CommandObserver);
				openCourseHistoryMenuItem.Click -= new EventHandler<ItemEventArgs>(openCourseHistoryMenuItem_Click);
				fileMenu.Remove("File.Open");

				fileMenu.Remove("OpenPrintSeparator");

				MenuBarItem printReportMenuItem = fileMenu["File.PrintReport"];
				ExplorerCommandObservers["SelectReport"].Remove(printReportMenuItem.CommandObserver);
				printReportMenuItem.Click -= new EventHandler<ItemEventArgs>(selectReportMenuItem_Click);
				fileMenu.Remove("File.PrintReport");
			}
		}

		private void SetupEditMenuItems(bool doAdd)
		{
			MainMenuBar mainMenu = (MainMenuBar)CommandBars[CommandBarName.MenuBar];
			MenuBarItem editMenu = mainMenu["Edit"];

			if (doAdd)
			{
                MenuBarItem emailUserMenuItem = editMenu.Add("Edit.EmailUser", TrainingMenuBarKeys.EmailUserId, 1, Resources.emailuser_16x16);
                ExplorerCommandObservers["EmailUser"].Add(emailUserMenuItem.CommandObserver);
                emailUserMenuItem.Click += new EventHandler<ItemEventArgs>(emailUserMenuItem_Click);
                // Ctrl+E triggers the same handler as clicking the item.
                emailUserMenuItem.ShortcutKeys = Keys.E | Keys.Control;
            }
			else
			{
                MenuBarItem emailUserMenuItem = editMenu["Edit.EmailUser"];
                ExplorerCommandObservers["EmailUser"].Remove(emailUserMenuItem.CommandObserver);
                emailUserMenuItem.Click -= new EventHandler<ItemEventArgs>(emailUserMenuItem_Click);
                editMenu.Remove("Edit.EmailUser");
            }
		}

		private void SetupViewMenuItems(bool doAdd)
		{
			MainMenuBar mainMenu = (MainMenuBar)CommandBars[CommandBarName.MenuBar];
			MenuBarItem viewMenu = mainMenu["View"];

			// The View menu is emptied and the handler removed on every call, so repeated rebuilds
			// on each drop-down opening never stack handlers or duplicate items, and deactivation
			// leaves the menu empty.
			viewMenu.Items.Clear();
			viewMenu.WindowsTag.DropDownItems.Clear();
			viewMenu.WindowsTag.DropDownOpening -= ViewMenu_DropDownOpening;

			if (doAdd)
			{
                if (_trainingBrowser != null)
                {
				    // Grid view items are added only once the browser exists.
				    viewMenu.WindowsTag.DropDownItems.AddRange(_trainingBrowser.TrainingGrid.ViewMenuItems);
                }

				viewMenu.AddSeparator("ViewToolbarsSeparator");
				_toolbarsMenuItem = viewMenu.Add("View.Toolbars", 534);
				_toolbarManager.BuildViewToolbarsMenu(_toolbarsMenuItem.WindowsTag);

				// Re-armed so each opening of the View menu rebuilds it, which picks up the grid's
				// view items after first activation.
				viewMenu.WindowsTag.DropDownOpening += ViewMenu_DropDownOpening;

				BrariVanForm owner = CommandBars.ParentForm as BrariVanForm;
				// Metadata and mnemonics are applied only when the host form is a BrariVanForm.
				if (owner != null)
				{
					owner.ApplyMetadata(_toolbarsMenuItem.WindowsTag, _toolbarsMenuItem.MetadataId);
					viewMenu.WindowsTag.AutomaticallyAssignReusableMnemonics(owner.AutomaticMnemonics);
				}
			}
		}

		private void SetupToolsMenuItems(bool doAdd)
		{
			MainMenuBar mainMenu = (MainMenuBar)CommandBars[CommandBarName.MenuBar];
			MenuBarItem toolsMenu = mainMenu["Tools"];

			if (doAdd)
			{
				toolsMenu.AddSeparator("SearchSeparator");

				MenuBarItem searchUsersMenuItem = toolsMenu.Add("Tools.Search", TrainingMenuBarKeys.SearchUsersId, Resources.search_16x16);
                ExplorerCommandObservers["SearchUsers"].Add(searchUsersMenuItem.CommandObserver);
                searchUsersMenuItem.Click += new EventHandler<ItemEventArgs>(searchTrainingMenuItem_Click);
                // Ctrl+F opens the user search dialog through searchTrainingMenuItem_Click.
                searchUsersMenuItem.ShortcutKeys = Keys.F | Keys.Control;
			}
			else
			{
				toolsMenu.Remove("SearchSeparator");

                MenuBarItem searchUsersMenuItem = toolsMenu["Tools.Search"];
                ExplorerCommandObservers["SearchUsers"].Remove(searchUsersMenuItem.CommandObserver);
                searchUsersMenuItem.Click -= new EventHandler<ItemEventArgs>(searchTrainingMenuItem_Click);
                toolsMenu.Remove("Tools.Search");
			}
		}

		private void SetupToolbarItems(bool doAdd)
		{
			if (doAdd)
			{
				// Both panels are created once and reused; deactivation only calls CleanUp on the
				// toolbar manager, leaving them for the next activation.
				if (_standardToolStripPanel == null)
				{
					_standardToolStripPanel = new TrainingExplorerStandardToolStripPanel(this);
				}

				if (_searchToolStripPanel == null)
				{
					_searchToolStripPanel = new BrariVanSearchToolStripPanel(SearchToolStripSettingsKey);
                    // The search strip starts on user search, matching the search dialog opened
                    // from the Tools menu.
                    _searchToolStripPanel.SelectedEntitySearchItem = BrariVan.Application.TechnicianClient.AddIn.Administration.AdministrationSearchItems.UserEntitySearchItem;
				}

				_toolbarManager.BuildToolbar(_standardToolStripPanel, _searchToolStripPanel);
			}
			else
			{
				_toolbarManager.CleanUp();
			}
		}
		public User GetUser()
		{
			User user = null;

            // With no selected row the method returns null without opening a session.
            if (_trainingBrowser.TrainingGrid.SelectedDataRowCount < 1)
            {
                return user;
            }
            else
            {
                // The UserId column must hold a boxed int, or this unboxing cast throws.
                int userId = (int) _trainingBrowser.TrainingGrid.SelectedDataRow["UserId"];

                // Each call opens its own session; the finally block closes it even if the service
                // call throws, after the using block has ended the connection.
                DBSession session = DBSession.OpenNew(TDE.Credentials);

                try
                {
                    using (session.Connect())
                    {
                        user = AdministrationAddIn.Instance.AdministrationModule.Service.GetUser(session, userId);
                    }
                }
                finally
                {
                    session.Close();
                }
            }

			return user;
		}
		#endregion Member methods

		#region Event handlers

		private void ViewMenu_DropDownOpening(object sender, EventArgs e)
		{
			// Rebuilds the View menu each time it opens so its contents match the current grid.
			SetupViewMenuItems(true);
		}

		private void _trainingBrowser_TrainingSelectionChange(object sender, EditableObjectSelectionChangeEventArgs e)
		{
			EnableDisableCommands();
		}

		private void openCourseHistoryMenuItem_Click(object sender, ItemEventArgs e)
		{
			OpenUser();
		}

		private void printCourseHistoryMenuItem_Click(object sender, ItemEventArgs e)
		{
			RunCommand("PrintCourseHistory");
		}

		private void selectReportMenuItem_Click(object sender, ItemEventArgs e)
		{
			ApplicationCommand command = ExplorerCommands["SelectReport"];

			// Runs SelectReport with no event args, unlike RunCommand, which passes the selected
			// user.
			command.Execute(null);
		}

		private void emailUserMenuItem_Click(object sender, ItemEventArgs e)
		{
			RunCommand("EmailUser");
		}

		private void searchTrainingMenuItem_Click(object sender, ItemEventArgs e)
		{
			try
			{
				ModuleSearchDialog dlg = new ModuleSearchDialog();
				dlg.EntitySearchItem = BrariVan.Application.TechnicianClient.AddIn.Administration.AdministrationSearchItems.UserEntitySearchItem;
				dlg.Show();
			}
			catch (Exception exc)
			{
                // Any failure creating or showing the dialog is rethrown as an
                // ApplicationErrorException with the SearchUsers error code, keeping the original
                // as the inner cause.
                throw new ApplicationErrorException(exc, BrariVan.Application.TechnicianClient.AddIn.Administration.AdministrationModuleErrorCode.SearchUsers);
			}
		}

		#endregion Event handlers
	}
}

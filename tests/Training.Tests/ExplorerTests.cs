/*
 * Tests of the training explorer's layout and command state in the main window: the users grid,
 * the module's menu items, toolbar and navigation bar, and which commands need exactly one
 * selected user. They also cover what leaving and re-entering the module does to the menus, and
 * how the grid reacts to user change events from the administration module. Each test works inside
 * Host.Run on windows from Ui.OpenExplorer, closing each one before its using block disposes it.
 * NavBar finds the training nav bar by name, and Items lists a top-level menu's drop-down item
 * names in order, so menu assertions check both presence and order.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Training;
using BrariVan.Core.BOM.Administration;
using DevExpress.XtraNavBar;
using Xunit;

namespace Training.Tests
{
    public class ExplorerTests : IDisposable
    {
        public void Dispose()
        {
            Ui.Clean();
        }

        private static NavBarControl NavBar(MainWindow window)
        {
            return Host.Find<NavBarControl>(window, "trainingBrowseNavBar");
        }

        private static string[] Items(MainWindow window, string menu)
        {
            // Looks the menu up by its item key and returns its item names in display order,
            // separators included.
            return ((ToolStripMenuItem)window.MainMenuStrip.Items[menu]).DropDownItems.Cast<ToolStripItem>().Select(i => i.Name).ToArray();
        }

        [Fact]
        public void ExplorerShowsUsersMenusToolbarsAndNavigation()
        {
            Host.Run(() =>
            {
                using (MainWindow window = Ui.OpenExplorer())
                {
                    DataGridView grid = Ui.Grid(window, "trainingGrid");
                    // The first four rows in grid order, read from each bound row's FullName
                    // field.
                    Assert.Equal(new[] { "Ada Brown", "Carl Dunn", "Eve Foster", "Gus Hale" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem)["FullName"]).Take(4));
                    // The password column is bound but must stay hidden.
                    Assert.False(grid.Columns["Password"].Visible);

                    Assert.Equal(new[] { "File.Open", "OpenPrintSeparator", "File.PrintReport", "File.Exit" }, Items(window, "File"));
                    Assert.Equal(new[] { "Edit.EmailUser" }, Items(window, "Edit"));
                    Assert.Equal(new[] { "Tools.AdministrationConsole", "SearchSeparator", "Tools.Search" }, Items(window, "Tools"));
                    Assert.Contains("View.Toolbars", Items(window, "View"));
                    // Search is reachable with Ctrl+F.
                    Assert.Equal(Keys.Control | Keys.F, ((ToolStripMenuItem)Ui.Menu(window, "Tools", "Tools.Search")).ShortcutKeys);
                    // Find searches all child controls, so Single also rules out a second copy of
                    // the module toolbar.
                    Assert.Single(window.Controls.Find("trainingToolStrip", true));

                    NavBarControl navBar = NavBar(window);
                    // The tasks group lists open, print and e-mail in that order.
                    Assert.Equal(new[] { "openNavBarItem", "printNavBarItem", "emailUserNavBarItem" }, navBar.Groups.Single(g => g.Name == "tasksNavBarGroup").ItemLinks.Select(l => l.Item.Name));
                    Assert.True(navBar.Groups.Single(g => g.Name == "seeAlsoNavBarGroup").Visible);
                    window.Close();
                }

                // A second window as a non-administrator holding only the view right, for whom the
                // see-also group must be hidden.
                using (Host.ActAs(false, "ViewTraining"))
                using (MainWindow window = Ui.OpenExplorer())
                {
                    Assert.False(NavBar(window).Groups.Single(g => g.Name == "seeAlsoNavBarGroup").Visible);
                    window.Close();
                }
            });
        }

        [Fact]
        public void OpenPrintAndEmailNeedExactlyOneSelectedUserAndSearchAlwaysWorks()
        {
            Host.Run(() =>
            {
                using (MainWindow window = Ui.OpenExplorer())
                {
                    DataGridView grid = Ui.Grid(window, "trainingGrid");
                    ToolStrip toolbar = Host.Find<ToolStrip>(window, "trainingToolStrip");
                    NavBarControl navBar = NavBar(window);
                    // Every place a single-user command appears (menu, toolbar, nav bar and grid
                    // context menu), each for open, print and e-mail. They are held as functions,
                    // so each check reads the state after the current selection.
                    Func<bool>[] userItems =
                    {
                        () => Ui.Menu(window, "File", "File.Open").Enabled,
                        () => Ui.Menu(window, "File", "File.PrintReport").Enabled,
                        () => Ui.Menu(window, "Edit", "Edit.EmailUser").Enabled,
                        () => toolbar.Items["openToolStripButton"].Enabled,
                        () => toolbar.Items["printToolStripButton"].Enabled,
                        () => toolbar.Items["emailUserToolStripButton"].Enabled,
                        () => navBar.Items.Single(i => i.Name == "openNavBarItem").Enabled,
                        () => navBar.Items.Single(i => i.Name == "printNavBarItem").Enabled,
                        () => navBar.Items.Single(i => i.Name == "emailUserNavBarItem").Enabled,
                        () => grid.ContextMenuStrip.Items["openToolStripMenuItem"].Enabled,
                        () => grid.ContextMenuStrip.Items["printToolStripMenuItem"].Enabled,
                        () => grid.ContextMenuStrip.Items["emailUserToolStripMenuItem"].Enabled,
                    };

                    // No selection, one user, two users, then another single user; the last case
                    // shows the items are enabled again after a multiple selection.
                    foreach (int[] selection in new[] { new int[0], new[] { 2 }, new[] { 1, 3 }, new[] { 4 } })
                    {
                        Ui.Select(grid, selection);
                        // Each item must be enabled exactly when one row is selected.
                        Assert.All(userItems, enabled => Assert.Equal(selection.Length == 1, enabled()));
                        // Search needs no selected user.
                        Assert.True(Ui.Menu(window, "Tools", "Tools.Search").Enabled);
                    }
                    window.Close();
                }
            });
        }

        [Fact]
        public void LeavingTheModuleRemovesItsItemsAndComingBackAddsThemOnce()
        {
            Host.Run(() =>
            {
                using (MainWindow window = Ui.OpenExplorer())
                {
                    // Selecting no module must strip the training items, leaving only the window's
                    // own File and Tools entries, and must remove the training toolbar.
                    window.SelectModule(null);
                    Assert.Equal(new[] { "File.Exit" }, Items(window, "File"));
                    Assert.Empty(Items(window, "Edit"));
                    Assert.Empty(Items(window, "View"));
                    Assert.Equal(new[] { "Tools.AdministrationConsole" }, Items(window, "Tools"));
                    Assert.Empty(window.Controls.Find("trainingToolStrip", true));

                    window.SelectModule(TrainingAddIn.Instance.TrainingModule);
                    ToolStripMenuItem view = (ToolStripMenuItem)window.MainMenuStrip.Items["View"];
                    // The View menu is dropped down and hidden once before the counts, and must
                    // still hold a single Toolbars entry afterwards.
                    view.ShowDropDown();
                    view.HideDropDown();
                    Assert.Equal(new[] { "File.Open", "OpenPrintSeparator", "File.PrintReport", "File.Exit" }, Items(window, "File"));
                    Assert.Equal(new[] { "Edit.EmailUser" }, Items(window, "Edit"));
                    Assert.Equal(new[] { "Tools.AdministrationConsole", "SearchSeparator", "Tools.Search" }, Items(window, "Tools"));
                    // Assert.Single with a value checks that there is one item and that it is
                    // View.Toolbars.
                    Assert.Single(Items(window, "View"), "View.Toolbars");
                    // The Toolbars submenu must hold two entries after coming back, not extra
                    // copies left from the first visit.
                    Assert.Equal(2, ((ToolStripMenuItem)Ui.Menu(window, "View", "View.Toolbars")).DropDownItems.Count);
                    Assert.Single(window.Controls.Find("trainingToolStrip", true));
                    window.Close();
                }
            });
        }

        [Fact]
        public void OpenShowsTheSelectedUsersCourseHistoryTab()
        {
            Host.Run(() =>
            {
                using (MainWindow window = Ui.OpenExplorer())
                {
                    DataGridView grid = Ui.Grid(window, "trainingGrid");
                    Action[] paths =
                    {
                        () => Ui.Menu(window, "File", "File.Open").PerformClick(),
                        () => NavBar(window).Items.Single(i => i.Name == "openNavBarItem").PerformClick(),
                    };
                    foreach (Action open in paths)
                    {
                        // Reselected before each route, so both routes open the same user.
                        Ui.Select(grid, 2);
                        string title = null, tab = null;
                        Host.When<UserDialog>(d =>
                        {
                            title = d.Text;
                            // The selected tab is read before cancelling; the dialog's title is
                            // expected to be the user's full name.
                            tab = d.Controls.OfType<TabControl>().Single().SelectedTab.Name;
                            Drive.Click(d, "cancelButton");
                        });
                        open();
                        Assert.Equal("Carl Dunn", title);
                        Assert.Equal("courseHistoryTab", tab);
                    }
                    window.Close();
                }
            });
        }

        [Fact]
        public void UserEditedInAdministrationKeepsTheSelectionAndUserDeletedLeavesTheGridAndSelection()
        {
            Host.Run(() =>
            {
                Ui.User(201);
                using (MainWindow window = Ui.OpenExplorer())
                {
                    DataGridView grid = Ui.Grid(window, "trainingGrid");
                    Ui.Select(grid, 201);
                    // The user object is taken before the rename, so the event below carries the
                    // old object while the database holds the new name.
                    User user = ((TrainingExplorer)window.Explorer).GetUser();
                    Host.Sql("UPDATE tiuser SET FullName = 'Renamed User' WHERE UserId = 201");

                    // Raised directly on the administration module's events; the grid must reload
                    // the row and keep it selected.
                    AdministrationAddIn.Instance.AdministrationModule.Events.OnUserChange(this, user, EditableObjectChangeType.Edit);

                    // The single selected row now shows the new name from the database.
                    Assert.Equal("Renamed User", ((DataRowView)grid.SelectedRows.Cast<DataGridViewRow>().Single().DataBoundItem)["FullName"]);
                    Ui.Clean();

                    // A delete event for the same user must drop its row, clear the selection and
                    // disable the single-user commands.
                    AdministrationAddIn.Instance.AdministrationModule.Events.OnUserChange(this, user, EditableObjectChangeType.Delete);

                    Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => Convert.ToInt32(((DataRowView)r.DataBoundItem)["UserId"]) == 201);
                    Assert.Empty(grid.SelectedRows);
                    Assert.False(Ui.Menu(window, "File", "File.Open").Enabled);
                    window.Close();
                }
            });
        }
    }
}

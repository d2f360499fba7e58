/*
 * Tests of the commands the training explorer offers in the main window: e-mailing the selected
 * user, printing a report, searching users, the see-also links into the administration console,
 * and behaviour after the explorer closes. InExplorer shows a main window on the training module
 * inside Host.Run, runs the test's action and closes the window in a finally block, so a failed
 * assertion still closes it. Mail empties the outbox folder under Host.DatabaseFolder, expects the
 * "E-mail" message box, runs the send and returns the one .eml file written. Dispose removes test
 * courses and enrollments and restores the full name of user 2, which one test changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
    public class ExplorerCommandTests : IDisposable
    {
        public void Dispose()
        {
            Drive.Clean();
            // Undoes the rename made in the enrollment test, so later tests see user 2 with the
            // name the grid, search and report checks expect.
            Host.Sql("UPDATE tiuser SET FullName = 'Carl Dunn' WHERE UserId = 2");
        }

        /// <summary>
        /// Shows the main window on the Training module for the action, then closes it.
        /// </summary>
        private static void InExplorer(Action<MainWindow> action)
        {
            Host.Run(() =>
            {
                MainWindow window = new MainWindow();
                try
                {
                    window.Show();
                    // Selecting the training module before the action puts its grid, menus and nav
                    // bar into the window.
                    window.SelectModule(TrainingAddIn.Instance.TrainingModule);
                    action(window);
                }
                finally
                {
                    window.Close();
                }
            });
        }

        private static NavBarItem Link(MainWindow window, string name)
        {
            return Host.Find<NavBarControl>(window, "trainingBrowseNavBar").Items.Single(i => i.Name == name);
        }

        private static string Mail(Action send)
        {
            string outbox = Path.Combine(Host.DatabaseFolder, "outbox");
            if (Directory.Exists(outbox))
            {
                // The outbox is removed first, so the single .eml file read afterwards can only
                // come from this send.
                Directory.Delete(outbox, true);
            }
            // Set up before the send, since the message box appears while the send runs; the
            // assertion then requires that the box was shown.
            Func<bool> told = Drive.Expect("E-mail");
            send();
            Assert.True(told());
            // Single fails if the send wrote no file or more than one.
            return File.ReadAllText(Directory.GetFiles(outbox, "*.eml").Single());
        }

        [Fact]
        public void EmailUserWritesAMessageToTheSelectedUserAndABlankOneWithoutAnAddress()
        {
            List<string> mails = new List<string>();
            InExplorer(window =>
            {
                Drive.Select(Drive.Grid(window), "UserId", 1);
                // The Edit menu item and the nav bar link are both tried, one for each selected
                // user.
                mails.Add(Mail(() => Drive.Press(window, "Edit.EmailUser")));
                Drive.Select(Drive.Grid(window), "UserId", 3);
                mails.Add(Mail(() => Link(window, "emailUserNavBarItem").PerformClick()));
            });

            Assert.Contains("To: \"Ada Brown\" <ada.brown@example.com>\r\n", mails[0]);
            // User 3's message is expected to carry no To header, which is the blank message
            // written when no address is available.
            Assert.DoesNotContain("To:", mails[1]);
        }

        [Fact]
        public void PrintReportShowsTheSelectedUsersRow()
        {
            string report = null;
            InExplorer(window =>
            {
                Drive.Select(Drive.Grid(window), "UserId", 2);
                // The report form is recognised by its caption; its text is read and the form
                // closed during the print command.
                Host.When(f => f.Text == "Report", f =>
                {
                    report = Host.Find<TextBox>(f, "reportTextBox").Text;
                    f.Close();
                });
                Drive.Press(window, "File.PrintReport");
            });

            Assert.Contains("Carl Dunn", report);
            Assert.Contains("carl.dunn@example.com", report);
            // Only the selected user's row may appear in the report.
            Assert.DoesNotContain("Ada Brown", report);
        }

        [Fact]
        public void SearchListsTheUsersWhoseNameHoldsTheTypedText()
        {
            List<string> found = new List<string>();
            // Opens the search dialog with the given action, then types the text and searches
            // unless typed is null, and returns the found full names joined by commas. The dialog
            // is closed in finally, so a failure does not leave it open.
            Func<Action, string, string> search = (open, typed) =>
            {
                open();
                // The dialog is looked up among the open forms after open returns, so each route
                // is expected to show it without blocking.
                ModuleSearchDialog dialog = Application.OpenForms.OfType<ModuleSearchDialog>().Single();
                try
                {
                    if (typed != null)
                    {
                        Host.Find<TextBox>(dialog, "nameTextBox").Text = typed;
                        Drive.Click(dialog, "searchButton");
                    }
                    return string.Join(",", Drive.Column(Host.Find<DataGridView>(dialog, "resultsGrid"), "FullName"));
                }
                finally
                {
                    dialog.Close();
                }
            };
            InExplorer(window =>
            {
                // Three routes in: the Tools menu item, the module's SearchUsers command, and the
                // toolbar button. The third passes null because the text typed into the toolbar
                // search box is expected to carry into the search.
                found.Add(search(() => Drive.Press(window, "Tools.Search"), "dun"));
                found.Add(search(() => TrainingAddIn.Instance.TrainingModule.Commands["SearchUsers"].Execute(window), "ADA"));
                Drive.Item(window, "searchTextBox").Text = "fost";
                found.Add(search(() => Drive.Press(window, "searchButton"), null));
            });

            // Matching ignores case: "dun", "ADA" and "fost" each find one user.
            Assert.Equal(new[] { "Carl Dunn", "Ada Brown", "Eve Foster" }, found);
        }

        [Fact]
        public void SeeAlsoLinksOpenTheConsoleAtCoursesAndAtUsers()
        {
            List<string> panels = new List<string>();
            InExplorer(window =>
            {
                foreach (string link in new[] { "coursesNavBarItem", "usersNavBarItem" })
                {
                    // Registered before each click; the handler records the panel the console
                    // opened at and closes the console.
                    Host.When<AdministrationConsole>(console =>
                    {
                        panels.Add(console.CurrentPanel.PanelName);
                        console.Close();
                    });
                    Link(window, link).PerformClick();
                }
            });

            Assert.Equal(new[] { "CoursesBaseDataConfigurationPanel", "UserBaseDataConfigurationPanel" }, panels);
        }

        [Fact]
        public void ClosedExplorerReleasesItsBrowserAndIgnoresLaterUserChanges()
        {
            Control browser = null;
            DialogResult result = DialogResult.None;
            // Only keeps the browse control; the window is closed by the time InExplorer returns.
            InExplorer(window => browser = window.Explorer.BrowseControl);
            Host.Run(() =>
            {
                // A user dialog opened after the explorer closed is accepted; its user change must
                // not reach the closed explorer, and the dialog is expected to end with OK.
                Host.When<UserDialog>(dialog => Drive.Click(dialog, "acceptButton"));
                using (UserDialog dialog = new UserDialog(new User { Id = 4, FullName = "Gus Hale" }))
                {
                    result = dialog.ShowDialog();
                }
            });

            Assert.True(browser.IsDisposed);
            Assert.Equal(DialogResult.OK, result);
        }

        [Fact]
        public void EnrollmentRemovalRaisesItsEventsAndUserDialogOkRefreshesTheBrowseGrid()
        {
            Host.Sql("INSERT INTO COURSE (Id, Name) VALUES (160, 'B Sixteen')");
            // Enrollment 160 ties course 160 to user 2, the user selected below.
            Host.Sql("INSERT INTO TRAIHIST (Id, CourseId, UserId, IsCompleted) VALUES (160, 160, 2, 0)");
            List<EditableObjectChangeType> changes = new List<EditableObjectChangeType>();
            // Records the change type of each enrollment change event; removal is expected to
            // raise Delete and then Deleted.
            EventHandler<CourseEnrollmentChangeEventArgs> record = (sender, e) => changes.Add(e.EditableObjectChangeType);
            TrainingAddIn.Instance.TrainingModule.Events.CourseEnrollmentChange += record;
            string[] names = null;
            try
            {
                InExplorer(window =>
                {
                    Drive.Select(Drive.Grid(window), "UserId", 2);
                    // Renamed in the database behind the grid, so the name seen after the dialog's
                    // OK shows that the grid was reloaded.
                    Host.Sql("UPDATE tiuser SET FullName = 'Carl Dunne' WHERE UserId = 2");
                    Host.When<UserDialog>(dialog =>
                    {
                        Drive.Select(Drive.Grid(dialog), "Name", "B Sixteen");
                        // The removal confirmation is answered Yes.
                        Drive.Expect("Remove Course Enrollment", DialogResult.Yes);
                        Drive.Click(dialog, "removeButton");
                        Drive.Click(dialog, "acceptButton");
                    });
                    // Opens the selected user's dialog, which the handler above answers.
                    Drive.Press(window, "openToolStripButton");
                    names = Drive.Column(Drive.Grid(window), "FullName").ToArray();
                });
            }
            finally
            {
                TrainingAddIn.Instance.TrainingModule.Events.CourseEnrollmentChange -= record;
            }

            Assert.Contains("Carl Dunne", names);
            Assert.Equal(new[] { "Delete", "Deleted" }, changes.Select(c => c.ToString()));
            // The enrollment row itself is gone from the table.
            Assert.Null(Drive.Value("SELECT Id FROM TRAIHIST WHERE Id = 160"));
        }
    }
}

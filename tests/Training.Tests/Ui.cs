/*
 * Seeding helpers write rows straight through Host.Sql, and Enrolled reads back what a dialog
 * saved. Dialog helpers register Host.When handlers before the click or command that shows a modal
 * form, because showing it blocks the UI thread until the form closes. The UI helpers must run
 * inside Host.Run. Clean removes enrollments first, then courses and users.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Training;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;
using BrariVan.Application.Framework.AOM;

namespace Training.Tests
{
    /// <summary>
    /// What tests-a's tests do as a user would, and their rows (ids 200-299, removed after each test).
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// The window is shown before the module is selected and is returned so the caller can
        /// close it.
        /// </summary>
        public static MainWindow OpenExplorer()
        {
            MainWindow window = new MainWindow();
            window.Show();
            window.SelectModule(TrainingAddIn.Instance.TrainingModule);
            return window;
        }

        /// <summary>
        /// Single throws if the named BrariVanGrid holds no DataGridView or more than one.
        /// </summary>
        public static DataGridView Grid(Control parent, string name)
        {
            return Host.Find<BrariVanGrid>(parent, name).Controls.OfType<DataGridView>().Single();
        }

        public static void Select(DataGridView grid, params int[] ids)
        {
            // The selection is cleared first so only the listed ids end up selected. For example,
            // Select(grid, 201) on rows 200 and 201 selects just 201.
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                DataRowView item = row.DataBoundItem as DataRowView;
                CourseEnrollment enrollment = row.DataBoundItem as CourseEnrollment;
                // Rows bound to a DataRowView take their id from the first column, and the others
                // are read as CourseEnrollment.
                row.Selected = ids.Contains(item != null ? Convert.ToInt32(item[0]) : enrollment.Id);
            }
        }

        public static string[] Names(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => ((CourseEnrollment)r.DataBoundItem).Name).ToArray();
        }

        public static ToolStripItem Menu(MainWindow window, string menu, string key)
        {
            return ((ToolStripMenuItem)window.MainMenuStrip.Items[menu]).DropDownItems[key];
        }

        /// <summary>
        /// Opens the user's course history as the explorer does and runs the handler on the dialog.
        /// </summary>
        public static void OpenHistory(int userId, Action<UserDialog> handle)
        {
            // The command is fetched by key and given its User before Execute. The session only
            // loads that user and is closed before the dialog appears.
            OpenUserCourseHistoryCommand command = (OpenUserCourseHistoryCommand)TrainingAddIn.Instance.TrainingModule.Commands["OpenUserCourseHistory"];
            using (DBSession session = DBSession.OpenNew(TDE.Credentials).Connect())
            {
                command.User = AdministrationAddIn.Instance.AdministrationModule.Service.GetUser(session, userId);
            }
            Host.When(handle);
            command.Execute(null);
        }

        /// <summary>
        /// Add, pick the course in the list, OK in the enrollment dialog.
        /// </summary>
        public static void Add(UserDialog dialog, int courseId)
        {
            // Both one-shot handlers are queued before addButton is clicked. The listing handler
            // fires first, and its accept then shows the enrollment dialog for the second handler.
            Host.When<CourseListingDialog>(list =>
            {
                Select(Grid(list, "courseGrid"), courseId);
                Drive.Click(list, "acceptButton");
            });
            Host.When<CourseEnrollmentDialog>(d => Drive.Click(d, "acceptButton"));
            Drive.Click(dialog, "addButton");
        }

        public static void User(int id)
        {
            Host.Sql("INSERT INTO tiuser (UserId, FullName) VALUES (@p0, @p1)", id, "User " + id);
        }

        public static void Course(int id)
        {
            Host.Sql("INSERT INTO COURSE (Id, Name, CourseStartDate) VALUES (@p0, @p1, @p2)", id, "Course " + id, new DateTime(2030, 1, 1));
        }

        public static void Enroll(int id, int courseId, int userId)
        {
            // The day is id % 28 + 1, so it stays between 1 and 28. For example, id 230 gives 230
            // % 28 = 6, which is 7 January 2030.
            Host.Sql("INSERT INTO TRAIHIST (Id, CourseId, UserId, CourseStartDate) VALUES (@p0, @p1, @p2, @p3)", id, courseId, userId, new DateTime(2030, 1, id % 28 + 1));
        }

        public static int[] Enrolled(int userId)
        {
            // Ordered by CourseId so tests can compare the result with a sorted array.
            return Host.Sql("SELECT CourseId FROM TRAIHIST WHERE UserId = @p0 ORDER BY CourseId", userId).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray();
        }

        public static void Clean()
        {
            // Enrollments go first and match on either user or course, which also clears rows that
            // tie a test user to other courses.
            Host.Sql("DELETE FROM TRAIHIST WHERE UserId BETWEEN 200 AND 299 OR CourseId BETWEEN 200 AND 299");
            Host.Sql("DELETE FROM COURSE WHERE Id BETWEEN 200 AND 299");
            Host.Sql("DELETE FROM tiuser WHERE UserId BETWEEN 200 AND 299");
        }
    }
}

/*
 * These xUnit tests drive the user dialog's course history grid through the Ui, Drive and Host
 * helpers and check what the grid shows and what reaches the TRAIHIST table. Each test seeds
 * users, courses and enrollments, then runs the dialog work inside Host.Run. Grid contents are
 * captured into locals there, and the asserts run once the dialog has closed. The private helpers
 * combine the shared steps of selecting a row, answering the remove prompt, simulating keys,
 * completing an enrollment and reading a saved row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Training;
using BrariVan.Core.BOM.Training;
using Xunit;

namespace Training.Tests
{
    public class CourseHistoryTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so Ui.Clean runs
        /// after every test.
        /// </summary>
        public void Dispose()
        {
            Ui.Clean();
        }

        private static DataGridView History(Form dialog)
        {
            return Ui.Grid(dialog, "courseHistoryGrid");
        }

        /// <summary>
        /// The answer to the prompt titled "Remove Course Enrollment" is registered before the
        /// click, so it is ready when the click raises that prompt.
        /// </summary>
        private static void Remove(UserDialog dialog, int enrollmentId, DialogResult answer)
        {
            Ui.Select(History(dialog), enrollmentId);
            Drive.Expect("Remove Course Enrollment", answer);
            Drive.Click(dialog, "removeButton");
        }

        private static void Press(DataGridView grid, int enrollmentId, Keys key)
        {
            Ui.Select(grid, enrollmentId);
            // OnKeyDown is protected on Control, so reflection calls it directly on the grid to
            // simulate a key without real keyboard focus.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new KeyEventArgs(key) });
        }

        private static void Complete(UserDialog dialog, int enrollmentId)
        {
            // The handler for the next CourseEnrollmentDialog is registered before Enter is
            // pressed on the selected row, which is the key expected to open that dialog. It ticks
            // completed, sets the start date to 2031-02-03 and accepts.
            Host.When<CourseEnrollmentDialog>(d =>
            {
                Host.Find<CheckBox>(d, "completedCheckBox").Checked = true;
                Host.Find<BrariVanLabeledDateTimePicker>(d, "startDateTimePicker").EditValue = new DateTime(2031, 2, 3);
                Drive.Click(d, "acceptButton");
            });
            Press(History(dialog), enrollmentId, Keys.Enter);
        }

        private static object[] Row(int userId, int courseId)
        {
            // This takes the first row for the user and course pair, and ItemArray follows the
            // SELECT order, so index 0 is IsCompleted and index 1 is CourseStartDate.
            return Host.Sql("SELECT IsCompleted, CourseStartDate FROM TRAIHIST WHERE UserId = @p0 AND CourseId = @p1", userId, courseId).Rows[0].ItemArray;
        }

        [Fact]
        public void HistoryListsTheUsersEnrollmentsAndNoneShowsAnEmptyList()
        {
            Ui.User(201);
            Ui.User(202);
            Ui.Course(201);
            Ui.Course(202);
            Ui.Enroll(201, 202, 201);
            Ui.Enroll(202, 201, 201);
            Ui.Enroll(203, 201, 202);
            // These are captured inside Host.Run and asserted only after it returns.
            string[] listed = null, none = null;
            Host.Run(() =>
            {
                Ui.OpenHistory(201, d => { listed = Ui.Names(History(d)); Drive.Click(d, "cancelButton"); });
                // User 202's rows are deleted straight from the table between the two openings, so
                // the second dialog loads an empty history.
                Host.Sql("DELETE FROM TRAIHIST WHERE UserId = 202");
                Ui.OpenHistory(202, d => { none = Ui.Names(History(d)); Drive.Click(d, "cancelButton"); });
            });
            // The expected order matches the seeding order for user 201, where enrollment 201
            // (Course 202) comes before enrollment 202 (Course 201).
            Assert.Equal(new[] { "Course 202", "Course 201" }, listed);
            Assert.Empty(none);
        }

        [Fact]
        public void AddedEnrollmentIsListedAndSavedWithTheUserDialog()
        {
            Ui.User(211);
            Ui.Course(211);
            string[] listed = null;
            Host.Run(() => Ui.OpenHistory(211, d =>
            {
                Ui.Add(d, 211);
                listed = Ui.Names(History(d));
                Drive.Click(d, "acceptButton");
            }));
            Assert.Equal(new[] { "Course 211" }, listed);
            Assert.Equal(new[] { 211 }, Ui.Enrolled(211));
        }

        [Fact]
        public void RemoveAsksFirstAndNoKeepsTheEnrollment()
        {
            Ui.User(231);
            Ui.Course(231);
            Ui.Course(232);
            Ui.Enroll(231, 231, 231);
            Ui.Enroll(232, 232, 231);
            string[] afterNo = null, afterYes = null;
            Host.Run(() => Ui.OpenHistory(231, d =>
            {
                // Answering No must leave both rows listed.
                Remove(d, 231, DialogResult.No);
                afterNo = Ui.Names(History(d));
                // Press does not register a prompt answer, so Yes is expected here before Delete
                // is pressed on enrollment 232.
                Drive.Expect("Remove Course Enrollment", DialogResult.Yes);
                Press(History(d), 232, Keys.Delete);
                afterYes = Ui.Names(History(d));
                Drive.Click(d, "acceptButton");
            }));
            Assert.Equal(new[] { "Course 231", "Course 232" }, afterNo);
            Assert.Equal(new[] { "Course 231" }, afterYes);
            Assert.Equal(new[] { 231 }, Ui.Enrolled(231));
        }

        [Fact]
        public void EditedEnrollmentIsSavedWithTheUserDialog()
        {
            Ui.User(241);
            Ui.Course(241);
            Ui.Enroll(241, 241, 241);
            Host.Run(() => Ui.OpenHistory(241, d =>
            {
                Complete(d, 241);
                Drive.Click(d, "acceptButton");
            }));
            // Only the date part is compared, and Convert.ToBoolean normalizes whatever type the
            // provider returns for IsCompleted.
            Assert.Equal(new object[] { true, new DateTime(2031, 2, 3) }, Row(241, 241).Select(v => v is DateTime ? (object)((DateTime)v).Date : Convert.ToBoolean(v)));
        }

        [Fact]
        public void OkWritesEveryChangeCancelWritesNoneAndReopeningShowsWhatWasSaved()
        {
            Ui.User(251);
            Ui.Course(251);
            Ui.Course(252);
            Ui.Course(253);
            Ui.Enroll(251, 251, 251);
            Ui.Enroll(252, 252, 251);
            // The same three edits are applied, and then the dialog is closed with the given
            // button, so cancel and accept can be compared on identical changes.
            Action<UserDialog, string> change = (d, button) =>
            {
                Ui.Add(d, 253);
                Remove(d, 251, DialogResult.Yes);
                Complete(d, 252);
                Drive.Click(d, button);
            };
            int[] afterCancel = null;
            string[] reopened = null;
            bool completedShown = false;
            Host.Run(() =>
            {
                Ui.OpenHistory(251, d => change(d, "cancelButton"));
                afterCancel = Ui.Enrolled(251);
                // After cancel, course 252 must still be stored as not completed.
                Assert.False(Convert.ToBoolean(Row(251, 252)[0]));
                Ui.OpenHistory(251, d => change(d, "acceptButton"));
                Ui.OpenHistory(251, d =>
                {
                    reopened = Ui.Names(History(d));
                    // This reads the bound IsCompleted cell so that the completion saved by accept
                    // is seen again on reopening.
                    completedShown = History(d).Rows.Cast<DataGridViewRow>().Any(r => (bool)r.Cells["IsCompleted"].Value);
                    Drive.Click(d, "cancelButton");
                });
            });
            Assert.Equal(new[] { 251, 252 }, afterCancel);
            Assert.Equal(new[] { 252, 253 }, Ui.Enrolled(251));
            // The names are sorted because this test does not pin the grid order.
            Assert.Equal(new[] { "Course 252", "Course 253" }, reopened.OrderBy(n => n));
            Assert.True(completedShown);
        }

        [Fact]
        public void OkRaisesCreatedForEachAddedAndDeletedForEachRemovedEnrollment()
        {
            Ui.User(261);
            Ui.Course(261);
            Ui.Course(262);
            List<string> events = new List<string>();
            EventHandler<CourseEnrollmentChangeEventArgs> record = (s, e) =>
            {
                // Only Created and Deleted are recorded, and other change types are ignored.
                if (e.EditableObjectChangeType == EditableObjectChangeType.Created || e.EditableObjectChangeType == EditableObjectChangeType.Deleted)
                {
                    events.Add(e.EditableObjectChangeType + " " + e.CourseEnrollment.Name);
                }
            };
            // Handlers are attached to the add-in's shared module events.
            TrainingModuleEvents moduleEvents = TrainingAddIn.Instance.TrainingModule.Events;
            moduleEvents.CourseEnrollmentChange += record;
            try
            {
                Host.Run(() =>
                {
                    Ui.OpenHistory(261, d => { Ui.Add(d, 261); Drive.Click(d, "acceptButton"); });
                    // The list is checked and cleared between the two openings, so each save's
                    // events are asserted separately.
                    Assert.Equal(new[] { "Created Course 261" }, events);
                    events.Clear();
                    Ui.OpenHistory(261, d =>
                    {
                        Ui.Add(d, 262);
                        // The enrollment for course 261 was created by the first opening, so its
                        // id is read from the bound row's CourseEnrollment instead of being known
                        // in advance.
                        Remove(d, History(d).Rows.Cast<DataGridViewRow>().Select(r => (CourseEnrollment)r.DataBoundItem).Single(c => c.Name == "Course 261").Id, DialogResult.Yes);
                        Drive.Click(d, "acceptButton");
                    });
                });
            }
            finally
            {
                // The handler is removed in finally, so later tests do not record into this list
                // even when an assert fails.
                moduleEvents.CourseEnrollmentChange -= record;
            }
            Assert.Equal(new[] { "Created Course 262", "Deleted Course 261" }, events);
        }

        [Fact]
        public void WithoutAdministratorRightsTheDialogIsReadOnlyAndThePageSavesTheEnrollment()
        {
            Ui.User(271);
            Ui.Course(271);
            bool readOnly = false;
            // The using scope limits the changed identity to this one Host.Run.
            using (Host.ActAs(false, "ViewTraining,ModifyTraining"))
            {
                Host.Run(() => Ui.OpenHistory(271, d =>
                {
                    readOnly = d.ReadOnly;
                    Ui.Add(d, 271);
                    Drive.Click(d, "acceptButton");
                }));
            }
            // Even though the dialog reported read-only, the added enrollment is still expected to
            // be stored.
            Assert.True(readOnly);
            Assert.Equal(new[] { 271 }, Ui.Enrolled(271));
        }
    }
}

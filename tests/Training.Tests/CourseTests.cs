/*
 * xUnit tests that drive the training course screens through their real forms: the course dialog,
 * the course listing reached from a user dialog, and the courses panel of the administration
 * console. Each test seeds rows with Host.Sql where it needs them and registers Host.When handlers
 * for the forms it expects. Only then does it show the first form, and the code after each click
 * runs once the forms that click opened have been closed. Results are gathered into locals inside
 * Host.Run and asserted after it returns. Every course made here has an id from 100 to 199 or a
 * name starting "B ", which is what Drive.Clean deletes after each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Training;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using Xunit;

namespace Training.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it, so the cleanup runs
    /// even when an assertion has failed.
    /// </summary>
    public class CourseTests : IDisposable
    {
        /// <summary>
        /// Error text the name box is expected to carry when a course name is refused as a
        /// duplicate.
        /// </summary>
        private const string NameInUse = "A course with this name already exists.";

        public void Dispose()
        {
            // Enrollments are deleted before courses, because the enrollments are found through
            // the courses that the second statement removes.
            Drive.Clean();
        }

        [Fact]
        public void NewCourseFromTheCourseListIsSavedAndEnrolled()
        {
            TrainingCourse listed = null;
            // The handlers nest in the order the forms open: the user dialog's add button leads to
            // the course listing, whose new button leads to the course dialog and then the
            // enrollment dialog. Each handler is registered before the click or ShowDialog that
            // brings its form up.
            Host.Run(() =>
            {
                Host.When<UserDialog>(user =>
                {
                    Host.When<CourseListingDialog>(list =>
                    {
                        Host.When<CourseDialog>(course =>
                        {
                            Drive.Box(course, "nameTextBox").Text = "B Six";
                            Drive.Click(course, "acceptButton");
                        });
                        Host.When<CourseEnrollmentDialog>(enrollment => Drive.Click(enrollment, "acceptButton"));
                        Drive.Click(list, "newButton");
                        // Read after the new button's click has returned, so it is the course the
                        // listing holds once the new course was saved and enrolled.
                        listed = list.Course;
                    });
                    Drive.Click(user, "addButton");
                    // Accepting the user dialog comes last, after the listing has closed; the
                    // database check below expects the enrollment row for user 4 to exist by then.
                    Drive.Click(user, "acceptButton");
                });
                // PageToOpenName starts the dialog on the course history tab.
                using (UserDialog dialog = new UserDialog(new User { Id = 4, FullName = "Gus Hale" }) { PageToOpenName = "courseHistoryTab" })
                {
                    dialog.ShowDialog();
                }
            });

            Assert.Equal("B Six", listed.Name);
            // The join checks both that an enrollment for user 4 exists and that it points at the
            // very course the listing reported; listed.Id is bound to @p0 through Drive.Value's
            // parameters.
            Assert.Equal("B Six", Drive.Value("SELECT c.Name FROM TRAIHIST h JOIN COURSE c ON c.Id = h.CourseId WHERE h.UserId = 4 AND c.Id = @p0", listed.Id));
        }

        [Fact]
        public void ConsoleShowsTheTrainingPageAndTheCoursesGridOnceOnEachLoad()
        {
            // Course 190 at location 2 gives the grid a known row whose Location cell is checked
            // on each load.
            Host.Sql("INSERT INTO COURSE (Id, Name, LocationId) VALUES (190, 'B Nine', 2)");
            List<string> seen = new List<string>();
            Host.Run(() =>
            {
                // Two loads show that opening the console again yields the same landing page and
                // still one tree node of each name, not duplicates added on reload.
                for (int load = 0; load < 2; load++)
                {
                    // A distinct name per load, "B Nine 0" then "B Nine 1", so the count on the
                    // second load sees only that load's new course.
                    string created = "B Nine " + load;
                    Host.When<AdministrationConsole>(console =>
                    {
                        // Single fails the test if the console holds more than one tree view.
                        TreeView tree = Drive.All(console).OfType<TreeView>().Single();
                        Control landing = console.CurrentPanel.Control;
                        // One string per load: the landing page's title, description and usage
                        // labels, the text of its courses link, then how many nodes of each panel
                        // name the whole tree holds. Find with true searches every level, so a
                        // duplicated node turns a count into 2.
                        seen.Add(string.Join("|", Host.Find<Label>(landing, "titleLabel").Text, Host.Find<Label>(landing, "descriptionLabel").Text,
                            Host.Find<Label>(landing, "usageLabel").Text, Host.Find<LinkLabel>(landing, "CoursesBaseDataConfigurationPanel").Text,
                            tree.Nodes.Find("TrainingBaseDataPanel", true).Length, tree.Nodes.Find("CoursesBaseDataConfigurationPanel", true).Length));

                        // Selecting the courses node switches CurrentPanel, so the panel is read
                        // again only after this assignment.
                        tree.SelectedNode = tree.Nodes.Find("CoursesBaseDataConfigurationPanel", true)[0];
                        Control courses = console.CurrentPanel.Control;
                        DataGridView grid = Drive.Grid(courses);
                        Drive.Select(grid, "Name", "B Nine");
                        // The Location column shows the location by name; the seeded LocationId 2
                        // is expected to read "Branch Office".
                        seen.Add(Convert.ToString(grid.SelectedRows[0].Cells["Location"].Value));
                        Host.When<CourseDialog>(dialog =>
                        {
                            Drive.Box(dialog, "nameTextBox").Text = created;
                            Drive.Click(dialog, "acceptButton");
                        });
                        Drive.Click(courses, "newButton");
                        // Exactly one row with the new name shows that the grid was refreshed
                        // after the dialog closed and lists the course once.
                        seen.Add(Drive.Column(grid, "Name").Count(n => n == created).ToString());
                        console.Close();
                    });
                    // The console handler is registered before this call, and the console opens at
                    // the training base data panel, which is the landing page read above.
                    Drive.OpenConsole("TrainingBaseDataPanel");
                }
            });

            string landingPage = "Training|Training base data: the courses users can be enrolled in.|Select Courses to add, open or delete courses.|Courses|1|1";
            // The same three entries twice, one group per load.
            Assert.Equal(new[] { landingPage, "Branch Office", "1", landingPage, "Branch Office", "1" }, seen);
        }

        [Fact]
        public void CourseDialogShowsAndSavesEveryFieldAndCancelWritesNothing()
        {
            // Course 120 has every field the dialog shows filled, each with a value the assertions
            // can tell apart.
            Host.Sql("INSERT INTO COURSE (Id, Name, Type, Cost, CourseStartDate, ScheduleComment, Description, InstructorName, LocationId, " +
                "ContactName, ContactPhone, ContactPhoneExtension, ContactFax) VALUES (120, 'B Ten', 'Workshop', 12.5, '2026-03-02 09:30:00', " +
                "'Mornings', 'Basics', 'helpdesk', 2, 'Ann Lee', '555-0100', '12', '555-0199')");
            // The order of these box names lines up index by index with the typed values below and
            // with the first nine columns of the SELECT after the run.
            string[] boxes = { "nameTextBox", "phoneTextBox", "extTextBox", "faxTextBox", "typeTextBox", "courseFeeTextBox", "scheduleTextBox", "contactTextBox", "commentsMemo" };
            List<string> shown = new List<string>();
            List<EditableObjectChangeType> changes = new List<EditableObjectChangeType>();
            // Records the change type of each course change event; exactly one Modify is expected
            // across both dialog passes.
            EventHandler<TrainingCourseChangeEventArgs> record = (sender, e) => changes.Add(e.EditableObjectChangeType);
            // Instance is static, so the handler is removed in the finally block; otherwise it
            // would stay attached and record events from later tests.
            TrainingAddIn.Instance.TrainingModule.Events.TrainingCourseChange += record;
            try
            {
                Host.Run(() =>
                {
                    Host.When<CourseDialog>(dialog =>
                    {
                        BrariVanLabeledComboBox location = Host.Find<BrariVanLabeledComboBox>(dialog, "locationComboBox");
                        BrariVanLabeledComboBox instructor = Host.Find<BrariVanLabeledComboBox>(dialog, "instructorComboBox");
                        BrariVanLabeledDateTimePicker date = Host.Find<BrariVanLabeledDateTimePicker>(dialog, "dateDateTimePicker");
                        // shown collects the nine box texts, then location, instructor and date as
                        // strings, then every instructor choice in list order, giving the fifteen
                        // expected entries.
                        shown.AddRange(boxes.Select(b => Drive.Box(dialog, b).Text));
                        shown.AddRange(new[] { location.SelectedItem, instructor.SelectedItem, date.EditValue }.Select(Convert.ToString));
                        shown.AddRange(((IEnumerable)instructor.DataSource).Cast<object>().Select(Convert.ToString));

                        // The fee is typed in the current culture's currency format, the same C2
                        // form in which the box is expected to show the seeded 12.5.
                        string[] values = { "B Ten Two", "555-0200", "34", "555-0299", "Seminar", 45m.ToString("C2"), "Evenings", "Bo Ray", "Advanced" };
                        for (int i = 0; i < boxes.Length; i++)
                        {
                            Drive.Box(dialog, boxes[i]).Text = values[i];
                        }
                        // The location is taken from the combo's own data source by name, so the
                        // selection is an item the combo holds; it is expected to be stored as
                        // LocationId 1.
                        location.SelectedItem = ((IEnumerable)location.DataSource).Cast<LocationInfo>().Single(l => l.Name == "Head Office");
                        // A new TechnicianInfo for admin is set rather than an item taken from the
                        // list; the saved InstructorName is expected to be admin.
                        instructor.SelectedItem = new TechnicianInfo("admin");
                        date.EditValue = new DateTime(2026, 4, 5, 10, 0, 0);
                        Drive.Click(dialog, "acceptButton");
                    });
                    // The course is loaded from the database through Drive.Course, so the dialog
                    // shows the seeded row, and the handler above answers it.
                    using (CourseDialog dialog = new CourseDialog(Drive.Course(120), EditableObjectChangeType.Modify))
                    {
                        dialog.ShowDialog();
                    }

                    // Second pass: the name is changed and the dialog cancelled; the row checked
                    // after the run must still hold the first pass's values.
                    Host.When<CourseDialog>(dialog =>
                    {
                        Drive.Box(dialog, "nameTextBox").Text = "B Not Saved";
                        Drive.Click(dialog, "cancelButton");
                    });
                    using (CourseDialog dialog = new CourseDialog(Drive.Course(120), EditableObjectChangeType.Modify))
                    {
                        dialog.ShowDialog();
                    }
                });
            }
            finally
            {
                TrainingAddIn.Instance.TrainingModule.Events.TrainingCourseChange -= record;
            }

            Assert.Equal(new[] { "B Ten", "555-0100", "12", "555-0199", "Workshop", 12.5m.ToString("C2"), "Mornings", "Ann Lee", "Basics",
                "Branch Office", "helpdesk", new DateTime(2026, 3, 2, 9, 30, 0).ToString(), "admin", "guest", "helpdesk" }, shown);
            DataRow row = Host.Sql("SELECT Name, ContactPhone, ContactPhoneExtension, ContactFax, Type, Cost, ScheduleComment, ContactName, Description, " +
                "LocationId, InstructorName, CourseStartDate FROM COURSE WHERE Id = 120").Rows[0];
            // Cost may come back as decimal or double, so it is formatted with "0.##" before
            // joining, 45 becoming "45"; only the first eleven columns are joined, and the start
            // date is compared on its own.
            Assert.Equal("B Ten Two|555-0200|34|555-0299|Seminar|45|Evenings|Bo Ray|Advanced|1|admin",
                string.Join("|", row.ItemArray.Take(11).Select(v => v is decimal || v is double ? Convert.ToDecimal(v).ToString("0.##") : Convert.ToString(v))));
            Assert.Equal(new DateTime(2026, 4, 5, 10, 0, 0), Convert.ToDateTime(row["CourseStartDate"]));
            // Assert.Single fails if the cancelled pass raised a change event as well.
            Assert.Equal(EditableObjectChangeType.Modify, Assert.Single(changes));
        }

        [Fact]
        public void CourseDialogShowsTheCoursesOwnLocationWhenItIsNoLongerListed()
        {
            object shown = null;
            Host.Run(() =>
            {
                Host.When<CourseDialog>(dialog =>
                {
                    // Read before cancelling, while the dialog still holds the course's values.
                    shown = Host.Find<BrariVanLabeledComboBox>(dialog, "locationComboBox").SelectedItem;
                    Drive.Click(dialog, "cancelButton");
                });
                // Built in memory and never saved; its location is not one the location combo is
                // expected to list.
                TrainingCourse course = new TrainingCourse { Name = "B Far", Location = new LocationInfo(9, "Closed Office") };
                using (CourseDialog dialog = new CourseDialog(course, EditableObjectChangeType.Modify))
                {
                    dialog.ShowDialog();
                }
            });

            // The combo must show the course's own location rather than no selection or one of the
            // listed locations.
            Assert.Equal(new LocationInfo(9, "Closed Office"), shown);
        }

        [Fact]
        public void CourseDialogIsReadOnlyOnlyForNonAdministrators()
        {
            List<bool> readOnly = new List<bool>();
            Host.Run(() =>
            {
                // One pass as an administrator, one as a non-administrator; both hold the view and
                // modify rights, so only the administrator flag differs.
                foreach (bool administrator in new[] { true, false })
                {
                    using (Host.ActAs(administrator, "ViewTraining,ModifyTraining"))
                    {
                        Host.When<CourseDialog>(dialog =>
                        {
                            // Distinct reduces every labeled control to the ReadOnly values found.
                            // One value per pass keeps the list at two entries, so a dialog with
                            // mixed states adds an entry and fails the assertion.
                            readOnly.AddRange(Drive.All(dialog).OfType<BrariVanLabeledControl>().Select(c => c.ReadOnly).Distinct());
                            Drive.Click(dialog, "cancelButton");
                        });
                        using (CourseDialog dialog = new CourseDialog(new TrainingCourse { Name = "B Viewed" }, EditableObjectChangeType.Modify))
                        {
                            dialog.ShowDialog();
                        }
                    }
                }
            });

            // Editable for the administrator, read-only for the other user.
            Assert.Equal(new[] { false, true }, readOnly);
        }

        [Fact]
        public void CoursesPanelOpensTheSelectedCourseAndReportsOneDeletedMeanwhile()
        {
            Host.Sql("INSERT INTO COURSE (Id, Name) VALUES (110, 'B Eleven')");
            string opened = null;
            Func<bool> notInList = null;
            bool dialogForDeleted = false;
            Host.Run(() =>
            {
                Host.When<AdministrationConsole>(console =>
                {
                    // The console was opened at the courses panel, so CurrentPanel is that panel.
                    Control panel = console.CurrentPanel.Control;
                    Drive.Select(Drive.Grid(panel), "Name", "B Eleven");
                    Host.When<CourseDialog>(dialog =>
                    {
                        opened = Drive.Box(dialog, "nameTextBox").Text;
                        Drive.Click(dialog, "cancelButton");
                    });
                    // First open, while the course still exists: the dialog shows its name and is
                    // cancelled.
                    Drive.Click(panel, "openButton");

                    // Re-selected after the first dialog closed, so the row is current before its
                    // course is deleted.
                    Drive.Select(Drive.Grid(panel), "Name", "B Eleven");
                    // Deleted straight from the table, so the grid still lists a course that no
                    // longer exists.
                    Host.Sql("DELETE FROM COURSE WHERE Id = 110");
                    bool watching = true;
                    // A catch-all handler for any course dialog, limited by watching to the second
                    // click; a dialog seen there is recorded and closed.
                    Host.When(f => watching && f is CourseDialog, f => { dialogForDeleted = true; f.Close(); });
                    // Drive.Expect answers the next message box captioned "Course" with OK;
                    // notInList reports whether that box appeared.
                    notInList = Drive.Expect("Course");
                    Drive.Click(panel, "openButton");
                    watching = false;
                    console.Close();
                });
                Drive.OpenConsole("CoursesBaseDataConfigurationPanel");
            });

            Assert.Equal("B Eleven", opened);
            Assert.True(notInList());
            // No course dialog may open for the deleted course; the message box is shown instead.
            Assert.False(dialogForDeleted);
        }

        [Fact]
        public void DuplicateCourseNameIsRefusedAtTheNameBoxUnlessOnlyTheCourseItselfHasIt()
        {
            // Course 132's name carries a leading space, so it matches course 131's name only once
            // the names are trimmed.
            Host.Sql("INSERT INTO COURSE (Id, Name) VALUES (130, 'B Dup'), (131, 'B Twin'), (132, ' B Twin')");
            List<string> results = new List<string>();
            Host.Run(() =>
            {
                // Shows a course dialog for the given course and change type, types the name and
                // accepts, then records the dialog result and the name box's error text.
                Action<TrainingCourse, EditableObjectChangeType, string> save = (course, changeType, name) =>
                {
                    Host.When<CourseDialog>(dialog =>
                    {
                        Drive.Box(dialog, "nameTextBox").Text = name;
                        Drive.Click(dialog, "acceptButton");
                        // DialogResult is read straight after accept: None means the dialog stayed
                        // open and the error text tells why, while after OK the error text is
                        // empty.
                        results.Add(dialog.DialogResult + ":" + Drive.Box(dialog, "nameTextBox").ErrorText);
                        if (dialog.DialogResult != DialogResult.OK)
                        {
                            // A refused dialog stays open, so it is cancelled to let ShowDialog
                            // return.
                            Drive.Click(dialog, "cancelButton");
                        }
                    });
                    using (CourseDialog dialog = new CourseDialog(course, changeType))
                    {
                        dialog.ShowDialog();
                    }
                };
                // A new course named " B Dup " is refused: the surrounding spaces do not make it a
                // different name from course 130.
                save(new TrainingCourse(), EditableObjectChangeType.New, " B Dup ");
                // Course 130 keeping its own name is accepted, since no other course has that
                // name.
                save(Drive.Course(130), EditableObjectChangeType.Modify, "B Dup");
                // Course 131 keeping its name is refused, because course 132 has the same name
                // once trimmed.
                save(Drive.Course(131), EditableObjectChangeType.Modify, "B Twin");
            });

            Assert.Equal(new[] { "None:" + NameInUse, "OK:", "None:" + NameInUse }, results);
            // Still three rows: the refused new course was not inserted and no name was changed.
            Assert.Equal(3, Convert.ToInt32(Drive.Value("SELECT COUNT(*) FROM COURSE WHERE TRIM(Name) IN ('B Dup', 'B Twin')")));
        }

        [Fact]
        public void CourseInUseIsLockedAndAnUnusedCourseIsDeleted()
        {
            Host.Sql("INSERT INTO COURSE (Id, Name) VALUES (140, 'B Used'), (141, 'B Unused')");
            // An enrollment referencing course 140 puts that course in use; the enrollment's id is
            // in the range Drive.Clean removes.
            Host.Sql("INSERT INTO TRAIHIST (Id, CourseId, UserId, IsCompleted) VALUES (140, 140, 1, 0)");
            Func<bool> locked = null;
            string[] listed = null;
            Host.Run(() =>
            {
                Host.When<AdministrationConsole>(console =>
                {
                    Control panel = console.CurrentPanel.Control;
                    Drive.Select(Drive.Grid(panel), "Name", "B Used");
                    // Set up before the click, since the message box appears during it.
                    locked = Drive.Expect("Item In Use");
                    Drive.Click(panel, "deleteButton");
                    Drive.Select(Drive.Grid(panel), "Name", "B Unused");
                    Drive.Click(panel, "deleteButton");
                    // Only "B " names are kept, so other courses in the grid do not affect the
                    // check.
                    listed = Drive.Column(Drive.Grid(panel), "Name").Where(n => n.StartsWith("B ")).ToArray();
                    console.Close();
                });
                Drive.OpenConsole("CoursesBaseDataConfigurationPanel");
            });

            Assert.True(locked());
            // The used course stays listed and the unused one is gone from the grid.
            Assert.Equal(new[] { "B Used" }, listed);
            // group_concat joins the names still in the table for both ids; only "B Used" may be
            // left.
            Assert.Equal("B Used", Drive.Value("SELECT group_concat(Name) FROM COURSE WHERE Id IN (140, 141)"));
        }
    }
}

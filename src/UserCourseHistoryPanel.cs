/*
 * Provides an editor page that shows a user's course enrollments in a grid, with Add and Remove
 * buttons and double-click or Enter to open a row. BindPanelToData fetches the shared enrollment
 * commands from the training module, and PostBindPanelToData then builds the grid, which loads the
 * enrollments lazily through the CourseEnrollments property. Add, remove and open each set a
 * command's session and target, run it, and treat a cancel in the event args as failure. Save
 * diffs the current list against a snapshot taken at load and raises CourseEnrollmentChanged
 * events for what was added or removed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Business.Training;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region UserCourseHistoryPanel

    public partial class UserCourseHistoryPanel : BrariVanPanel, IEditorPage
    {
        #region Class Member Declarations

        /// <summary>
        /// Returned by PageName to identify this tab.
        /// </summary>
        private string CourseHistoryTabName = "courseHistoryTab";

        private const string CourseEnrollmentIdFieldName = "Id";

        /// <summary>
        /// A user with this id gets no query; an empty list is used instead.
        /// </summary>
        private const int ZeroUserId = 0;

        /// <summary>
        /// Name of the placeholder enrollment added when a user has none; SetUpGrid looks for a
        /// single entry with this name and removes it.
        /// </summary>
        private const string UndefinedCourseEnrollmentIdentifier = "Undefined Course Enrollment"; 

        /// <summary>
        /// Key into the add-in localizer for the tab caption, read by LocalizedPageName.
        /// </summary>
        private const int CourseHistoryTabCaptionId = 3428;

        private const int CourseHistoryTabPositionIndex = 4;

        private const string IsCompletedColumnName = "IsCompleted";

        private const string CourseStartDateColumnName = "CourseStartDate";

        private BrariVanForm _parentForm;

        private User _user;

        /// <summary>
        /// Set by add, remove and a successful open; cleared only by Save.
        /// </summary>
        private bool _isDirty = false;

        /// <summary>
        /// Links the delete and new commands to the Remove and Add buttons; created in
        /// SetUpCommands and disposed in Dispose(bool).
        /// </summary>
        private CommandObserverCollection _commandObservers;

        /// <summary>
        /// The three commands are shared objects from the module's command collection, reconfigured
        /// with session and target right before each Execute.
        /// </summary>
        private DeleteCourseEnrollmentCommand _deleteCommand;

        private NewCourseEnrollmentCommand _createCommand;

        private OpenCourseEnrollmentCommand _editCommand;

        /// <summary>
        /// Null until the CourseEnrollments property first loads it.
        /// </summary>
        private CourseEnrollmentCollection _courseEnrollments;

        private CourseEnrollmentCollection _startingSetOfCourseEnrollments;

        /// <summary>
        /// Read once in SetUpCommands; Save commits the session only when this is true.
        /// </summary>
        private bool _isAuthorizedToModifyTraining;

        #endregion

        #region Constructors / Initializers / Finalizers

        /// <summary>
        /// Used by the UserControl property; no parent form is stored on this path.
        /// </summary>
        public UserCourseHistoryPanel()
        {
            InitializeComponent();
        }

        public UserCourseHistoryPanel(BrariVanForm parentForm)
            : base(parentForm)
        {
            _parentForm = parentForm;
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Hides the base Dispose rather than overriding it, so this cleanup runs only when called
        /// on a reference typed as UserCourseHistoryPanel; the command observers are released by
        /// Dispose(bool), which base.Dispose runs.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();

            if (_deleteCommand != null)
            {
                _deleteCommand.Dispose();
                _deleteCommand = null;
            }

            if (_editCommand != null)
            {
                _editCommand.Dispose();
                _editCommand = null;
            }

            if (_createCommand != null)
            {
                _createCommand.Dispose();
                _createCommand = null;
            }

            if (courseHistoryGrid != null)
            {
                courseHistoryGrid.Dispose();
                courseHistoryGrid = null;
            }
        }

        /// <summary>
        /// Commands are fetched after the base binding; SetUpGrid reads _deleteCommand, so they
        /// must exist before it runs.
        /// </summary>
        protected override void BindPanelToData()
        {
            base.BindPanelToData();
            
            SetUpCommands();
        }

        #region Command Handling

        private void SetUpCommands()
        {
            _commandObservers = new CommandObserverCollection();

            // The cast assumes the registered command has this exact type; a missing or different
            // command fails here.
            _deleteCommand = (DeleteCourseEnrollmentCommand)TrainingAddIn.Instance.TrainingModule.Commands[TrainingModuleCommandName.DeleteCourseEnrollment];
            _commandObservers.Add(_deleteCommand, removeButton);

            _createCommand = (NewCourseEnrollmentCommand)TrainingAddIn.Instance.TrainingModule.Commands[TrainingModuleCommandName.NewCourseEnrollment];
            _commandObservers.Add(_createCommand, addButton);

            // The open command gets no button, so it is not observed; double-click and Enter reach
            // it.
            _editCommand = (OpenCourseEnrollmentCommand)TrainingAddIn.Instance.TrainingModule.Commands[TrainingModuleCommandName.OpenCourseEnrollment];
            
            _isAuthorizedToModifyTraining = TDE.Security.IsAuthorizedForExecution(TrainingSecurableOperations.ModifyTraining);
        }

        #endregion

        protected override void PostBindPanelToData()
        {
            SetUpGrid();
        }

        /// <summary>
        /// Reading this property triggers the database load on first use.
        /// </summary>
        private CourseEnrollmentCollection CourseEnrollments
        {
            get
            {
                if (_courseEnrollments == null)
                {
                    RetrieveCourseEnrollmentsForUser();
                }

                return _courseEnrollments;
            }
        }
        
        /// <summary>
        /// Continues only when the dialog returns OK with a non-null course and the create command
        /// is not cancelled; only then is the list changed.
        /// </summary>
        private void AddCourseEnrollment()
        {
            CourseEnrollment newCourseEnrollment = null;

            TrainingCourse selectedCourse = null;
            using (CourseListingDialog dlg = new CourseListingDialog())
            {
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    selectedCourse = dlg.Course;
                }
            }

            if (selectedCourse != null)
            {
                newCourseEnrollment = CreateCourseEnrollment(selectedCourse, _user);
                if (newCourseEnrollment != null)
                {
                    CourseEnrollments.Add(newCourseEnrollment);

                    _isDirty = true;
                    // Unlike remove and open, adding also marks the parent form dirty.
                    ParentBrariVanForm.IsDirty = true;
                }
            }
        }

        private CourseEnrollment CreateCourseEnrollment(TrainingCourse trainingCourse, User user)
        {
            CourseEnrollment courseEnrollment = null;

            // A cancel written into e by the command means no entity is taken and null is
            // returned.
            CommandExecutionEventArgs e = new CommandExecutionEventArgs(_createCommand.Name);

            _createCommand.DbSession = ParentDBSession;
            _createCommand.TrainingCourse = trainingCourse;
            _createCommand.User = user;

            _createCommand.Execute(this, e);
            if (!e.Cancel)
            {
                courseEnrollment = (CourseEnrollment)_createCommand.NewEntity;
            }

            return courseEnrollment;
        }

        /// <summary>
        /// Deletes with confirmation; the enrollment leaves the in-memory list only when the
        /// command is not cancelled.
        /// </summary>
        private void DeleteSelectedCourseEnrollment()
        {
            CourseEnrollment courseEnrollmentToDelete = GetSelectedCourseEnrollment();
            bool deleteSuccessful = DeleteCourseEnrollment(courseEnrollmentToDelete, true);
            if (deleteSuccessful)
            {
                CourseEnrollments.Remove(courseEnrollmentToDelete);

                _isDirty = true;
            }
        }

        private bool DeleteCourseEnrollment(CourseEnrollment courseEnrollment, bool isConfirmationRequired)
        {
            _deleteCommand.CourseToDelete = courseEnrollment;
            _deleteCommand.DbSession = ParentBrariVanForm.DBSession;
            _deleteCommand.IsConfirmationRequired = isConfirmationRequired;

            CommandExecutionEventArgs commandExecutionEventArgs = new CommandExecutionEventArgs(TrainingModuleCommandName.DeleteCourseEnrollment);
            _deleteCommand.Execute(this, commandExecutionEventArgs);

            // True unless the command cancelled, e.g. when the user declines the confirmation.
            bool saveSuccessful = !commandExecutionEventArgs.Cancel;

            return saveSuccessful;
        }

        /// <summary>
        /// A successful open marks the page dirty, since the enrollment may have been edited.
        /// </summary>
        private void OpenSelectedCourseEnrollment()
        {
            CourseEnrollment courseEnrollmentToOpen = GetSelectedCourseEnrollment();

            bool openSuccessful = OpenCourseEnrollment(courseEnrollmentToOpen);

            if (openSuccessful)
            {
                _isDirty = true;
            }
        }

        private bool OpenCourseEnrollment(CourseEnrollment courseEnrollment)
        {
            _editCommand.DbSession = ParentBrariVanForm.DBSession;
            _editCommand.CourseEnrollment = courseEnrollment;

            CommandExecutionEventArgs commandExecutionEventArgs = new CommandExecutionEventArgs(TrainingModuleCommandName.OpenCourseEnrollment);
            _editCommand.Execute(this, commandExecutionEventArgs);

            bool saveSuccessful = !commandExecutionEventArgs.Cancel;

            return saveSuccessful;
        }

        private void SetUpGrid()
        {
            using (new WaitCursor())
            {
                courseHistoryGrid.InitializeGrid(TDE.Credentials, CourseEnrollments);

                // Example: a user with no enrollments gets one placeholder, so the grid is
                // initialized with one row; both lists are then emptied and the grid refreshed
                // with null.
                if (CourseEnrollments.Count == 1 && CourseEnrollments[0].Name == UndefinedCourseEnrollmentIdentifier)
                {
                    CourseEnrollments.Clear();
                    // Clearing the snapshot too keeps the placeholder from being reported as
                    // deleted when Save diffs the lists.
                    _startingSetOfCourseEnrollments.Clear();
                    courseHistoryGrid.RefreshData(null);
                }

                SetControlsEnabledAndDisabled();
            }
        }

        private void SetControlsEnabledAndDisabled()
        {
            // Delete is enabled only while a data row is active; create is always enabled, and the
            // open command's state is left as it is.
            bool itemIsSelected = courseHistoryGrid.IsDataRowActive;

            _deleteCommand.Enabled = itemIsSelected;
            _createCommand.Enabled = true;
        }

        private void RetrieveCourseEnrollmentsForUser()
        {
            if (!(_user == null) && !(_user.Id == ZeroUserId))
            {
                DBSession dbSession = ParentBrariVanForm.DBSession;

                // The connected session from Connect is disposed as soon as the query returns.
                using (dbSession = dbSession.Connect())
                {
                    _courseEnrollments = TrainingAddIn.Instance.TrainingModule.Service.FindCourseEnrollments(dbSession, _user);
                }
            }

            else
            {
                _courseEnrollments = new CourseEnrollmentCollection();
            }

            // A user with no stored enrollments, or with no id, ends up here with a one-item list
            // holding only the placeholder.
            if (_courseEnrollments.Count == 0)
            {
                CourseEnrollment emptyCourse = new CourseEnrollment();
                emptyCourse.Name = UndefinedCourseEnrollmentIdentifier;

                _courseEnrollments.Add(emptyCourse);
            }

            // Snapshot of the loaded list, taken after the placeholder is added (SetUpGrid strips it from both);
            // NotifyAddInOfCourseEnrollmentChanges diffs against it to find added and removed
            // enrollments.
            _startingSetOfCourseEnrollments = new CourseEnrollmentCollection();
            foreach (CourseEnrollment enrollment in _courseEnrollments)
            {
                _startingSetOfCourseEnrollments.Add(enrollment);
            }
        }

        private CourseEnrollment GetSelectedCourseEnrollment()
        {
            // The cast assumes the grid rows are CourseEnrollment objects, as bound in SetUpGrid.
            CourseEnrollment courseEnrollment = (CourseEnrollment)courseHistoryGrid.SelectedRow;

            return courseEnrollment;
        }

        #region Event Handling

        private void addButton_Click(object sender, EventArgs e)
        {
            AddCourseEnrollment();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            DeleteSelectedCourseEnrollment();
        }

        private void courseHistoryGrid_DoubleClick(object sender, EventArgs e)
        {
            OpenSelectedCourseEnrollment();
        }

        private void courseHistoryGrid_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    // Each key acts only when its command is enabled; Handled stops the grid from
                    // also processing the key.
                    if (_deleteCommand.Enabled)
                    {
                        e.Handled = true;
                        DeleteSelectedCourseEnrollment();
                    }
                    break;
                case Keys.Return:
                    if (_editCommand.Enabled)
                    {
                        e.Handled = true;
                        OpenSelectedCourseEnrollment();
                    }
                    break;
                default:
                    break;
            }
        }

        private void courseHistoryGrid_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetControlsEnabledAndDisabled();
        }

        #endregion

        #region IEditorPage Members

        public object EntityObject
        {
            get { return _user; }
            // The as-cast makes any non-User value store null, which later yields an empty list.
            set { _user = value as User; }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
        }

        public string LocalizedPageName
        {
            get
            {
                string localizedPageName = TrainingAddIn.Instance.Localizer[CourseHistoryTabCaptionId];

                return localizedPageName;
            }
        }

        public string PageName
        {
            get { return CourseHistoryTabName; }
        }

        public int PositionIndex
        {
            get { return CourseHistoryTabPositionIndex; }
        }

        /// <summary>
        /// Commits only when the form is read-only and the user may modify training; the change
        /// events and the clearing of the dirty flag happen in every case.
        /// </summary>
        public void Save(DBSession dbSession)
        {
            if (ParentBrariVanForm.ReadOnly && _isAuthorizedToModifyTraining)
            {
                dbSession.SaveChanges();
            }

            NotifyAddInOfCourseEnrollmentChanges();

            _isDirty = false;
        }

        /// <summary>
        /// Example: snapshot {A, B} and current {B, C} give Created for C and Deleted for A; B is
        /// unchanged and raises nothing. All Created events come before any Deleted ones.
        /// </summary>
        private void NotifyAddInOfCourseEnrollmentChanges()
        {
            // create a collection of all the courses that have been added, and
            // create a collection of all the course that have been deleted
            CourseEnrollmentCollection coursesBeingAdded     = new CourseEnrollmentCollection();
            CourseEnrollmentCollection coursesBeingDeleted   = new CourseEnrollmentCollection();

            foreach (CourseEnrollment enrollment in CourseEnrollments)
            {
                if (!_startingSetOfCourseEnrollments.Contains(enrollment))
                {
                    coursesBeingAdded.Add(enrollment);
                }
            }

            foreach (CourseEnrollment enrollment in _startingSetOfCourseEnrollments)
            {
                if (!CourseEnrollments.Contains(enrollment))
                {
                    coursesBeingDeleted.Add(enrollment);
                }
            }

            // notify the system that these objects have changed
            foreach (CourseEnrollment enrollment in coursesBeingAdded)
            {
                TrainingAddIn.Instance.TrainingModule.Events.CourseEnrollmentChanged(this, new CourseEnrollmentChangeEventArgs(enrollment, EditableObjectChangeType.Created));
            }

            foreach (CourseEnrollment enrollment in coursesBeingDeleted)
            {
                TrainingAddIn.Instance.TrainingModule.Events.CourseEnrollmentChanged(this, new CourseEnrollmentChangeEventArgs(enrollment, EditableObjectChangeType.Deleted));
            }
        }

        /// <summary>
        /// Each access builds a new panel with the parameterless constructor, which has no parent
        /// form, and passes it the same user object.
        /// </summary>
        public UserControl UserControl
        {
            get
            {
                UserCourseHistoryPanel userCourseHistoryPanel = new UserCourseHistoryPanel();
                userCourseHistoryPanel.EntityObject = EntityObject;

                return userCourseHistoryPanel;
            }
        }

        #endregion
    }

    #endregion
}

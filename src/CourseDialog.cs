using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrariVan.Core.BOM;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Localization;
using BrariVan.Core.Security;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Business.Administration;
using BrariVan.Utility.Common;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    /// <summary>
    /// Dialog used to create and edit a training course.
    /// </summary>
    public partial class CourseDialog : BrariVanDialog, ILocationAndDepartmentHandler
    {
        #region Private Fields

        private TrainingCourse _course;
        private LocationInfoCollection _locations;
        private TechnicianInfoCollection _technicians;
        private TechnicianInfo _technician;

        #endregion Private Fields

        #region Static Fields

        /// <summary>
        /// Message id reported when the course name is already used by another course.
        /// </summary>
        private static readonly int CourseNameNotUniqueErrorMessageId = 3256;

        #endregion Static Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the technician instance represeting the instructor of this course.
        /// </summary>
        /// <value>The technician.</value>
        public TechnicianInfo Technician
        {
            get { return _technician; }
            set { _technician = value; }
        }

        /// <summary>
        /// Gets the training course associated with this dialog.
        /// </summary>
        /// <value>The training course.</value>
        public TrainingCourse Course
        {
            get { return _course; }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CourseDialog"/> class.
        /// </summary>
        /// <param name="editableObject">The editable object.</param>
        /// <param name="editableObjectChangeType">Type of the editable object change.</param>
        public CourseDialog(IEditableObject editableObject,
            EditableObjectChangeType editableObjectChangeType)
            : base(editableObject, editableObjectChangeType)
        {
            InitializeComponent();

            // The editable object must be a TrainingCourse or this cast throws.
            _course = (TrainingCourse)editableObject;

            // User can see contents on this dialog in read-only mode if s/he is not an administrator
            // and the current change type is not editAll.
            ReadOnly = !(TDE.Security.IsAdministrator() ||
                         editableObjectChangeType == EditableObjectChangeType.EditAll);
        }

        #endregion Constructors

        #region Protected Methods

        ///<summary>
        /// Perform any actions necessary before the BrariVanForm is bound with its current data
        /// </summary>
        protected override void PreBindFormToData()
        {
            base.PreBindFormToData();

            // We need to fetch all of the technicians since Instructors may be defined as those technicians marked
            // for deletion.  Only active (i.e. not marked for deletion) technicians should be shown, however.
            _technicians = AdministrationAddIn.GetTechnicians(ShowTechniciansConfiguration.TechniciansArea.Training);

            // Get the technician associated to this course
            _technician = ValueUtility.IsEmptyOrNullString(_course.InstructorName)
                ? null
                : new TechnicianInfo(_course.InstructorName);

            // This binding makes the instructor combo box's selection read and write the
            // Technician property, which Persist later copies into the course.
            instructorComboBox.DataBindings.Add(new Binding("SelectedItem", this, "Technician", true));
        }

        protected override void BindFormToData()
        {
            base.BindFormToData();

            // The location and technician lists are bound before the course becomes the data
            // source, so the bound Location and instructor values have lists to select from.
            BindLocationList();
            BindTechnicianList();

            // The contact, fax and phone sources read the course's ContactInformation, which must
            // be non-null at this point.
            trainingCourseBindingSource.DataSource = _course;
            trainingCourseContactInfoBindingSource.DataSource = _course.ContactInformation;
            faxContactBindingSource.DataSource = _course.ContactInformation.Fax;
            phoneContactBindingSource.DataSource = _course.ContactInformation.Phone;

            technicianInfoCollectionBindingSource.DataSource = _technicians;

            // Ensure that the null list contains a value even if it not empty
            if (Technician == null)
            {
                instructorComboBox.SelectedItem = instructorComboBox.NullListItem;
            }
            else
            {
                instructorComboBox.SelectedItem = Technician;
            }
        }

        ///<summary>
        /// Perform any actions necessary after the BrariVanForm is bound with its current data
        /// </summary>
        protected override void PostBindFormToData()
        {
            base.PostBindFormToData();

            // Register a custom validator which checks whether or not the Name is a duplicate name.
            ValidatorManager.RegisterCustomValidator(this, nameTextBox, CourseNameNotUniqueErrorMessageId,
                                                     new CustomValidator.ValidatingEventHandler(nameValidator_Validating));
        }

        #endregion Protected Methods

        #region Private Methods

        private void BindLocationList()
        {
            // Get the locations and bind them to the location combo box on this dialog.
            AdministrationHelperMethods.BindLocationInfos(this);

            // Ensure that this value is always shown even if it is not in the list
            EnsureValueIsInList(LocationInfoCollection, _course.Location);
        }

        private void BindTechnicianList()
        {
            // Sorting happens only when the collection reports support for it, by the combo box's
            // display member.
            if (_technicians.SupportsSorting)
                _technicians.ApplySort(instructorComboBox.DisplayMember, ListSortDirection.Ascending);

            instructorComboBox.DataSource = _technicians;

            // Ensure that the value is shown even if it is not part of the list (i.e. the technician may no longer exist)
            EnsureValueIsInList(_technicians, Technician);
        }

        #endregion Private Methods

        #region Event Handlers

        /// <summary>
        /// Persists this instance.
        /// </summary>
        public override void Persist()
        {
            // Previously the instructor name was set by instructorComboBox_SelectedIndexChanged.  However this did not fire
            // as expected from the combo box so no value was set.  All other values appeared to save fine.
            // The instructor is now set directly before persisting.
            _course.InstructorName = (Technician == null ? null : Technician.Name);

            // Persist the Training Course that we are editing.
            TrainingAddIn.Instance.TrainingModule.Service.PersistTrainingCourse(DBSession, _course);

            // The base persist runs only after the training service has saved the course.
            base.Persist();
        }

        public override void NotifyEditableObjectChanged(EditableObjectChangeType editableObjectChangeType)
        {
            // Let everyone interested know that the Training Course that we are editing has been  changed or deleted.
            TrainingCourseChangeEventArgs args = new TrainingCourseChangeEventArgs(_course, editableObjectChangeType);
            // Listeners are told of the change first, and the base notification follows.
            TrainingAddIn.Instance.TrainingModule.Events.TraingCourseChanged(this, args);

            base.NotifyEditableObjectChanged(editableObjectChangeType);
        }

        private void dialogButtonBar1_AcceptButtonClick(object sender, EventArgs e)
        {
            SaveAndClose();
        }

        private void dialogButtonBar1_CancelButtonClick(object sender, EventArgs e)
        {
            CancelAndClose();
        }

        private void dialogButtonBar1_HelpButtonClick(object sender, EventArgs e)
        {
            Help();
        }

        #endregion Event Handlers

        #region ILocationAndDepartmentHanlder Members

        public BrariVanLabeledComboBox DepartmentComboBox
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public DepartmentInfoCollection DepartmentInfoCollection
        {
            get { throw new Exception("The method or operation is not implemented."); }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public BrariVanLabeledComboBox DepartmentNumberComboBox
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public DepartmentNumberInfoCollection DepartmentNumberInfoCollection
        {
            get { throw new Exception("The method or operation is not implemented."); }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public BrariVanLabeledComboBox LocationComboBox
        {
            get { return locationComboBox; }
        }

        /// <summary>
        /// Filled by the shared location binding helper and read back when the current location is
        /// added to the list.
        /// </summary>
        public LocationInfoCollection LocationInfoCollection
        {
            get { return _locations; }
            set { _locations = value; }
        }

        #endregion ILocationAndDepartmentHanlder Members

        #region Validator Event Handlers

        private void nameValidator_Validating(object sender, ValidatingCancelEventArgs e)
        {
            // Surrounding spaces are trimmed before the lookup, so " Intro " is checked as
            // "Intro". A name that is empty after trimming is never flagged here.
            var name = nameTextBox.Text.Trim();

            if (name != string.Empty && IsDuplicateCourseName(name))
                e.ValidationStatus = ControlValidationStatus.Error;
        }

        /// <summary>
        /// Determines whether or not the parmaeter is a duplicate Course Name.
        /// </summary>
        /// <param name="courseName"></param>
        /// <returns></returns>
        private bool IsDuplicateCourseName(string courseName)
        {
            TrainingCourseCollection courses;

            // The check opens its own session from the current credentials instead of using the
            // dialog's DBSession, and closes it in the finally block even when the lookup throws.
            DBSession dbSession = DBSession.OpenNew(TDE.Credentials);
            try
            {
                using (dbSession = dbSession.Connect())
                {
                    courses = TrainingAddIn.Instance.TrainingModule.Service.FindTrainingCoursesByName(dbSession, courseName);
                }
            }
            finally
            {
                dbSession.Close();
            }

            bool isDuplicateCourseName = false;

            // An empty result means the name is free.
            if (courses.Count == 0)
            {
                isDuplicateCourseName = false;
            }
            else if (courses.Count == 1)
            {
                var trainingCourse = courses[0];
                // A single match is a duplicate only when it is a different course; a match on
                // this course's own Id means the edited course found itself, so keeping its name
                // is allowed.
                isDuplicateCourseName = _course.Id != trainingCourse.Id;
            }
            else
            {
                // Two or more matches always count as a duplicate, whichever of them is the course
                // being edited.
                isDuplicateCourseName = true;
            }

            return isDuplicateCourseName;
        }

        #endregion Validator Event Handlers
    }
}

/*
 * Lets a technician change one enrollment's start date and completion flag while showing its
 * course name. BindFormToData fills the label, date picker and check box from the enrollment.
 * Persist copies the picker and check box back into that same object and passes it, with the
 * session given at construction, to the training service. The service only queues the write, and
 * the write reads the enrollment's values when that session saves, so any changes made to the
 * object before then are written too.
 */
using System;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    /// <summary>
    /// Shows an enrollment's course and edits its start date and completion. OK queues the
    /// enrollment on the caller's session, which the user dialog writes when it saves.
    /// </summary>
    public class CourseEnrollmentDialog : BrariVanDialog
    {
        #region Private Fields

        /// <summary>
        /// This is the object passed in, edited in place rather than copied, so the caller sees the
        /// new values.
        /// </summary>
        private CourseEnrollment _courseEnrollment;
        /// <summary>
        /// The caller's session; the dialog only queues a write on it and never saves or closes it.
        /// </summary>
        private DBSession _dbSession;

        #endregion Private Fields

        #region Constructors

        public CourseEnrollmentDialog(CourseEnrollment courseEnrollment, DBSession dbSession)
        {
            InitializeComponent();

            _courseEnrollment = courseEnrollment;
            _dbSession = dbSession;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the enrollment edited by this dialog.
        /// </summary>
        public CourseEnrollment CourseEnrollment
        {
            get { return _courseEnrollment; }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Calls the base first, then shows the enrollment's Name, which the service copies from
        /// the course when it creates the enrollment.
        /// </summary>
        protected override void BindFormToData()
        {
            base.BindFormToData();

            courseNameLabel.Text = _courseEnrollment.Name;
            startDateTimePicker.EditValue = _courseEnrollment.CourseStartDate;
            completedCheckBox.Checked = _courseEnrollment.IsCompleted;
        }

        #endregion Protected Methods

        #region Event Handlers

        /// <summary>
        /// Copies the edits into the enrollment and queues it on the caller's session; the base
        /// Persist, which would save this dialog's own session, is not called.
        /// </summary>
        public override void Persist()
        {
            _courseEnrollment.CourseStartDate = (DateTime)startDateTimePicker.EditValue;
            _courseEnrollment.IsCompleted = completedCheckBox.Checked;

            // The queued write checks Id only when it runs. So running Persist twice on a new
            // enrollment gives one insert, say assigning id 5, and then an update of row 5. For an
            // already saved enrollment, only the start date and completion reach the database.
            TrainingAddIn.Instance.TrainingModule.Service.PersistCourseEnrollment(_dbSession, _courseEnrollment);
        }

        private void buttonBar_AcceptButtonClick(object sender, EventArgs e)
        {
            SaveAndClose();
        }

        private void buttonBar_CancelButtonClick(object sender, EventArgs e)
        {
            CancelAndClose();
        }

        private void buttonBar_HelpButtonClick(object sender, EventArgs e)
        {
            Help();
        }

        #endregion Event Handlers

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.courseNameLabel = new BrariVan.Application.Framework.WinForms.BrariVanLabel();
            this.startDateTimePicker = new BrariVan.Application.Framework.WinForms.BrariVanLabeledDateTimePicker();
            this.completedCheckBox = new System.Windows.Forms.CheckBox();
            this.buttonBar = new BrariVan.Application.Framework.WinForms.DialogButtonBar();
            this.SuspendLayout();
            // 
            // courseNameLabel
            // 
            this.courseNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.courseNameLabel.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.courseNameLabel.Name = "courseNameLabel";
            this.courseNameLabel.Size = new System.Drawing.Size(300, 24);
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.Caption = "Start Date:";
            this.startDateTimePicker.DisplayFormatString = "g";
            this.startDateTimePicker.Dock = System.Windows.Forms.DockStyle.Top;
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(300, 40);
            // 
            // completedCheckBox
            // 
            this.completedCheckBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.completedCheckBox.Name = "completedCheckBox";
            this.completedCheckBox.Text = "Completed";
            // 
            // buttonBar
            // 
            this.buttonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonBar.FormDefaultButtons = true;
            this.buttonBar.Name = "buttonBar";
            this.buttonBar.Size = new System.Drawing.Size(300, 35);
            this.buttonBar.AcceptButtonClick += new System.EventHandler(this.buttonBar_AcceptButtonClick);
            this.buttonBar.CancelButtonClick += new System.EventHandler(this.buttonBar_CancelButtonClick);
            this.buttonBar.HelpButtonClick += new System.EventHandler(this.buttonBar_HelpButtonClick);
            // 
            // CourseEnrollmentDialog
            // 
            this.ClientSize = new System.Drawing.Size(340, 170);
            this.Controls.Add(this.completedCheckBox);
            this.Controls.Add(this.startDateTimePicker);
            this.Controls.Add(this.courseNameLabel);
            this.Controls.Add(this.buttonBar);
            this.Name = "CourseEnrollmentDialog";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Text = "Course Enrollment";
            this.ResumeLayout(false);
        }

        private BrariVan.Application.Framework.WinForms.BrariVanLabel courseNameLabel;
        private BrariVan.Application.Framework.WinForms.BrariVanLabeledDateTimePicker startDateTimePicker;
        private System.Windows.Forms.CheckBox completedCheckBox;
        private BrariVan.Application.Framework.WinForms.DialogButtonBar buttonBar;

        #endregion
    }
}

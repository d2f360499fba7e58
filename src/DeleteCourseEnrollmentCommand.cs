/*
 * Deletes one course enrollment, optionally after a Yes/No warning, and then notifies listeners.
 * Callers set CourseToDelete and DbSession before running the command. ExecuteCore asks for
 * confirmation unless IsConfirmationRequired was cleared, connects a session from DbSession and
 * deletes through the training module service. It then raises CourseEnrollmentChanged with the
 * Delete change type. A declined prompt cancels the command through args.Cancel and nothing is
 * deleted. Running it requires the ModifyTraining operation.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using System.Windows.Forms;
    using BrariVan.Core.BOM.Training;
    using BrariVan.Core.DataAccess;
    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.TechnicianClient.AddIn.Administration;
    using BrariVan.Business.Training;
    using BrariVan.Application.Framework.WinForms;

    #endregion

    [CommandHandler("DeleteCourseEnrollment")]
    public sealed class DeleteCourseEnrollmentCommand : ApplicationCommand
    {
        #region public CourseEnrollment CourseToDelete ...

        private CourseEnrollment _courseToDelete;

        public CourseEnrollment CourseToDelete
        {
            get { return this._courseToDelete; }
            set { this._courseToDelete = value; }
        }

        #endregion

        #region public DBSession DbSession ...

        private DBSession _dbSession;

        public DBSession DbSession
        {
            get { return this._dbSession; }
            set { this._dbSession = value; }
        }

        #endregion

        #region public bool IsConfirmationRequired ...

        /// <summary>
        /// Starts true, so a caller must clear it explicitly to skip the prompt; ExecuteCore sets
        /// it back after one run without a prompt.
        /// </summary>
        private bool _isConfirmationRequired = true;

        public bool IsConfirmationRequired
        {
            get { return _isConfirmationRequired; }
            set { _isConfirmationRequired = value; }
        }

        #endregion

        public DeleteCourseEnrollmentCommand(ApplicationModule module): base(module) { }

        public override object Clone()
        {
            DeleteCourseEnrollmentCommand clone = new DeleteCourseEnrollmentCommand(Module);
            CloneProperties(clone);
            return clone;
        }

        protected override ErrorCode ErrorCode
        {
            get { return TrainingModuleErrorCode.DeleteCourseEnrollment; }
        }

        protected override void AuthorizeCommand()
        {
            this.ValidateExecutionAuthorization(TrainingSecurableOperations.ModifyTraining);
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            // The prompt needs _courseToDelete to be set, because its Name is read to build the
            // message.
            if (IsConfirmationRequired)
            {
                TrainingAddIn trainingAddIn = TrainingAddIn.Instance;

                // These are resource identifiers for the title and body of the prompt; the
                // enrollment's Name goes in the argument array for the body text.
                int promptTitleResourceID = 3456;
                int confirmationPromptTextResourceID = 3455;

                DialogResult dialogResult = trainingAddIn.ShowDialog(
                    promptTitleResourceID,
                    confirmationPromptTextResourceID,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    new object[]{_courseToDelete.Name});

                // Any answer except Yes marks the command cancelled and returns before a session
                // is opened, so nothing is deleted and no event is raised.
                if (dialogResult != DialogResult.Yes)
                {
                    args.Cancel = true;
                    return;
                }
            }
            else
            {
                // Skipping the prompt works once: restoring the flag means the next run of this
                // instance prompts again unless the caller clears it again.
                IsConfirmationRequired = true;
            }

            using (BrariVan.Application.Framework.WinForms.WaitCursor waitCursor = new WaitCursor())
            {
                // _dbSession must be set or Connect throws a NullReferenceException. The connected
                // session is disposed right after the delete and before listeners are told.
                using (DBSession dbSession = _dbSession.Connect())
                {
                    TrainingAddIn.Instance.TrainingModule.Service.DeleteCourseEnrollment(dbSession, _courseToDelete);
                }

                // The event is raised only if the delete returned without throwing, and still
                // under the wait cursor. Handlers receive the enrollment that was just removed,
                // tagged with the Delete change type.
                CourseEnrollmentChangeEventArgs courseEnrollmentChangeEventArgs = new CourseEnrollmentChangeEventArgs(_courseToDelete, EditableObjectChangeType.Delete);
                TrainingAddIn.Instance.TrainingModule.Events.CourseEnrollmentChanged(this, courseEnrollmentChangeEventArgs);
            }
        }
    }
}

/*
 * Opens an existing course enrollment in a CourseEnrollmentDialog for viewing or editing. The
 * enrollment is kept in the base command's Data and exposed through the typed CourseEnrollment
 * property. The dialog also receives DbSession. On OK the dialog's enrollment is written back into
 * Data; otherwise the command is cancelled. Running it requires ViewTraining.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using BrariVan.Core.BOM.Training;
    using BrariVan.Core.DataAccess;
    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Business.Training;

    #endregion

    [CommandHandler("OpenCourseEnrollment")]
    public sealed class OpenCourseEnrollmentCommand : ApplicationCommand
    {
        #region public DBSession DbSession ...

        private DBSession _dbSession;

        public DBSession DbSession
        {
            get { return this._dbSession; }
            set { this._dbSession = value; }
        }

        #endregion

        #region public CourseEnrollment CourseEnrollment ...

        /// <summary>
        /// The getter casts Data on every read. If Data holds anything other than a
        /// CourseEnrollment it throws InvalidCastException, while a null Data comes back as null.
        /// </summary>
        public CourseEnrollment CourseEnrollment
        {
            get { return (CourseEnrollment)this.Data; }
            set { this.Data = value; }
        }

        #endregion

        public OpenCourseEnrollmentCommand(ApplicationModule module) : base(module) { }

        public override object Clone()
        {
            OpenCourseEnrollmentCommand clone = new OpenCourseEnrollmentCommand(Module);
            CloneProperties(clone);
            return clone;
        }

        // overrides
        protected override ErrorCode ErrorCode
        {
            get { return TrainingModuleErrorCode.OpenCourseEnrollment; }
        }

        protected override void AuthorizeCommand()
        {
            ValidateExecutionAuthorization(TrainingSecurableOperations.ViewTraining);
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            // The dialog receives the current Data and the caller's DbSession.
            using (CourseEnrollmentDialog dlg = new CourseEnrollmentDialog(CourseEnrollment, DbSession))
            {
                System.Windows.Forms.DialogResult diagResult = dlg.ShowDialog();

                if (diagResult == System.Windows.Forms.DialogResult.OK)
                {
                    // Whatever the dialog exposes replaces Data, so callers read the result back
                    // from CourseEnrollment after the command runs.
                    CourseEnrollment = dlg.CourseEnrollment;
                }
                else
                {
                    // A null args is allowed; the cancel flag is set only when arguments exist.
                    if (args != null)
                    {
                        args.Cancel = true;
                    }
                }
            }
        }
    }
}

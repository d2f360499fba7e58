/*
 * Creates a course enrollment for the given User and TrainingCourse and lets the user edit it in a
 * CourseEnrollmentDialog before handing it to the CreateEntityCommand base.
 * CreateNewCourseEnrollment builds the draft in its own short-lived session opened from
 * TDE.Credentials. The dialog receives the caller-supplied DbSession instead. On OK the enrollment
 * becomes NewEntity with no info object; otherwise both are cleared and the command is cancelled.
 * Running it requires ModifyTraining.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using System;
    using System.Windows.Forms;
    using BrariVan.Core.BOM.Administration;
    using BrariVan.Core.BOM.Training;
    using BrariVan.Core.Credential;
    using BrariVan.Core.DataAccess;
    using BrariVan.Core.Localization.Exceptions;
    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Business.Administration;
    using BrariVan.Business.Training;
    using BrariVan.Application.Framework.WinForms;

    #endregion

    [CommandHandler("NewCourseEnrollment", "Create a new Course Enrollment")]
    public sealed class NewCourseEnrollmentCommand : CreateEntityCommand
    {
        #region public User User ...

        private User _user;

        public User User
        {
            get { return this._user; }
            set { this._user = value; }
        }

        #endregion

        #region public TrainingCourse TrainingCourse ...

        private TrainingCourse _trainingCourse;

        public TrainingCourse TrainingCourse
        {
            get { return this._trainingCourse; }
            set { this._trainingCourse = value; }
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

        public NewCourseEnrollmentCommand(ApplicationModule module): base(module) { }

        public override object Clone()
        {
            NewCourseEnrollmentCommand clone = new NewCourseEnrollmentCommand(Module);
            CloneProperties(clone);
            return clone;
        }

        protected override ErrorCode ErrorCode
        {
            get { return TrainingModuleErrorCode.NewCourseEnrollment; }
        }

        protected override void AuthorizeCommand()
        {
            this.ValidateExecutionAuthorization(TrainingSecurableOperations.ModifyTraining);
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            // The draft is built before the dialog opens, so a failure there throws out of
            // ExecuteCore without showing the dialog.
            CourseEnrollment courseEnrollment = CreateNewCourseEnrollment();

            using (CourseEnrollmentDialog courseEnrollmentDialog = new CourseEnrollmentDialog(courseEnrollment, DbSession))
            {
                DialogResult dialogResult = courseEnrollmentDialog.ShowDialog();

                if (dialogResult == DialogResult.OK)
                {
                    NewEntity = courseEnrollment;
                    // No info object is looked up here, so NewEntityInfo stays null even on
                    // success.
                    NewEntityInfo = null;
                }
                else
                {
                    NewEntity = null;
                    NewEntityInfo = null;
                    // Clearing both results and setting args.Cancel tells the caller that the new
                    // enrollment was discarded.
                    args.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Asks the service for a new enrollment of TrainingCourse for User and returns a clone of
        /// it. Any failure is rethrown as an ApplicationErrorException carrying
        /// InvalidPropertyValue and this command's Data.
        /// </summary>
        private CourseEnrollment CreateNewCourseEnrollment()
        {
            CourseEnrollment courseEnrollment = null;

            DBSession dbSession = DBSession.OpenNew(TDE.Credentials);
            try
            {
                try
                {
                    // The result of Connect replaces dbSession, so the finally block closes the
                    // connected session. If Connect itself throws, dbSession still holds the
                    // session opened above, and that one is closed instead.
                    using (dbSession = dbSession.Connect())
                    {
                        CourseEnrollment courseEnrollmentTemp = TrainingAddIn.Instance.TrainingModule.Service.CreateCourseEnrollment(dbSession, TrainingCourse, User);
                        // The dialog works on the result of Clone(false, true), not on the
                        // instance the service returned.
                        courseEnrollment = (CourseEnrollment)courseEnrollmentTemp.Clone(false, true);
                    }
                }
                catch (Exception ex)
                {
                    // Every exception, including a failed connect, is wrapped, so callers see one
                    // error code whatever went wrong.
                    throw new ApplicationErrorException(ex, CommandErrorCode.InvalidPropertyValue, this.Data);
                }
            }
            finally
            {
                // Runs on success and on failure, before the wrapped exception leaves this method.
                dbSession.Close();
            }

            return courseEnrollment;
        }
    }
}

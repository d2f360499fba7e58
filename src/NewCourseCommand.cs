/*
 * Creates a training course through a modal CourseDialog and, on OK, hands the new course and its
 * info object to the CreateEntityCommand base. The course is given EntityName as its name before
 * the dialog opens. Its info object is reloaded by Id through RefreshInfoObject. GetInfoObject
 * supplies the TrainingCourseInfo lookup from the training module service. Running it requires the
 * AddTraining operation.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using System.Windows.Forms;
    using BrariVan.Core.BOM.Training;
    using BrariVan.Core.DataAccess;
    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Business.Training;
    using BrariVan.Application.Framework.WinForms;

    #endregion

    [CommandHandler("NewCourse", "Create a new Course")]
    public sealed class NewCourseCommand : CreateEntityCommand
    {
        private DBSession _dbSession;

        public DBSession DbSession
        {
            get { return this._dbSession; }
            set { this._dbSession = value; }
        }
        
        public NewCourseCommand(ApplicationModule module): base(module) { }

        public override object Clone()
        {
            NewCourseCommand clone = new NewCourseCommand(Module);
            CloneProperties(clone);
            return clone;
        }

        protected override ErrorCode ErrorCode
        {
            get { return TrainingModuleErrorCode.NewCourse; }
        }

        protected override void AuthorizeCommand()
        {
            this.ValidateExecutionAuthorization(TrainingSecurableOperations.AddTraining);
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            TrainingCourse trainingCourse = new TrainingCourse();
            // The dialog opens already filled with the EntityName the caller supplied.
            trainingCourse.Name = EntityName;

            using (CourseDialog courseDialog = new CourseDialog(trainingCourse, EditableObjectChangeType.New))
            {
                DialogResult dialogResult = courseDialog.ShowDialog();

                if (dialogResult == DialogResult.OK)
                {
                    NewEntity = trainingCourse;
                    // The info object is looked up by the Id the course holds after the dialog has
                    // closed.
                    NewEntityInfo = RefreshInfoObject(trainingCourse.Id);
                }
                else
                {
                    // Both results are cleared on cancel, so nothing from an earlier run of this
                    // instance survives. args.Cancel tells the caller that the creation was
                    // abandoned.
                    NewEntity = null;
                    NewEntityInfo = null;
                    args.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Fetches the TrainingCourseInfo with the given course Id through the supplied session.
        /// </summary>
        protected override object GetInfoObject(DBSession dbSession, int Id)
        {
            return TrainingAddIn.Instance.TrainingModule.Service.GetTrainingCourseInfo(dbSession, Id);
        }
    }
}

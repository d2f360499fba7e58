/*
 * Opens an existing training course for editing from a lookup combo box. CourseInfo holds the
 * selected TrainingCourseInfo. ExecuteCore turns it into a full TrainingCourse through
 * RetrieveBOMObject and shows it in a CourseDialog in Modify mode. On OK it reloads the info
 * object. The two protected overrides supply the service lookups the ComboBoxOpenEntityCommand
 * base works with. Viewing rights (ViewTraining) are enough to run it.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using System;
    using System.Windows.Forms;
    using BrariVan.Core.BOM.Training;
    using BrariVan.Core.DataAccess;
    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Business.Training;
    using BrariVan.Application.Framework.WinForms;

    #endregion

    [CommandHandler("OpenCourse")]
    public sealed class OpenCourseCommand : ComboBoxOpenEntityCommand<TrainingCourseInfo, TrainingCourse>
    {
        #region public TrainingCourseInfo CourseInfo ...

        /// <summary>
        /// Another name for the base InfoObject, so setting either one changes the other.
        /// </summary>
        public TrainingCourseInfo CourseInfo
        {
            get { return this.InfoObject; }
            set { this.InfoObject = value; }
        }

        #endregion

        public OpenCourseCommand(ApplicationModule module): base(module) { }

        public override object Clone()
        {
            OpenCourseCommand clone = new OpenCourseCommand(Module);
            CloneProperties(clone);
            return clone;
        }
        
        // overrides
        protected override ErrorCode ErrorCode
        {
            get { return TrainingModuleErrorCode.OpenCourse; }
        }

        protected override void AuthorizeCommand()
        {
            ValidateExecutionAuthorization(TrainingSecurableOperations.ViewTraining);
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            TrainingCourse trainingCourse = this.RetrieveBOMObject(CourseInfo);
            // A null course means the selection could not be retrieved. The user sees the
            // not-in-lookup message for CourseInfo.Name, and the command returns without setting
            // args.Cancel.
            if (trainingCourse == null)
            {
                DisplayItemNotInLookupTableMessage(CourseInfo.Name, 2747);
                return;
            }

            // The result is kept so it can be checked after the dialog has been disposed.
            DialogResult diagResult = System.Windows.Forms.DialogResult.None;
            using (CourseDialog dlg = new CourseDialog(trainingCourse, EditableObjectChangeType.Modify))
            {
                diagResult = dlg.ShowDialog();
            }

            if (diagResult == System.Windows.Forms.DialogResult.OK)
            {
                // ModifiedInfoObject receives a freshly loaded info object for the edited course's
                // Id.
                ModifiedInfoObject = RetrieveInfoObject(trainingCourse.Id);
            }
            else
            {
                // args may be null here, so cancel is flagged only when arguments were supplied.
                if (args != null)
                {
                    args.Cancel = true;
                }
            }
        }
        
        /// <summary>
        /// Converts the lightweight info object into the full course through the supplied session.
        /// </summary>
        protected override TrainingCourse GetBOMObject(DBSession dbSession, TrainingCourseInfo trainingCourseInfo)
        {
            return TrainingAddIn.Instance.TrainingModule.Service.Convert(dbSession, trainingCourseInfo);
        }

        protected override TrainingCourseInfo GetInfoObject(DBSession dbSession, int id)
        {
            return TrainingAddIn.Instance.TrainingModule.Service.GetTrainingCourseInfo(dbSession, id);
        }
    }
}

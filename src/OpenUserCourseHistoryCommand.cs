/*
 * Opens the user dialog for a chosen user on its course history page, once the signed-in
 * technician holds the view-training operation. Authorization and execution both run inside the
 * base Execute, so a refusal or failure is shown under this command's error code and marks the
 * arguments cancelled.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using System.Windows.Forms;
    using BrariVan.Core.BOM.Administration;
    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.TechnicianClient.AddIn.Administration;

    #endregion

    /// <summary>
    /// Opens the user dialog for the user set by the caller, on the course history page.
    /// </summary>
    [CommandHandler("OpenUserCourseHistory", "Open a User's Course History")]
    public sealed class OpenUserCourseHistoryCommand : ApplicationCommand
    {
        /// <summary>
        /// Page name under which the course history page is registered with the user dialog.
        /// </summary>
        private const string CourseHistoryPageName = "courseHistoryTab";

        #region public User User ...

        private User _user;

        public User User
        {
            get { return this._user; }
            set { this._user = value; }
        }

        #endregion

        public OpenUserCourseHistoryCommand(ApplicationModule module) : base(module) { }

        /// <summary>
        /// The clone gets the same User reference and the base properties, so it opens the same
        /// user.
        /// </summary>
        public override object Clone()
        {
            OpenUserCourseHistoryCommand clone = new OpenUserCourseHistoryCommand(Module);
            CloneProperties(clone);
            clone.User = User;
            return clone;
        }

        protected override ErrorCode ErrorCode
        {
            get { return TrainingModuleErrorCode.OpenCourseHistory; }
        }

        /// <summary>
        /// Runs before ExecuteCore. A technician who is neither an administrator nor granted
        /// ViewTraining gets a NotAuthorized error, and the dialog never opens.
        /// </summary>
        protected override void AuthorizeCommand()
        {
            ValidateExecutionAuthorization(TrainingSecurableOperations.ViewTraining);
        }

        /// <summary>
        /// A result other than OK is reported back by cancelling the arguments, and the null check
        /// covers callers that pass none. The using block disposes the dialog once it closes.
        /// </summary>
        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            using (UserDialog userDialog = new UserDialog(User))
            {
                userDialog.PageToOpenName = CourseHistoryPageName;

                if (userDialog.ShowDialog() != DialogResult.OK && args != null)
                {
                    args.Cancel = true;
                }
            }
        }
    }
}

/*
 * Shows the module search dialog set to search users, reusing the administration module's search
 * item and error code.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.TechnicianClient.AddIn.Administration;

    #endregion

    /// <summary>
    /// Opens the search dialog on users, as the explorer's Tools > Search menu item does.
    /// </summary>
    [CommandHandler("SearchUsers", "Search Users Command")]
    public sealed class SearchUsersCommand : ApplicationCommand
    {
        public SearchUsersCommand(ApplicationModule module) : base(module) { }

        public override object Clone()
        {
            SearchUsersCommand clone = new SearchUsersCommand(Module);
            CloneProperties(clone);
            return clone;
        }

        protected override ErrorCode ErrorCode
        {
            get { return AdministrationModuleErrorCode.SearchUsers; }
        }

        /// <summary>
        /// Show opens the dialog modeless, so ExecuteCore returns at once and never cancels the
        /// arguments, and the dialog stays open after the command finishes.
        /// </summary>
        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            ModuleSearchDialog dlg = new ModuleSearchDialog();
            dlg.EntitySearchItem = AdministrationSearchItems.UserEntitySearchItem;
            dlg.Show();
        }
    }
}

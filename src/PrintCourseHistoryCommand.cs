/*
 * Registered as PrintCourseHistory. It keeps the base authorization, and when executed it only
 * shows a fixed dialog through TDE.ShowDialog. A clone keeps the same module and the copied
 * properties.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using BrariVan.Application.Framework.AOM;
    using BrariVan.Framework.ErrorHandling;

    #endregion

    [CommandHandler("PrintCourseHistory", "Print Course History Command")]
    public sealed class PrintCourseHistoryCommand : ApplicationCommand
    {
        public PrintCourseHistoryCommand(ApplicationModule module):base(module) { }

        protected override ErrorCode ErrorCode
        {
            get { return TrainingModuleErrorCode.PrintCourseHistory; }
        }

        public override object Clone()
        {
            PrintCourseHistoryCommand clone = new PrintCourseHistoryCommand(Module);
            CloneProperties(clone);
            return clone;
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            // Title and text are literal English strings, not the localized resource identifiers
            // the other training prompts pass.
            TDE.ShowDialog("Print Course History Command", "Not Implemented");
        }
    }
}

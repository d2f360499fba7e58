/*
 * Registers a command under the key AddInSample. Authorization and the enabling check go straight
 * to the ApplicationCommand base, ExecuteCore has an empty body, and ErrorCode reports null. Clone
 * produces a new instance tied to the same module, with the base CloneProperties copying the
 * command's settings onto it.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;

    #endregion

    /// <summary>
    /// The first attribute argument is the key the command is registered under; the courses panel
    /// looks commands up by such keys, for example "NewCourse". The second argument is a readable
    /// description.
    /// </summary>
    [CommandHandler("AddInSample", "Sample Add-in Command")]
    public sealed class AddInSampleCommand : ApplicationCommand
    {
        public AddInSampleCommand(ApplicationModule module) : base(module) { }

        #region protected override void ExecuteCore ...

        protected override void AuthorizeCommand()
        {
            base.AuthorizeCommand();
        }

        protected override bool IsEnablingPrerequisiteMet
        {
            get
            {
                return base.IsEnablingPrerequisiteMet;
            }
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {

        }

        #endregion

        #region protected override ErrorCode ErrorCode ...

        protected override ErrorCode ErrorCode
        {
            get { return null;}
        }

        #endregion

        #region public override object Clone ...

        /// <summary>
        /// The copy is built on the same Module, and CloneProperties carries the base command state
        /// across, so the clone starts configured like this instance.
        /// </summary>
        public override object Clone()
        {
            AddInSampleCommand clone = new AddInSampleCommand(Module);
            CloneProperties(clone);
            return clone;
        }

        #endregion
    }
}

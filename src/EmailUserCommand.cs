/*
 * Opens a client-side MAPI mail message addressed to the user carried in the execution arguments.
 * ExecuteCore acts only when args is a TrainingCommandExceutionEventArgs. For any other argument
 * type it does nothing.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using BrariVan.Core.BOM.Administration;
    using BrariVan.Core.BOM.Notification;
    using BrariVan.Core.SystemNotification;
    using BrariVan.Framework.ErrorHandling;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;

    #endregion

    [CommandHandler("EmailUser", "Email User Command")]
    public sealed class EmailUserCommand : ApplicationCommand
    {
        public EmailUserCommand(ApplicationModule module) : base(module) { }

        #region protected override void ExecuteCore ...

        protected override ErrorCode ErrorCode
        {
            get { return TrainingModuleErrorCode.EmailUser; }
        }

        public override object Clone()
        {
            EmailUserCommand clone = new EmailUserCommand(Module);
            CloneProperties(clone);
            return clone;
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            // The as-cast gives null for any other argument type, and then no message is built or
            // shown.
            TrainingCommandExceutionEventArgs trainingCommandExceutionEventArgs = args as TrainingCommandExceutionEventArgs;
            if (trainingCommandExceutionEventArgs != null)
            {
                User user = trainingCommandExceutionEventArgs.User;
                Message messageFromTechnicianToCustomerUser = new Message();
                // If the user or the user's Email is null, the recipient list stays empty. A null
                // address or full name is turned into an empty string, so Add never receives null.
                if (user != null && user.Email != null)
                {
                    string toAddress = user.Email.Address == null ? string.Empty : user.Email.Address;
                    string userFullName = user.FullName == null ? string.Empty : user.FullName;

                    messageFromTechnicianToCustomerUser.ToAddresses.Add(toAddress, userFullName);
                }

                // The message goes to the mail client even with no recipients. For example, a user
                // whose Email is null produces a message with an empty To list.
                Email.SendClientSideMapiMailMessage(messageFromTechnicianToCustomerUser);
            }
        }

        #endregion
    }
}

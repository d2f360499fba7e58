/*
 * Carries a User through command execution; EmailUserCommand reads it to address its message. The
 * base constructor receives a fixed description string. User can still be changed after
 * construction.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using BrariVan.Core.BOM.Administration;
    using BrariVan.Application.Framework.AOM;

    #endregion

    internal class TrainingCommandExceutionEventArgs : CommandExecutionEventArgs
    {
        #region public User User

        private User _user;

        public TrainingCommandExceutionEventArgs(User user)
            : base("Training Related Command Args")
        {
            this._user = user;
        }

        public User User
        {
            get { return _user; }
            set { _user = value; }
        }

        #endregion
    }
}

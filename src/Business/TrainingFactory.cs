namespace BrariVan.Business.Training
{
    #region using ...

    using BrariVan.Core.Credential;

    #endregion

    /// <summary>
    /// Creates the training service.
    /// </summary>
    public static class TrainingFactory
    {
        /// <summary>
        /// Returns a training service for the given credentials.
        /// </summary>
        public static Training GetInstance(Credentials credentials)
        {
            return new Training();
        }
    }
}

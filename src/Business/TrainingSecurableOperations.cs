namespace BrariVan.Business.Training
{
    #region using ...

    using BrariVan.Core.Security;

    #endregion

    /// <summary>
    /// The operations a technician can be granted on training.
    /// </summary>
    public class TrainingSecurableOperations
    {
        #region Operations

        /// <summary>
        /// Viewing training data.
        /// </summary>
        public static readonly SecurableOperation ViewTraining = new SecurableOperation("ViewTraining");

        /// <summary>
        /// Adding courses and enrollments.
        /// </summary>
        public static readonly SecurableOperation AddTraining = new SecurableOperation("AddTraining");

        /// <summary>
        /// Changing courses and enrollments.
        /// </summary>
        public static readonly SecurableOperation ModifyTraining = new SecurableOperation("ModifyTraining");

        #endregion

        private readonly SecurableOperationCollection _operations = new SecurableOperationCollection { ViewTraining, AddTraining, ModifyTraining };

        /// <summary>
        /// For a derived singleton.
        /// </summary>
        protected TrainingSecurableOperations()
        {
        }

        /// <summary>
        /// The three training operations.
        /// </summary>
        public SecurableOperationCollection Operations
        {
            get { return this._operations; }
        }
    }
}

using System;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Training.Properties;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    /// <summary>
    /// Add-in entry point for the training feature; it owns exactly one TrainingModule, created in
    /// LoadModules.
    /// </summary>
    public sealed class TrainingAddIn : ApplicationAddIn
    {
        #region Constants

        /// <summary>
        /// The constant value for the name metadata id.
        /// </summary>
        private new const int NameMetadataIdValue = 1364;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Kept parameterless so the host can construct the add-in itself; setup belongs in
        /// LoadModules, not here.
        /// </summary>
        public TrainingAddIn() {}

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the key of the TrainingAddIn
        /// </summary>
        public static readonly string Key = typeof(TrainingAddIn).FullName;

        /// <summary>
        /// Cached on first successful lookup only; while the host has no add-in under Key, every
        /// read retries the lookup and returns null.
        /// </summary>
        private static TrainingAddIn _instance = null;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static TrainingAddIn Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The "as" cast yields null rather than throwing when the registered entry is
                    // of another type.
                    _instance = TDE.AddIns[Key] as TrainingAddIn;
                }

                return _instance;
            }
        }

        private TrainingModule _trainingModule = null;

        /// <summary>
        /// Gets the TrainingModule that belongs to this AddIn
        /// </summary>
        public TrainingModule TrainingModule
        {
            get
            {
                // Reading the module before LoadModules has run is a programming error, so this
                // throws instead of returning null.
                if (_trainingModule == null)
                {
                    throw new TrainingAddInException(AddInErrorCode.ModuleNotInitialized, "Training");
                }
                return _trainingModule;
            }
        }

        /// <summary>
        /// Gets the name metadata id.
        /// </summary>
        /// <value>The name metadata id.</value>
        public override int NameMetadataId
        {
            get { return NameMetadataIdValue; }
        }

        #endregion Public Properties

        /// <summary>
        /// Performs initialization.
        /// </summary>
        protected override void InitializeCore() {}

        /// <summary>
        /// Loads the modules of this AddIn
        /// </summary>
        public override void LoadModules() 
        {
            // The cast assumes AddModule hands back the same module it was given; this assignment
            // is what makes the TrainingModule property usable.
            _trainingModule = (TrainingModule)AddModule(new TrainingModule(this));
        }

        /// <summary>
        /// Disposes the module and AddIn
        /// </summary>
        protected override void DisposeCore() {}
    }

    /// <summary>
    /// Serializable, with the protected serialization constructor below, so the exception can cross
    /// serialization boundaries with its base state intact.
    /// </summary>
    [Serializable]
    public class TrainingAddInException : BaseException
    {
        public TrainingAddInException() { }

        public TrainingAddInException(ErrorCode code, params object[] parameters) : base(code, parameters) { }

        public TrainingAddInException(Exception wrappedException, ErrorCode code, params object[] parameters) : base(wrappedException, code, parameters) { }

        public TrainingAddInException(Exception wrappedException) : base(wrappedException) { }
        
        protected TrainingAddInException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}

/*
 * Module owned by the training add-in. On initialization it sets its visibility from the
 * ViewTraining permission and subscribes to two administration module events. When the
 * administration console loads, it places a training base-data panel, with a courses child panel,
 * under the base-data root. When a "UserDialog" editor host loads, it adds one shared
 * course-history page to the user editor registry. The module also registers its commands and
 * securable operations, and lazily creates a business training service from the current
 * credentials. DisposeCore detaches both handlers and disposes that service if it was created.
 */
using System;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Training.Properties;
using BrariVan.Core.DataAccess;
using BrariVan.Business.Training;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    public sealed class TrainingModule : ApplicationModule
    {
        #region Constants

        /// <summary>
        /// The constant value for the name metadata id.
        /// </summary>
        private new const int NameMetadataIdValue = 1364;

        /// <summary>
        /// The constant value for the menu name metadata id.
        /// </summary>
        private new const int MenuNameMetadataIdValue = 544;

        /// <summary>
        /// Metadata value for courses
        /// </summary>
        private const int CoursesMetadataID = 2725;

        /// <summary>
        /// Name of the user dialog host
        /// </summary>
        private const string UserDialogHostName = "UserDialog";


        /// <summary>
        /// The singleton course history editor page
        /// </summary>
        private UserCourseHistoryPanel userCourseHistoryPanel = null;

        #endregion Constants

        /// <summary>
        /// Stays null until Events is first read; after that the same instance is returned for the
        /// module's lifetime.
        /// </summary>
        private TrainingModuleEvents _addInEvents = null;

        #region Constructors

        /// <summary>
        /// Key is this type's full name, so the module is identified by type rather than by a
        /// configurable string.
        /// </summary>
        public TrainingModule(ApplicationAddIn addIn) : base(Key, addIn) {}

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the name metadata id.
        /// </summary>
        public override int NameMetadataId
        {
            get { return NameMetadataIdValue; }
        }


        /// <summary>
        /// Gets the menu name metadata id.
        /// </summary>
        /// <value>The menu name metadata id.</value>
        public override int MenuNameMetadataId
        {
            get { return MenuNameMetadataIdValue; }
        }
        public TrainingModuleEvents Events
        {
            get
            {
                if (_addInEvents == null)
                {
                    _addInEvents = new TrainingModuleEvents();
                }

                return _addInEvents;
            }
        }
        #endregion Public Properties

        protected override void InitializeCore()
        {
            // Visibility is fixed once here and later gates CreateExplorer, so a user without
            // ViewTraining gets no explorer at all.
            IsVisible = TDE.Security.IsAuthorizedForExecution(TrainingSecurableOperations.ViewTraining);
            // AdministrationAddIn.Instance and its module are dereferenced directly, so they must
            // already be available when this module initializes.
            AdministrationAddIn.Instance.AdministrationModule.Events.AdministrationConsoleLoad += new EventHandler<EventArgs>(Events_AdministrationConsoleLoad);
            AdministrationAddIn.Instance.AdministrationModule.Events.EditorPageLoad += new EventHandler<EditorPageLoadEventArgs>(Events_EditorPageLoad);

        }

        void Events_EditorPageLoad(object sender, BrariVan.Application.TechnicianClient.AddIn.Administration.EditorPageLoadEventArgs e)
        {
            RegisterEditorPages(e);
        }

        void Events_AdministrationConsoleLoad(object sender, EventArgs e)
        {
            RegisterConfigurationPanels();
        }

        #region Configuration Panel Registration
        private void RegisterConfigurationPanels()
        {
            RegisterBaseDataPanels();
        }

        private void RegisterBaseDataPanels()
        {
            // Parent node for the training area; its title comes from the module's own name
            // metadata id and its icon from the 16x16 training resource.
            ConfigurationPanelDescriptor trainingConfigurationPanelDescriptor = new ConfigurationPanelDescriptor(
                TrainingConfigurationPanelFactory.Instance, "TrainingBaseDataPanel", NameMetadataIdValue, 
                BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.training_16x16);

            // The courses panel is built by the same factory and distinguished only by its name
            // string, which the factory must recognise.
            trainingConfigurationPanelDescriptor.ChildConfigurationPanelDescriptors.Add(new ConfigurationPanelDescriptor(
                TrainingConfigurationPanelFactory.Instance, "CoursesBaseDataConfigurationPanel", CoursesMetadataID, 
                BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.TrainingCourses_16x16));

            // The root is looked up by name in the administration add-in's descriptor collection,
            // so it must already be registered when the console loads.
            ConfigurationPanelDescriptor baseDataRootConfigurationPanelDescriptor = AdministrationAddIn.Instance.ConfigurationPanelDescriptors["BaseDataRootConfigurationPanel"];

            // Children are added before the parent is attached, so the training subtree is
            // complete when it joins the root.
            baseDataRootConfigurationPanelDescriptor.ChildConfigurationPanelDescriptors.Add(trainingConfigurationPanelDescriptor);
        }

        #endregion Configuration Panel Registration

        protected override void LoadCommands()
        {
            // These commands are added in the order listed.
            Commands.Add(new OpenCourseCommand(this));
            Commands.Add(new NewCourseCommand(this));
            Commands.Add(new OpenUserCourseHistoryCommand(this));
            Commands.Add(new PrintCourseHistoryCommand(this));
            Commands.Add(new EmailUserCommand(this));
            Commands.Add(new SearchUsersCommand(this));
            Commands.Add(new NewCourseEnrollmentCommand(this));
            Commands.Add(new DeleteCourseEnrollmentCommand(this));
            Commands.Add(new OpenCourseEnrollmentCommand(this));
         }

        #region Edit Page Registration

        private void RegisterEditorPages(EditorPageLoadEventArgs e)
        {
            // Editor page loads from any other host are ignored.
            if (e.HostName == UserDialogHostName)
            {
                // A single panel instance is created on the first "UserDialog" load and reused for
                // every later load.
                if (userCourseHistoryPanel == null)
                {
                    userCourseHistoryPanel = new UserCourseHistoryPanel();
                }

                // The registry is checked by PageName, so repeated EditorPageLoad events do not
                // register the page more than once.
                if (!AdministrationAddIn.Instance.AdministrationModule.UserEditorPageRegistry.Contains(userCourseHistoryPanel.PageName))
                {
                    AdministrationAddIn.Instance.AdministrationModule.UserEditorPageRegistry.Add(userCourseHistoryPanel);
                }
            }
        }

        #endregion Edit Page Registration

        /// <summary>
        /// Registers the secureable operations.
        /// </summary>
        public override void RegisterSecureableOperations()
        {
            // The operation list comes from the shared TrainingSecurableOperations instance and is
            // stored on the module before being handed to security.
            SecureableOperations = TrainingSecurableOperations.Instance.Operations;
            TDE.Security.RegisterSecurableOperations(SecureableOperations);
        }

        /// <summary>
        /// Gets the key of the AddInModule
        /// </summary>
        public static readonly string Key = typeof(TrainingModule).FullName;

        private BrariVan.Business.Training.Training _service = null;
        public BrariVan.Business.Training.Training Service
        {
            get
            {
                if (_service == null)
                {
                    // The service is created on first access with the credentials current at that
                    // moment; later credential changes do not affect an existing instance.
                    _service = BrariVan.Business.Training.TrainingFactory.GetInstance(TDE.Credentials);
                }

                return _service;
            }
        }

        /// <summary>
        /// Creates an explorer.
        /// </summary>
        /// <param name="commandBars">The command bars.</param>
        public override IExplorer CreateExplorer(CommandBarCollection commandBars)
        {
            // IsVisible was set in InitializeCore from the ViewTraining permission.
            if (!IsVisible)
            {
                return null;
            }
            else
            {
                return new TrainingExplorer(this, commandBars);
            }
        }

        /// <summary>
        /// Creates the navigation bar item
        /// </summary>
        public override NavigationBarItem CreateNavigationBarItem()
        {
            return new NavigationBarItem(this, BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.training_24x24);
        }

        /// <summary>
        /// Disposes of object
        /// </summary>
        protected override void DisposeCore()
        {
            // A new delegate over the same target and method compares equal, so these lines remove
            // the handlers added in InitializeCore.
            AdministrationAddIn.Instance.AdministrationModule.Events.AdministrationConsoleLoad -= new EventHandler<EventArgs>(Events_AdministrationConsoleLoad);
            AdministrationAddIn.Instance.AdministrationModule.Events.EditorPageLoad -= new EventHandler<EditorPageLoadEventArgs>(Events_EditorPageLoad);

            // Only a service that was actually created is disposed, and clearing the field means a
            // later Service read would create a fresh one.
            if (_service != null)
            {
                _service.Dispose();
                _service = null;
            }
        }
    }

    public class TrainingSecurableOperations : BrariVan.Business.Training.TrainingSecurableOperations
    {
        protected TrainingSecurableOperations()
        { } 
        
        public static TrainingSecurableOperations Instance
        {
            get { return TrainingSecurableOperations._instance; }        
        }

        /// <summary>
        /// Created eagerly when the type is first used; the protected constructor leaves this field
        /// as the only instance created here.
        /// </summary>
        private static TrainingSecurableOperations _instance = new TrainingSecurableOperations();
    }
}

/*
 * Builds the training add-in's configuration panels by name: a landing panel for the training
 * base-data root, and a grid panel for managing courses. GetPanel chooses one of two static
 * builders by the descriptor's PanelName and rejects any other name. The courses panel ties a view
 * over the course table to the module's NewCourse and OpenCourse commands. It also ties it to a
 * DeleteBaseDataCommand that is given the TrainingFactory type and the names of its get and delete
 * methods. The factory is a single instance created when Instance is first read.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;
    using BrariVan.Application.TechnicianClient.AddIn.Administration;
    using BrariVan.Business.Training;
    #endregion

    public class TrainingConfigurationPanelFactory : ConfigurationPanelFactory
    {
        #region private constants ...

        #region Base Data Root Landing Panel constants ...

        /// <summary>
        /// Metadata and help identifiers that are passed unchanged to the landing panel and to the
        /// localizer.
        /// </summary>
        private const int BaseDataRootLandingPanelHelpContextID = -1;
        private const int BaseDataRootLandingPanelDescriptionMetadataID = 4813;
        private const int BaseDataRootLandingPanelUsageDescriptionMetadataID = 3057;

        #endregion

        #region Courses constants ...

        /// <summary>
        /// The courses panel passes CourseMetadataID to the localizer for its section text and
        /// CourseHelpContextId for its help context.
        /// </summary>
        private const int CourseMetadataID = 2747;
        private const int CourseHelpContextId = 1082;

        /// <summary>
        /// String keys for the courses grid: its table, metadata key, view key and key column. The
        /// get and delete names go to DeleteBaseDataCommand together with the TrainingFactory type.
        /// </summary>
        private static readonly string CoursesTableName = "vCOURSE";
        private static readonly string CoursesMetaDataKey = "COURSE";
        private static readonly string CoursesGetMethodName = "GetTrainingCourse";
        private static readonly string CoursesDeleteMethodName = "DeleteTrainingCourse";
        private static readonly string CoursesViewKey = "BaseDataGrid.Courses";
        private const string CoursesId = "ID";

        #endregion

        #endregion

        /// <summary>
        /// Backing field for Instance. The constructor is private, so other classes can obtain the
        /// factory only through that property.
        /// </summary>
        private static TrainingConfigurationPanelFactory _instance;
        private TrainingConfigurationPanelFactory()
        {
        }
        
        internal static TrainingConfigurationPanelFactory Instance
        {
            get
            {
                // Created on first access and returned unchanged afterwards.
                if (_instance == null)
                    _instance = new TrainingConfigurationPanelFactory();
                return _instance;
            }
        }

        /// <summary>
        /// The match on PanelName is exact and case-sensitive. For example, "TrainingBaseDataPanel"
        /// yields the landing panel, while "trainingbasedatapanel" throws NotSupportedException.
        /// </summary>
        public override IConfigurationPanel GetPanel(ConfigurationPanelDescriptor configurationPanelDescriptor)
        {
            IConfigurationPanel panel;

            switch (configurationPanelDescriptor.PanelName)
            {
                case "TrainingBaseDataPanel":
                    panel = CreateBaseDataRootPanel(configurationPanelDescriptor);
                    break;
                case "CoursesBaseDataConfigurationPanel":
                    panel = CreateCoursesConfigurationPanel(configurationPanelDescriptor);
                    break;
                default:
                    throw new System.NotSupportedException("Unknown panel name: " + configurationPanelDescriptor.PanelName);
            }

            return panel;
        }

        /// <summary>
        /// The panel takes its title, small icon and child descriptors from the descriptor. Its two
        /// description texts are localized from metadata identifiers, and its large image is the
        /// add-in's training resource.
        /// </summary>
        private static IConfigurationPanel CreateBaseDataRootPanel(ConfigurationPanelDescriptor configurationPanelDescriptor)
        {
            LandingConfigurationPanel basePanel = new LandingConfigurationPanel(
                configurationPanelDescriptor.PanelName,
                configurationPanelDescriptor.Title,
                BaseDataRootLandingPanelHelpContextID,
                TrainingAddIn.Instance.Localizer.GetLabelLocalized(BaseDataRootLandingPanelDescriptionMetadataID),
                TrainingAddIn.Instance.Localizer.GetLabelLocalized(BaseDataRootLandingPanelUsageDescriptionMetadataID),
                BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.training_48x48,
                configurationPanelDescriptor.SmallIcon,
                configurationPanelDescriptor.ChildConfigurationPanelDescriptors
                );
            
            return basePanel;
        }

        /// <summary>
        /// Builds a ViewDefinition naming the table and metadata key, creates a delete command, and
        /// gets the module's registered create and open commands by key. All of these are handed to
        /// the panel.
        /// </summary>
        private static IConfigurationPanel CreateCoursesConfigurationPanel(ConfigurationPanelDescriptor configurationPanelDescriptor)
        {
            ViewDefinition viewDefinition = new ViewDefinition();
            viewDefinition.TableName = CoursesTableName;
            viewDefinition.MetaDataKey = CoursesMetaDataKey;

            // A new delete command, with its own subscription, is built every time a courses panel
            // is created.
            DeleteBaseDataCommand deleteBaseDataCommand = new DeleteBaseDataCommand(TrainingAddIn.Instance.TrainingModule, //Module
                                                                                    typeof(TrainingFactory), //  Service class type
                                                                                    CoursesGetMethodName, //Get method
                                                                                    CoursesDeleteMethodName, //Delete method
                                                                                    DeleteBaseDataCommand.DefaultObjectLockedTitleID, //Lock message title
                                                                                    DeleteBaseDataCommand.DefaultObjectLockedTextID); //Lock message text

            // The handler is static, so the delegate the command holds refers to no factory or
            // panel instance.
            deleteBaseDataCommand.BaseDataDeleted += new System.EventHandler<BaseDataDeleteEventArgs>(BaseDataWasDeletedHandler);

            // Each as-cast yields null if the registered NewCourse or OpenCourse command is not of
            // the expected type, and the panel is then built with null in that slot.
            BaseDataConfigurationPanel basePanel = new BaseDataConfigurationPanel(
                                                                configurationPanelDescriptor.PanelName,
                                                                configurationPanelDescriptor.Title,
                                                                TrainingAddIn.Instance.Localizer.GetLabelLocalized(CourseMetadataID), //Section Text
                                                                viewDefinition,
                                                                TrainingAddIn.Instance.TrainingModule.Commands["NewCourse"] as CreateEntityCommand,
                                                                TrainingAddIn.Instance.TrainingModule.Commands["OpenCourse"] as OpenLookupTableEntityCommand,
                                                                deleteBaseDataCommand,
                                                                CoursesId,
                                                                BrariVan.Application.TechnicianClient.AddIn.Training.Properties.Resources.TrainingCourses_48x48, //Landing Panel Image
                                                                configurationPanelDescriptor.SmallIcon,
                                                                CourseHelpContextId);

            // The view key is not a constructor argument, so it is set on the built panel before
            // it is returned.
            basePanel.ViewKey = CoursesViewKey;
            return basePanel;
        }

        private static void BaseDataWasDeletedHandler(object sender, BaseDataDeleteEventArgs e)
        {
        }
    }
}

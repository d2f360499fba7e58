/*
 * Holds the shared string keys, numeric ids and shortcut keys used by the training add-in. The
 * command names are keys into the training module's command collection, and UserCourseHistoryPanel
 * fetches its delete, new and open enrollment commands by them. The panel names identify
 * configuration panels. The menu bar keys each pair a dotted key with a numeric id, except the
 * separators.
 */
using System.Windows.Forms;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    public static class TrainingModuleCommandName
    {
        public const string AddInSampleCommand = "AddInSample";
        public const string NewCourse = "NewCourse";
        public const string OpenCourse = "OpenCourse";
        public const string NewCourseEnrollment = "NewCourseEnrollment";
        public const string DeleteCourseEnrollment = "DeleteCourseEnrollment";
        public const string OpenCourseEnrollment = "OpenCourseEnrollment";
        /// <summary>
        /// The stored value differs from the member name, so any lookup by string must use
        /// "OpenUserCourseHistory"; the same applies to SearchCourseHistory and "SearchUsers".
        /// </summary>
        public const string OpenCourseHistory = "OpenUserCourseHistory";
        public const string PrintCourseHistory = "PrintCourseHistory";
        public const string EmailUserCommand = "EmailUser";
        public const string SearchCourseHistory = "SearchUsers";
    }

    public static class TrainingModuleConfigurationPanelNames
    {
        public const string TrainingBaseDataPanel = "TrainingBaseDataPanel";
        public const string CoursesBaseDataConfigurationPanel = "CoursesBaseDataConfigurationPanel";
    }

    public static class TrainingMenuBarKeys
    {
        public const string PrintReport = "File.PrintReport";
        public const int PrintReportId = 3852;

        public const string Open = "File.Open";
        public const int OpenId = 1882;

        public const string OpenPrintSeparator = "OpenPrintSeparator";

        public const string EmailUser = "Edit.EmailUser";
        public const int EmailUserId = 3420;

        public const string ToolsSeparator = "ToolsSeparator";

        public const string SearchSeparator = "SearchSeparator";
        public const string SearchUsers = "Tools.Search";
        public const int SearchUsersId = 536;

        /// <summary>
        /// Keys is a flags enum, so OR-ing a letter with Keys.Control gives the Ctrl+letter
        /// combination, e.g. Ctrl+O here.
        /// </summary>
        public const Keys OpenShortcutKeys = Keys.O | Keys.Control;
        public const Keys PrintShortcutKeys = Keys.P | Keys.Control;
        public const Keys EmailuserShortcutKeys = Keys.E | Keys.Control;
        public const Keys SearchShortcutKeys = Keys.F | Keys.Control;
    }
}

/*
 * Closed set of error codes for the training module. The private constructor leaves these static
 * fields as the only instances, each pairing an identifier string with a default message
 * attribute. Identifiers share the "Module.Training." prefix and run 001 to 009 with no gaps or
 * repeats.
 */
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    public sealed class TrainingModuleErrorCode : ErrorCode
    {
        /// <summary>
        /// Construction is private, so the set of codes can only grow by adding fields to this
        /// class.
        /// </summary>
        private TrainingModuleErrorCode(string code) : base(code) { }

        [DefaultErrorMessage("An error occurred while trying to create a new course")]
        public static readonly TrainingModuleErrorCode NewCourse = new TrainingModuleErrorCode("Module.Training.001");


        [DefaultErrorMessage("An error occurred while trying to open a course")]
        public static readonly TrainingModuleErrorCode OpenCourse = new TrainingModuleErrorCode("Module.Training.002");

        [DefaultErrorMessage("An error occurred while trying to select a course")]
        public static readonly TrainingModuleErrorCode SelectCourse = new TrainingModuleErrorCode("Module.Training.003");

        [DefaultErrorMessage("An error occurred while trying to open a user's course history")]
        public static readonly TrainingModuleErrorCode OpenCourseHistory = new TrainingModuleErrorCode("Module.Training.004");

        [DefaultErrorMessage("An error occurred while trying to print a user's course history")]
        public static readonly TrainingModuleErrorCode PrintCourseHistory = new TrainingModuleErrorCode("Module.Training.005");

        [DefaultErrorMessage("An error occurred while trying to email a user")]
        public static readonly TrainingModuleErrorCode EmailUser = new TrainingModuleErrorCode("Module.Training.006");


        /// <summary>
        /// 007 to 009 cover course enrollments, while 001 to 006 cover courses, course history and
        /// emailing a user.
        /// </summary>
        [DefaultErrorMessage("An error occurred while creating a course enrollment.")]
        public static readonly TrainingModuleErrorCode NewCourseEnrollment = new TrainingModuleErrorCode("Module.Training.007");

        [DefaultErrorMessage("An error occurred while deleting a course enrollment.")]
        public static readonly TrainingModuleErrorCode DeleteCourseEnrollment = new TrainingModuleErrorCode("Module.Training.008");

        [DefaultErrorMessage("An error occurred while opening a course enrollment.")]
        public static readonly TrainingModuleErrorCode OpenCourseEnrollment = new TrainingModuleErrorCode("Module.Training.009");
    }
}

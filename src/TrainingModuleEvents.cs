/*
 * Relays training change notifications. Commands call TraingCourseChanged or
 * CourseEnrollmentChanged, and each forwards the sender and arguments to the subscribers of the
 * matching event, if there are any. The event-argument classes in the Administration namespace
 * pair the changed course or enrollment with its EditableObjectChangeType. For example,
 * DeleteCourseEnrollmentCommand raises CourseEnrollmentChanged with Delete.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Training
{
    #region using ...

    using System;
    using BrariVan.Core.BOM.Training;
    using BrariVan.Core.DataAccess;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.TechnicianClient.AddIn.Administration;

    #endregion

    public sealed class TrainingModuleEvents
    {
        /// <summary>
        /// This class keeps no cache of its own; each read returns the administration add-in's
        /// current DataCache.
        /// </summary>
        internal BOMEntityDataCache DataCache
        {
            get { return AdministrationAddIn.Instance.DataCache; }
        }

        public event EventHandler<TrainingCourseChangeEventArgs> TrainingCourseChange;
        public event EventHandler<CourseEnrollmentChangeEventArgs> CourseEnrollmentChange;

        public TrainingModuleEvents() { }

        /// <summary>
        /// The null check skips raising when nobody has subscribed. Otherwise handlers run
        /// synchronously on the caller's thread, in the order they subscribed.
        /// </summary>
        public void TraingCourseChanged(object sender, TrainingCourseChangeEventArgs args)
        {
            if (TrainingCourseChange != null)
                TrainingCourseChange(sender, args);
        }

        public void CourseEnrollmentChanged(object sender, CourseEnrollmentChangeEventArgs args)
        {
            // Same pattern as the course event, so an exception thrown by a handler reaches the
            // command that raised it.
            if (CourseEnrollmentChange != null)
                CourseEnrollmentChange(sender, args);
        }

        /// <summary>
        /// Clears the course and enrollment change subscribers.
        /// </summary>
        public void Dispose()
        {
            TrainingCourseChange = null;
            CourseEnrollmentChange = null;
        }
    }
}

namespace BrariVan.Application.TechnicianClient.AddIn.Administration
{
    #region using ...

    using BrariVan.Core.BOM.Training;
    using BrariVan.Application.Framework.AOM;

    #endregion

    #region Event Args classes

    /// <summary>
    /// A typed view over the base EditableObject. Its getter casts, so it returns the
    /// TrainingCourse that was passed to the constructor.
    /// </summary>
    public class TrainingCourseChangeEventArgs : EditableObjectChangeEventArgs
    {
        public TrainingCourse TrainingCourse
        {
            get { return (TrainingCourse)EditableObject; }
        }

        public TrainingCourseChangeEventArgs(TrainingCourse trainingCourse, EditableObjectChangeType editableObjectChangeType)
            : base(trainingCourse, editableObjectChangeType)
        {
        }
    }

    /// <summary>
    /// Same pattern for enrollments. The getter casts EditableObject back to the CourseEnrollment
    /// given at construction.
    /// </summary>
    public class CourseEnrollmentChangeEventArgs : EditableObjectChangeEventArgs
    {
        public CourseEnrollment CourseEnrollment
        {
            get { return (CourseEnrollment)EditableObject; }
        }

        public CourseEnrollmentChangeEventArgs(CourseEnrollment courseEnrollment, EditableObjectChangeType editableObjectChangeType)
            : base(courseEnrollment, editableObjectChangeType)
        {
        }
    }

    #endregion
}

namespace BrariVan.Core.BOM.Training
{
    #region using ...

    using System;
    using System.ComponentModel;
    using BrariVan.Core.BOM.Administration;

    #endregion

    /// <summary>
    /// The enrollment of a user in a training course.
    /// </summary>
    public class CourseEnrollment
    {
        #region Public Properties

        /// <summary>
        /// The enrollment id; 0 until it is saved.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The course's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The course the user is enrolled in.
        /// </summary>
        [Browsable(false)]
        public TrainingCourse TrainingCourse { get; set; }

        /// <summary>
        /// The enrolled user.
        /// </summary>
        [Browsable(false)]
        public User User { get; set; }

        /// <summary>
        /// Where the course takes place.
        /// </summary>
        public LocationInfo Location { get; set; }

        /// <summary>
        /// When the user starts the course.
        /// </summary>
        public DateTime CourseStartDate { get; set; }

        /// <summary>
        /// Whether the user has completed the course.
        /// </summary>
        public bool IsCompleted { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a member-wise copy; the id only when includeId, the course and user references
        /// only when includeReferences.
        /// </summary>
        public object Clone(bool includeId, bool includeReferences)
        {
            CourseEnrollment clone = (CourseEnrollment)this.MemberwiseClone();
            if (!includeId)
            {
                clone.Id = 0;
            }

            if (!includeReferences)
            {
                clone.TrainingCourse = null;
                clone.User = null;
            }

            return clone;
        }

        #endregion
    }
}

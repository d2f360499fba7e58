namespace BrariVan.Core.BOM.Training
{
    /// <summary>
    /// The id and name of a course, as a grid row or a combo box item shows it.
    /// </summary>
    public class TrainingCourseInfo
    {
        #region Public Properties

        /// <summary>
        /// The course id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The course name.
        /// </summary>
        public string Name { get; set; }

        #endregion

        /// <summary>
        /// Returns the course name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}

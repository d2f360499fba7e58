namespace BrariVan.Core.BOM.Training
{
    #region using ...

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// A list of training courses.
    /// </summary>
    public class TrainingCourseCollection : List<TrainingCourse>
    {
    }
}

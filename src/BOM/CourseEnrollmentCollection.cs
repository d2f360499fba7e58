namespace BrariVan.Core.BOM.Training
{
    #region using ...

    using System.ComponentModel;

    #endregion

    /// <summary>
    /// A user's course enrollments, as a grid binds them (Contains compares by reference).
    /// </summary>
    public class CourseEnrollmentCollection : BindingList<CourseEnrollment>
    {
    }
}

namespace BrariVan.Business.Training
{
    #region using ...

    using System;
    using System.Data;
    using BrariVan.Core.BOM.Administration;
    using BrariVan.Core.BOM.Training;
    using BrariVan.Core.DataAccess;

    #endregion

    /// <summary>
    /// Reads and writes courses and course enrollments. Reads run now on the given session; writes
    /// are queued for its SaveChanges and read the object's values when they run.
    /// </summary>
    public class Training : IDisposable
    {
        #region SQL

        private const string CourseColumns =
            "c.Id, c.Name, c.Type, c.Cost, c.CourseStartDate, c.ScheduleComment, c.Description, c.InstructorName, " +
            "c.LocationId, l.Name AS LocationName, c.ContactName, c.ContactPhone, c.ContactPhoneExtension, c.ContactFax";

        private const string CourseSelect =
            "SELECT " + CourseColumns + " FROM COURSE c LEFT JOIN LOCATION l ON l.LocationId = c.LocationId ";

        #endregion

        internal Training()
        {
        }

        #region Courses

        /// <summary>
        /// Inserts the course (Id 0, a new id is assigned) or updates it.
        /// </summary>
        public void PersistTrainingCourse(DBSession dbSession, TrainingCourse course)
        {
            dbSession.Defer(() =>
            {
                TrainingCourseContactInfo contact = course.ContactInformation;
                int id = course.Id == 0 ? NextId(dbSession, "COURSE") : course.Id;
                string sql = course.Id == 0
                    ? "INSERT INTO COURSE (Id, Name, Type, Cost, CourseStartDate, ScheduleComment, Description, InstructorName, " +
                      "LocationId, ContactName, ContactPhone, ContactPhoneExtension, ContactFax) " +
                      "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)"
                    : "UPDATE COURSE SET Name = @p1, Type = @p2, Cost = @p3, CourseStartDate = @p4, ScheduleComment = @p5, " +
                      "Description = @p6, InstructorName = @p7, LocationId = @p8, ContactName = @p9, ContactPhone = @p10, " +
                      "ContactPhoneExtension = @p11, ContactFax = @p12 WHERE Id = @p0";
                dbSession.Execute(sql, id, course.Name, course.Type, course.Cost, course.CourseStartDate, course.ScheduleComment,
                    course.Description, course.InstructorName, course.Location == null ? null : (object)course.Location.Id,
                    contact.Name, contact.Phone.Number, contact.Phone.Extension, contact.Fax.Number);
                course.Id = id;
            });
        }

        /// <summary>
        /// Returns the courses with the given name, surrounding spaces ignored.
        /// </summary>
        public TrainingCourseCollection FindTrainingCoursesByName(DBSession dbSession, string name)
        {
            TrainingCourseCollection courses = new TrainingCourseCollection();
            foreach (DataRow row in dbSession.Query(CourseSelect + "WHERE TRIM(c.Name) = TRIM(@p0) ORDER BY c.Id", name).Rows)
            {
                courses.Add(ToCourse(row));
            }

            return courses;
        }

        /// <summary>
        /// Returns the course with the given id, or null.
        /// </summary>
        public TrainingCourse GetTrainingCourse(DBSession dbSession, int id)
        {
            DataTable table = dbSession.Query(CourseSelect + "WHERE c.Id = @p0", id);
            return table.Rows.Count == 0 ? null : ToCourse(table.Rows[0]);
        }

        /// <summary>
        /// Returns the id and name of the course with the given id, or null.
        /// </summary>
        public TrainingCourseInfo GetTrainingCourseInfo(DBSession dbSession, int id)
        {
            DataTable table = dbSession.Query("SELECT Id, Name FROM COURSE WHERE Id = @p0", id);
            if (table.Rows.Count == 0)
            {
                return null;
            }

            return new TrainingCourseInfo { Id = ToInt(table.Rows[0]["Id"]), Name = ToText(table.Rows[0]["Name"]) };
        }

        /// <summary>
        /// Returns the course of the info, or null when the info is null or the course is gone.
        /// </summary>
        public TrainingCourse Convert(DBSession dbSession, TrainingCourseInfo info)
        {
            return info == null ? null : this.GetTrainingCourse(dbSession, info.Id);
        }

        /// <summary>
        /// Deletes the course; the database refuses when an enrollment uses it.
        /// </summary>
        public void DeleteTrainingCourse(DBSession dbSession, TrainingCourse course)
        {
            dbSession.Defer(() => dbSession.Execute("DELETE FROM COURSE WHERE Id = @p0", course.Id));
        }

        #endregion

        #region Enrollments

        /// <summary>
        /// Returns a new, unsaved enrollment of the user in the course, filled from the course.
        /// </summary>
        public CourseEnrollment CreateCourseEnrollment(DBSession dbSession, TrainingCourse course, User user)
        {
            return new CourseEnrollment
            {
                Name = course.Name,
                TrainingCourse = course,
                User = user,
                Location = course.Location,
                CourseStartDate = course.CourseStartDate
            };
        }

        /// <summary>
        /// Returns the user's enrollments ordered by start date, each with its course.
        /// </summary>
        public CourseEnrollmentCollection FindCourseEnrollments(DBSession dbSession, User user)
        {
            CourseEnrollmentCollection enrollments = new CourseEnrollmentCollection();
            string sql = "SELECT h.Id AS EnrollmentId, h.CourseStartDate AS EnrollmentStartDate, h.IsCompleted, " + CourseColumns +
                " FROM TRAIHIST h JOIN COURSE c ON c.Id = h.CourseId LEFT JOIN LOCATION l ON l.LocationId = c.LocationId" +
                " WHERE h.UserId = @p0 ORDER BY h.CourseStartDate, h.Id";
            foreach (DataRow row in dbSession.Query(sql, user.Id).Rows)
            {
                CourseEnrollment enrollment = this.CreateCourseEnrollment(dbSession, ToCourse(row), user);
                enrollment.Id = ToInt(row["EnrollmentId"]);
                enrollment.CourseStartDate = ToDate(row["EnrollmentStartDate"]);
                enrollment.IsCompleted = row["IsCompleted"] != DBNull.Value && System.Convert.ToBoolean(row["IsCompleted"]);
                enrollments.Add(enrollment);
            }

            return enrollments;
        }

        /// <summary>
        /// Deletes the enrollment (by the id it has when the write runs).
        /// </summary>
        public void DeleteCourseEnrollment(DBSession dbSession, CourseEnrollment enrollment)
        {
            dbSession.Defer(() => dbSession.Execute("DELETE FROM TRAIHIST WHERE Id = @p0", enrollment.Id));
        }

        /// <summary>
        /// Inserts the enrollment (Id 0, a new id is assigned) or updates its start date and completion.
        /// </summary>
        public void PersistCourseEnrollment(DBSession dbSession, CourseEnrollment enrollment)
        {
            dbSession.Defer(() =>
            {
                if (enrollment.Id == 0)
                {
                    int id = NextId(dbSession, "TRAIHIST");
                    dbSession.Execute("INSERT INTO TRAIHIST (Id, CourseId, UserId, CourseStartDate, IsCompleted) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        id, enrollment.TrainingCourse.Id, enrollment.User.Id, enrollment.CourseStartDate, enrollment.IsCompleted);
                    enrollment.Id = id;
                }
                else
                {
                    dbSession.Execute("UPDATE TRAIHIST SET CourseStartDate = @p1, IsCompleted = @p2 WHERE Id = @p0",
                        enrollment.Id, enrollment.CourseStartDate, enrollment.IsCompleted);
                }
            });
        }

        #endregion

        /// <summary>
        /// Holds no resources.
        /// </summary>
        public void Dispose()
        {
        }

        #region Helpers

        private static int NextId(DBSession dbSession, string table)
        {
            return ToInt(dbSession.Query("SELECT IFNULL(MAX(Id), 0) + 1 FROM " + table).Rows[0][0]);
        }

        private static TrainingCourse ToCourse(DataRow row)
        {
            TrainingCourse course = new TrainingCourse
            {
                Id = ToInt(row["Id"]),
                Name = ToText(row["Name"]),
                Type = ToText(row["Type"]),
                Cost = row["Cost"] == DBNull.Value ? 0m : System.Convert.ToDecimal(row["Cost"]),
                CourseStartDate = ToDate(row["CourseStartDate"]),
                ScheduleComment = ToText(row["ScheduleComment"]),
                Description = ToText(row["Description"]),
                InstructorName = ToText(row["InstructorName"]),
                Location = row["LocationId"] == DBNull.Value ? null : new LocationInfo(ToInt(row["LocationId"]), ToText(row["LocationName"]))
            };
            TrainingCourseContactInfo contact = course.ContactInformation;
            contact.Name = ToText(row["ContactName"]);
            contact.Phone.Number = ToText(row["ContactPhone"]);
            contact.Phone.Extension = ToText(row["ContactPhoneExtension"]);
            contact.Fax.Number = ToText(row["ContactFax"]);
            return course;
        }

        private static int ToInt(object value)
        {
            return System.Convert.ToInt32(value);
        }

        private static string ToText(object value)
        {
            return value == DBNull.Value ? null : System.Convert.ToString(value);
        }

        private static DateTime ToDate(object value)
        {
            return value == DBNull.Value ? DateTime.MinValue : System.Convert.ToDateTime(value);
        }

        #endregion
    }
}

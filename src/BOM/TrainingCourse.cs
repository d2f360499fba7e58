namespace BrariVan.Core.BOM.Training
{
    #region using ...

    using System;
    using System.ComponentModel;
    using BrariVan.Core.BOM.Administration;

    #endregion

    /// <summary>
    /// A training course users can be enrolled in; edits can be undone through IEditableObject.
    /// </summary>
    public class TrainingCourse : IEditableObject
    {
        #region Fields

        private readonly TrainingCourseContactInfo _contactInformation = new TrainingCourseContactInfo();

        /// <summary>
        /// The values at BeginEdit; null when no edit is in progress.
        /// </summary>
        private TrainingCourse _snapshot;

        /// <summary>
        /// The contact values at BeginEdit: name, phone number, extension, fax number.
        /// </summary>
        private string[] _contactSnapshot;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new course starting today.
        /// </summary>
        public TrainingCourse()
        {
            this.CourseStartDate = DateTime.Today;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The course id; 0 until it is saved.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The course name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The kind of course.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// The course fee.
        /// </summary>
        public decimal Cost { get; set; }

        /// <summary>
        /// When the course starts.
        /// </summary>
        public DateTime CourseStartDate { get; set; }

        /// <summary>
        /// A note on the course schedule.
        /// </summary>
        public string ScheduleComment { get; set; }

        /// <summary>
        /// What the course is about.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Who teaches the course.
        /// </summary>
        public string InstructorName { get; set; }

        /// <summary>
        /// Where the course takes place.
        /// </summary>
        public LocationInfo Location { get; set; }

        /// <summary>
        /// Whom to contact about the course (never null).
        /// </summary>
        public TrainingCourseContactInfo ContactInformation
        {
            get { return this._contactInformation; }
        }

        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Keeps a snapshot of every value; ignored while an edit is already in progress.
        /// </summary>
        public void BeginEdit()
        {
            if (this._snapshot == null)
            {
                TrainingCourseContactInfo contact = this._contactInformation;
                this._snapshot = (TrainingCourse)this.MemberwiseClone();
                this._contactSnapshot = new[] { contact.Name, contact.Phone.Number, contact.Phone.Extension, contact.Fax.Number };
            }
        }

        /// <summary>
        /// Restores the values kept by BeginEdit.
        /// </summary>
        public void CancelEdit()
        {
            TrainingCourse snapshot = this._snapshot;
            if (snapshot == null)
            {
                return;
            }

            this.Id = snapshot.Id;
            this.Name = snapshot.Name;
            this.Type = snapshot.Type;
            this.Cost = snapshot.Cost;
            this.CourseStartDate = snapshot.CourseStartDate;
            this.ScheduleComment = snapshot.ScheduleComment;
            this.Description = snapshot.Description;
            this.InstructorName = snapshot.InstructorName;
            this.Location = snapshot.Location;

            TrainingCourseContactInfo contact = this._contactInformation;
            contact.Name = this._contactSnapshot[0];
            contact.Phone.Number = this._contactSnapshot[1];
            contact.Phone.Extension = this._contactSnapshot[2];
            contact.Fax.Number = this._contactSnapshot[3];
            this.EndEdit();
        }

        /// <summary>
        /// Keeps the current values and drops the snapshot.
        /// </summary>
        public void EndEdit()
        {
            this._snapshot = null;
            this._contactSnapshot = null;
        }

        #endregion
    }
}

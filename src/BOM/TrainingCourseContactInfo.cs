namespace BrariVan.Core.BOM.Training
{
    #region using ...

    using BrariVan.Core.BOM;

    #endregion

    /// <summary>
    /// Whom to contact about a course: a name, a phone and a fax (both never null).
    /// </summary>
    public class TrainingCourseContactInfo
    {
        #region Fields

        private readonly PhoneContact _phone = new PhoneContact();

        private readonly FaxContact _fax = new FaxContact();

        #endregion

        #region Public Properties

        /// <summary>
        /// The contact's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The contact's phone number and extension.
        /// </summary>
        public PhoneContact Phone
        {
            get { return this._phone; }
        }

        /// <summary>
        /// The contact's fax number.
        /// </summary>
        public FaxContact Fax
        {
            get { return this._fax; }
        }

        #endregion
    }
}

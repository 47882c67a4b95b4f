using System;

namespace BrameLix
{
    /// <summary>
    ///     Class that describes license.
    /// </summary>
    public class LicenseInfo
    {
        #region Private Members
        private readonly int _licenseSize;
        private readonly DateTime _startDate;
        private int _duration;
        private LicenseType _type;
        private string _key;
        /// <summary>
        /// These placeholder owner details remain until the setters replace them.
        /// </summary>
        private string _firstName = "Temporary/Non licensed software";
        private string _lastName = "Temporary/Non licensed software";
        private string _email = "Temporary/Non licensed software";
        private string _licensedApplication = string.Empty;
        /// <summary>
        /// int.MinValue means any version is licensed.
        /// </summary>
        private int _version = int.MinValue;
        private string _company = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        ///     Ctor.
        /// </summary>
        public LicenseInfo()
            : this(1, 30, "TEMPORARY")
        {
        }
        /// <summary>
        ///     Ctor.
        /// </summary>
        /// <param name="nLicenseSize">Number of licenses.</param>
        /// <param name="nDuration">License length in days.</param>
        /// <param name="sLicenseType">Type of license.</param>
        public LicenseInfo(int nLicenseSize, int nDuration, string sLicenseType)
        {
            // The parameterless constructor passes 1 license, 30 days and type TEMPORARY.
            _licenseSize = nLicenseSize;
            _duration = nDuration;
            // Parsing ignores case, so "temporary" also works. A null string or a name that is not
            // a LicenseType member throws, and no instance is created.
            _type = (LicenseType)Enum.Parse(typeof(LicenseType), sLicenseType, true);
        }
        #endregion

        #region Public Properties
        /// <summary>
        ///     First name of the license owner.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        /// <summary>
        ///     Last name of the license owner.
        /// </summary>
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        /// <summary>
        ///     E-mail of the license owner.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        /// <summary>
        ///     Number of licenses.
        /// </summary>
        public int LicenseSize
        {
            get { return _licenseSize; }
        }

        /// <summary>
        ///     License start date.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
        }

        /// <summary>
        ///     License duration. 0 - Permanent license.
        /// </summary>
        public int Duration
        {
            get { return _duration; }
        }
        /// <summary>
        ///     License type.
        /// </summary>
        public LicenseType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        ///     Software name for that license was created.
        /// </summary>
        public string LicensedApplication
        {
            get { return _licensedApplication; }
            set { _licensedApplication = value; }
        }

        /// <summary>
        ///     Version of the software for which the license is giving. int.MinValue - Any version licensed.
        /// </summary>
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        ///     Company name owner of the license.
        /// </summary>
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }
        /// <summary>
        ///     License key.
        /// </summary>
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        #endregion
    }
}

using System.Text;

namespace BrameLix
{
    /// <summary>
    ///     Factory class for LicenseInfo objects. 
    /// </summary>
    public class LicenseFactory
    {
        #region Private Members
        private string _key;
        #endregion

        #region Constructors
        /// <summary>
        ///     Ctor
        /// </summary>
        public LicenseFactory()
            : this(LicenseConfig.DefaultKey)
        {
        }
        /// <summary>
        ///     Ctor
        /// </summary>
        /// <param name="key">String used to decrypt license</param>
        public LicenseFactory(string key)
        {
            // Stored as given. It is encoded as UTF-8 only in GetNewLicense, so a null key fails
            // there and not here.
            _key = key;
        }
        #endregion

        #region Methods
        /// <summary>
        ///     Decrypts the key; no license instance is created.
        /// </summary>
        /// <returns>Always null</returns>
        public LicenseInfo GetNewLicense()
        {
            CipherHelper.DecryptIV(Encoding.UTF8.GetBytes(_key));

            return null;
        }
        #endregion
    }

}

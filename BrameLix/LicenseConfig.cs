namespace BrameLix
{
    public static class LicenseConfig
    {
        public static string Application = "DBTYP.NET";
        public static string Version = "2008";
        /// <summary>
        /// Key used by the parameterless LicenseFactory constructor.
        /// </summary>
        public static string DefaultKey = "2004A";
    }
}

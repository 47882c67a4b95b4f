namespace BrameLix
{
    /// <summary>
    /// Kind of licence; LicenseInfo parses its name from text.
    /// </summary>
    public enum LicenseType
    {
        TEMPORARY
    }
}

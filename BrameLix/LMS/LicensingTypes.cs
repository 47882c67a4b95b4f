using System;
using System.Xml.Serialization;

namespace BrameLix.LMS
{
    /// <summary>
    /// What the licensing service asks the program to do with its answer.
    /// </summary>
    public enum ResponseCommand
    {
        SHUTDOWN,
        ACTIVATION,
        LICENSE
    }

    public enum LicensingResponseType
    {
        SYSTEM,
        INFO
    }

    /// <summary>
    /// The licence text as the service sends it: decimal bytes separated by dashes or newlines.
    /// It reads as that text wherever a string is wanted.
    /// </summary>
    public class EncryptedLicense
    {
        [XmlText]
        public string Value;

        public static implicit operator string(EncryptedLicense license)
        {
            return license.Value;
        }
    }

    /// <summary>
    /// The service's answer; the program keeps it as the licence file.
    /// </summary>
    public class LicensingResponse
    {
        public EncryptedLicense License;
        public ResponseCommand ResponseCommand;
        public LicensingResponseType ResponseType;
        public string Message;
    }

    /// <summary>
    /// The daily check sent to the service: the licence in use and who uses it.
    /// </summary>
    public class LicensingRequest
    {
        public License License;
        public string MachineName;
        public string UserDomainName;
        public string UserName;
    }

    /// <summary>
    /// A licence as its text states it.
    /// </summary>
    public class License
    {
        public string FirstName;
        public string LastName;
        public string Email;
        public string Application;
        public string Company;
        public int Size;
        public int Duration;
        public int Version;
        public int LicenseId;
        public int StartDay;
        public int StartMonth;
        public int StartYear;
        public DateTime StartDate;
        public Guid Guid;
    }
}

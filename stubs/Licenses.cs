// Stand-in for the vendor's licence web service client (a SOAP proxy at the URL in BrameLix's
// settings). No licence server can be reached here, so this stand-in refuses every request: it
// never sends a licence and tells the program to shut down.
namespace BrameLix.LMS
{
    public class Licenses
    {
        private const string Refusal = "The licence server refused the request: no licence is granted.";

        public Licenses()
        {
        }

        public LicensingResponse ValidateLicense(string key, string machineName, string userDomainName, string userName)
        {
            return Refuse();
        }

        public LicensingResponse SoftwareActivation(LicensingRequest request)
        {
            return Refuse();
        }

        private static LicensingResponse Refuse()
        {
            LicensingResponse response = new LicensingResponse();
            response.ResponseType = LicensingResponseType.SYSTEM;
            response.ResponseCommand = ResponseCommand.SHUTDOWN;
            response.Message = Refusal;
            return response;
        }
    }
}

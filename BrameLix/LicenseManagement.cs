/*
 * Checks the product license at startup and when a key is activated, and shows a message or exits
 * the application when a check fails. A licensing response is kept as XML in dbtypsys.lcs in the
 * working directory. Loading decrypts the license inside that response and parses it. The local
 * check then tests the application name and the expiry date. SoftwareActivation also asks the LMS
 * service to confirm the license, at most about once a day, using a date stored in DBTyp.exe's
 * config. The service reply is acted on through HandleLicensingResponse. The loaded license is
 * shared in the static CurrentLicense.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using BrameLix.LMS;

namespace BrameLix
{
    /// <summary>
    /// Result of a licensing check: Valid tells the caller whether to continue, Shutdown whether to
    /// close, and LicensingResponse carries the service reply when one was fetched.
    /// </summary>
    public struct LicenseHandling
    {
        public bool Valid;
        public bool Shutdown;
        public LicensingResponse LicensingResponse;

        /// <summary>
        /// Leaves LicensingResponse null; only the paths that call the service fill it in
        /// afterwards.
        /// </summary>
        public LicenseHandling(bool valid, bool shutdown)
        {
            Valid = valid;
            Shutdown = shutdown;
            LicensingResponse = null;
        }
    }

    public class LicenseManagement
    {
        /// <summary>
        /// Static, so it is shared by all instances; it holds the license decoded from the stored
        /// file, and InternalHandling sets it to null after a failed load.
        /// </summary>
        public static LMS.License CurrentLicense;

        public LicenseManagement() { }

        /// <summary>
        /// Loads the stored response, then decrypts and parses its license into CurrentLicense
        /// without validating it; any failure, such as a missing or malformed file, leaves
        /// CurrentLicense null.
        /// </summary>
        public void InternalHandling()
        {
            try
            {
                LMS.License lic = null;
                LicensingResponse internalLic = this.DeserializeFromFile("dbtypsys.lcs");
                EncryptedLicense encrLicense = internalLic.License;
                String resp = License.DecryptKey(encrLicense);
                lic = License.GetLicenseFromResponseMessage(resp);
                CurrentLicense = lic;
            }
            catch
            {
                CurrentLicense = null;
            }
        }

        /// <summary>
        /// Sends the key with the machine, domain and user names to the service and writes the
        /// reply over the stored file, so later loads use it. The result is always Valid without
        /// Shutdown; service or file exceptions reach the caller.
        /// </summary>
        public LicenseHandling ActivateLicense(String licenseActivationKey)
        {
            LicenseHandling res = new LicenseHandling(true, false);
            Licenses lics = new Licenses();
            LicensingResponse response = lics.ValidateLicense(licenseActivationKey, Environment.MachineName, Environment.UserDomainName, Environment.UserName);
            this.SerializeToFile(response, "dbtypsys.lcs");
            res.LicensingResponse = response;
            return res;
        }

        public LicenseHandling SoftwareActivation()
        {
            LMS.License lic = null;
            Licenses lics = new Licenses();
            LicenseHandling returnInternal;
            LicensingResponse internalLic;
            string resp = "";
            // Any failure reading, decrypting or parsing the file lands in the catch. There
            // HandleLicenseInternal(null) always yields an invalid result, so this path always
            // returns early with Shutdown set.
            try
            {
                internalLic = this.DeserializeFromFile("dbtypsys.lcs");
                EncryptedLicense encrLicense = internalLic.License;
                resp = License.DecryptKey(encrLicense);
                lic = License.GetLicenseFromResponseMessage(resp);
                CurrentLicense = lic;
            }
            catch (Exception)
            {
                returnInternal = this.HandleLicenseInternal(null);
                if (!returnInternal.Valid)
                {
                    return returnInternal;
                }
            }

            // Reached only after a successful load; checks the application name and expiry
            // locally.
            returnInternal = this.HandleLicenseInternal(lic);

            try
            {
                if (returnInternal.Valid)
                {
                    bool needActivation = true;
                    string k;
                    // The setting is read from the config of DBTyp.exe in the current working
                    // directory, which may differ from this assembly's folder.
                    string exePath = Path.Combine(Environment.CurrentDirectory, "DBTyp.exe");
                    Configuration config = ConfigurationManager.OpenExeConfiguration(exePath);
                    ConfigurationManager.RefreshSection(exePath + ".config");
                    // "dt" holds the date of the last service check. Example: a stored 10 March
                    // parses as midnight, plus one day is 11 March 00:00. Runs on 10 March skip
                    // the service; runs on 11 March or later call it and store today.
                    if (config.AppSettings.Settings["dt"] != null)
                    {
                        k = config.AppSettings.Settings["dt"].Value;
                        DateTime last = Convert.ToDateTime(k);
                        DateTime dLastWeekTime = last.AddDays(1);
                        DateTime now = DateTime.Now;
                        if (dLastWeekTime > now)
                            needActivation = false;
                        if (needActivation)
                        {
                            config.AppSettings.Settings["dt"].Value = DateTime.Today.ToShortDateString();
                            config.Save(ConfigurationSaveMode.Modified);
                        }
                    }
                    else
                    {
                        // On first run the setting is created with today's date and needActivation
                        // stays true, so the service is called at once.
                        config.AppSettings.Settings.Add("dt", DateTime.Today.ToShortDateString());
                        config.Save(ConfigurationSaveMode.Modified);
                    }

                    if (needActivation)
                    {
                        LicensingRequest request = new LicensingRequest();

                        request.License = lic;
                        request.MachineName = Environment.MachineName;
                        request.UserDomainName = Environment.UserDomainName;
                        request.UserName = Environment.UserName;

                        // The reply is acted on (message or exit) before it is returned. Failures
                        // here or in the config handling are swallowed by the empty catch, which
                        // returns the local result unchanged.
                        LicensingResponse response = lics.SoftwareActivation(request);
                        HandleLicensingResponse(response);
                        returnInternal.LicensingResponse = response;
                    }
                }
            }
            catch (Exception) { }

            return returnInternal;
        }

        /// <summary>
        /// Runs the same load and local check as SoftwareActivation() but without the config date
        /// or service call, so LicensingResponse stays null.
        /// </summary>
        public LicenseHandling SoftwareActivation(bool justInternalHandling)
        {
            LMS.License lic = null;
            Licenses lics = new Licenses();
            LicenseHandling returnInternal;
            try
            {
                LicensingResponse internalLic = this.DeserializeFromFile("dbtypsys.lcs");
                EncryptedLicense encrLicense = internalLic.License;
                string resp = License.DecryptKey(encrLicense);
                lic = License.GetLicenseFromResponseMessage(resp);
                CurrentLicense = lic;
            }
            catch (Exception)
            {
                returnInternal = this.HandleLicenseInternal(null);
                if (!returnInternal.Valid)
                {
                    return returnInternal;
                }
            }

            returnInternal = this.HandleLicenseInternal(lic);
            return returnInternal;
        }

        /// <summary>
        /// Fails if the license is missing or its Application does not start with "dbtyp.net"
        /// ignoring case. It also fails if a positive Duration has run out; Duration 0 or below
        /// never expires. Example: start 1 January with Duration 30 ends 31 January 00:00. A name
        /// under nine characters or an impossible start date throws, which the catch turns into an
        /// invalid result with shutdown.
        /// </summary>
        private LicenseHandling HandleLicenseInternal(LMS.License license)
        {
            try
            {
                if (license == null)
                {
                    return new LicenseHandling(false, true);
                }
                else
                {
                    if (license.Application.ToLower().Substring(0, 9) != "dbtyp.net")
                    {
                        return new LicenseHandling(false, true);
                    }
                    else
                    {
                        DateTime dtLicenseStart = new DateTime(license.StartYear, license.StartMonth, license.StartDay);
                        DateTime dtLicenseEnd = dtLicenseStart.AddDays(license.Duration);
                        if (license.Duration > 0)
                        {
                            if (dtLicenseEnd < DateTime.Now)
                            {
                                return new LicenseHandling(false, true);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return new LicenseHandling(false, true);
            }

            return new LicenseHandling(true, false);
        }

        /// <summary>
        /// Same checks, except the name must equal "dbtyp.net" exactly, ignoring case. The result
        /// is a bool, and when bKillAppOnFail is true each failing branch calls KillApp before
        /// returning false.
        /// </summary>
        private bool HandleLicenseInternal(LMS.License license, bool bKillAppOnFail)
        {
            try
            {
                if (license == null)
                {
                    if (bKillAppOnFail)
                        KillApp();
                    return false;
                }
                else
                {
                    if (license.Application.ToLower() != "dbtyp.net")
                    {
                        if (bKillAppOnFail)
                            KillApp();
                        return false;
                    }
                    else
                    {
                        DateTime dtLicenseStart = new DateTime(license.StartYear, license.StartMonth, license.StartDay);
                        if (license.Duration > 0)
                        {
                            if (dtLicenseStart.AddDays(license.Duration) < DateTime.Now)
                            {
                                if (bKillAppOnFail)
                                    KillApp();
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception) 
            {
                if (bKillAppOnFail)
                    KillApp();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the fixed notice in a modal dialog, then calls Application.Exit; the finally runs
        /// Exit even if creating or showing the dialog throws.
        /// </summary>
        public static void KillApp()
        {
            string html = @"<html><head>
            <style type='text/css'>	
				body {
                   color: #ffffff;
                   background-color:#014471;
                   margin: 10px;
                   font-family: arial, verdana, helvetica;
                   font-size: 11px;
                }
                p
                {
                    padding-left: 3px;
                    text-align:left;
                }
                h1  {
                    font-family: Tahoma, Arial, Helvetica;
                    font-size:  12px;
                    font-weight:    bold;
                    color: #ffffff;
                }
                a.foot:link, a.foot:visited
                {
                color: #cd3f4f;
                text-decoration: underline;
                }

                a.foot:hover
                 {
                color: #cd3f4f;
                text-decoration: none;
                }
			</style></head>
            <body><h1>Unauthorized software use!!!</h1>
                You are using an unauthorized copy of DBTYP.NET Studio. Application will shut down now. 
                   <p>To be able to use DBTYP.NET Studio you need valid license which you can get by purchasing application at <a href='http://eshop.vendor.example' target='_blank' class='foot'>Vendor online shop site</a></p>
                    <p>If you think that you have licensed copy of DBTYP.NET Studio please contact our sales department at <a href='mailto:sales@vendor.example' class='foot'>sales@vendor.example</a></p>
                    </body></html>";
            try
            {
                using (LormezoMessage mess = new LormezoMessage(true))
                {
                    mess.Message = html;
                    mess.ShowDialog();
                }
            }
            finally
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Returns the same markup that KillApp shows, for callers that display it themselves.
        /// </summary>
        public static string GetWarningMessage()
        {
            return @"<html><head>
            <style type='text/css'>	
				body {
                   color: #ffffff;
                   background-color:#014471;
                   margin: 10px;
                   font-family: arial, verdana, helvetica;
                   font-size: 11px;
                }
                p
                {
                    padding-left: 3px;
                    text-align:left;
                }
                h1  {
                    font-family: Tahoma, Arial, Helvetica;
                    font-size:  12px;
                    font-weight:    bold;
                    color: #ffffff;
                }
                a.foot:link, a.foot:visited
                {
                color: #cd3f4f;
                text-decoration: underline;
                }

                a.foot:hover
                 {
                color: #cd3f4f;
                text-decoration: none;
                }
			</style></head>
            <body><h1>Unauthorized software use!!!</h1>
                You are using an unauthorized copy of DBTYP.NET Studio. Application will shut down now. 
                   <p>To be able to use DBTYP.NET Studio you need valid license which you can get by purchasing application at <a href='http://eshop.vendor.example' target='_blank' class='foot'>Vendor online shop site</a></p>
                    <p>If you think that you have licensed copy of DBTYP.NET Studio please contact our sales department at <a href='mailto:sales@vendor.example' class='foot'>sales@vendor.example</a></p>
                    </body></html>";
        }
        /// <summary>
        /// Acts only on three type/command pairs and ignores all others. shutdown is true only for
        /// SHUTDOWN, so both INFO branches pass false. A null response throws
        /// NullReferenceException.
        /// </summary>
        public static void HandleLicensingResponse(LicensingResponse licResponse)
        {
            bool shutdown = false;
            if (licResponse.ResponseCommand == ResponseCommand.SHUTDOWN)
            {
                shutdown = true;
            }
            // Shows the service message and exits the application after the dialog closes.
            if (licResponse.ResponseType == LicensingResponseType.SYSTEM && licResponse.ResponseCommand == ResponseCommand.SHUTDOWN)
            {
                using (LormezoMessage mess = new LormezoMessage(shutdown))
                {
                    mess.Message = licResponse.Message;
                    mess.ShowDialog();
                    Application.Exit();
                }
            }
            else if (licResponse.ResponseType == LicensingResponseType.INFO && licResponse.ResponseCommand == ResponseCommand.ACTIVATION)
            {
                using (LormezoMessage mess = new LormezoMessage(shutdown))
                {
                    mess.Message = licResponse.Message;
                    mess.ShowDialog();
                }
            }
            else if (licResponse.ResponseType == LicensingResponseType.INFO && licResponse.ResponseCommand == ResponseCommand.LICENSE)
            {
                using (LormezoMessage mess = new LormezoMessage(shutdown))
                {
                    // An empty LICENSE message is not shown, though the dialog is still created
                    // and disposed.
                    if (licResponse.Message.Length > 0)
                    {
                        mess.Message = licResponse.Message;
                        mess.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing file; a relative name resolves against the current
        /// working directory, where the loaders also read it.
        /// </summary>
        private void SerializeToFile(LicensingResponse resp, String filename)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(LicensingResponse));

            FileStream respstream = new FileStream(filename, FileMode.Create);
            formatter.Serialize(respstream, resp);
            respstream.Close();
        }

        /// <summary>
        /// DTDs are prohibited and no resolver is set, so parsing loads no outside resources. A
        /// missing file throws FileNotFoundException; bad XML makes the serializer throw
        /// InvalidOperationException.
        /// </summary>
        private LicensingResponse DeserializeFromFile(String filename)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(LicensingResponse));
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            FileStream respstream = new FileStream(filename, FileMode.Open);
            XmlReader reader = XmlReader.Create(respstream, settings);
            LicensingResponse resp = (LicensingResponse)formatter.Deserialize(reader);
            reader.Close();
            respstream.Close();

            return resp;
        }
    }
}

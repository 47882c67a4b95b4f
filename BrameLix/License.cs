/*
 * Turns text received from a licensing exchange into usable values. DecryptKey rebuilds a byte
 * array from dash- or newline-separated numbers, passes it to CipherHelper.DecryptIV and reads the
 * result as UTF-8. GetLicenseFromResponseMessage parses "key:value" lines into a
 * BrameLix.LMS.License, filling the start day, month and year from StartDate when the message
 * gives none of them.
 */
namespace BrameLix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

    public class License
    {
        public static string DecryptKey(string _key)
        {
            // Newlines count as separators too, so a multi-line key is read like a dashed one; an
            // empty segment, as from consecutive separators, makes Convert.ToInt32 throw
            // FormatException.
            string t = _key.Replace("\n", "-");
            string[] KeyX = t.Split("-".ToCharArray());
            byte[] keyX = new Byte[KeyX.Length];
            for (int i = 0; i < KeyX.Length; ++i)
            {
                keyX[i] = (Byte) System.Convert.ToInt32(KeyX[i]);
            }
            byte[] myArray = CipherHelper.DecryptIV(keyX);
            string sKey = System.Text.Encoding.UTF8.GetString(myArray);
            return sKey;
        }

        public static BrameLix.LMS.License GetLicenseFromResponseMessage(string message)
        {
            BrameLix.LMS.License l = new BrameLix.LMS.License();
            // On "\r\n" this also yields empty entries; their empty key matches no case and is
            // skipped.
            string[] lines = message.Split(Environment.NewLine.ToCharArray());
            bool blnIsDate = false;
            for (int i = 0; i < lines.Length; i++)
            {
                // Splitting into at most two parts keeps any further colons in the value, such as
                // the time in a date.
                string[] Param = lines[i].Split(":".ToCharArray(), 2);
                // Keys are matched case-insensitively, values are used untrimmed, and unknown keys
                // are ignored; a known key with no colon has no Param[1] and throws.
                switch (Param[0].ToLower())
                {
                    case "first":
                        l.FirstName = Param[1];
                        break;
                    case "last":
                        l.LastName = Param[1];
                        break;
                    case "email":
                        l.Email = Param[1];
                        break;
                    case "size":
                        l.Size = System.Convert.ToInt32(Param[1]);
                        break;
                    case "startdate":
                        try 
                        {
                            l.StartDate = System.Convert.ToDateTime(Param[1]);
                        } catch
                        {
                            // An unparsable date falls back to the current time instead of failing
                            // the whole parse.
                            l.StartDate = DateTime.Now;
                        }
                        break;
                    case "day":
                        blnIsDate = true;
                        int intDay = System.Convert.ToInt32(Param[1]);
                        // Zero means "take it from StartDate", using whatever StartDate holds at
                        // this point, so the result depends on whether the startdate line came
                        // earlier.
                        if (intDay == 0) intDay = l.StartDate.Day;
                        l.StartDay = intDay;
                        break;
                    case "month":
                        blnIsDate = true;
                        int intMonth = System.Convert.ToInt32(Param[1]);
                        if (intMonth == 0) intMonth = l.StartDate.Month;
                        l.StartMonth = intMonth;
                        break;
                    case "year":
                        blnIsDate = true;
                        int intYear = System.Convert.ToInt32(Param[1]);
                        if (intYear == 0) intYear = l.StartDate.Year;
                        l.StartYear = intYear;
                        break;
                    case "duration":
                        l.Duration = System.Convert.ToInt32(Param[1]);
                        break;
                    case "app":
                        l.Application = Param[1];
                        break;
                    case "version":
                        l.Version = System.Convert.ToInt32(Param[1]);
                        break;
                    case "company":
                        l.Company = Param[1];
                        break;
                    case "activationcode":
                        try
                        {
                            // The id ends at the first dash and the GUID keeps its own dashes:
                            // "42-<guid>" gives LicenseId 42; with no dash IndexOf returns -1,
                            // Substring throws, and the catch sets Guid.Empty and 0.
                            int _intLocation = Param[1].IndexOf("-");
                            string _strLicenseId = Param[1].Substring(0, _intLocation);
                            string _strGuidString = Param[1].Substring(_intLocation + 1);
                            l.Guid = new Guid(_strGuidString);
                            l.LicenseId = int.Parse(_strLicenseId);
                        } catch (System.Exception)
                        {
                            l.Guid = Guid.Empty;
                            l.LicenseId = 0;
                        }
                        break;
                }
            }
            // If it's not a date set the date the same as the startdate
            if (!blnIsDate)
            {
                l.StartDay = l.StartDate.Day;
                l.StartMonth = l.StartDate.Month;
                l.StartYear = l.StartDate.Year;
            }
            return l;
        }

    }
}

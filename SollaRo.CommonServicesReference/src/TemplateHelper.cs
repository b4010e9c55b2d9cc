/*
 * Resolves merge-field tokens in document templates against a Client record. A token such as
 * «ClientFax|ClientPhone|n/a» is stripped of its delimiters and split into a primary field name,
 * an alternative name and a default. GetClientMergeValue then tries the primary name, then the
 * alternative, then falls back to the default. Field names are matched case-insensitively through
 * one lookup that maps each name to a property of the client or of its assigned user. Other
 * methods build the token lists offered for clients, jobs and custom fields, each wrapped in « and
 * ». The class keeps no state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRo.CommonServicesReference.CommonClasses;

namespace SollaRo.CommonServicesReference
{
    public class TemplateHelper
    {
        /// <summary>
        /// Always returns a three-element array of name, alternative and default, with unused slots
        /// left as empty strings rather than null. fieldName must not be null, because Replace is
        /// called on it directly.
        /// </summary>
        public string[] GetFieldNameAlternativeFieldNameAndDefault(string fieldName)
        {
            string[] fieldAndDefault = new string[]{string.Empty, string.Empty, string.Empty};

            // Delimiters are removed wherever they appear, not only at the ends, so "<Client>Name"
            // becomes "ClientName". Both the literal « » characters and their HTML entity forms
            // are stripped, so tokens copied from HTML resolve the same way.
            string initialFieldContent = fieldName.Replace("<", "").Replace(">", "").Replace("«", "").Replace("»", "").Replace("&laquo;", "").Replace("&raquo;", "").Trim();
            if (initialFieldContent.IndexOf("|", StringComparison.Ordinal) >= 0)
            {
                // Example: "«ClientFax | ClientPhone | none»" becomes "ClientFax | ClientPhone |
                // none", which splits into three parts. After trimming these are ClientFax,
                // ClientPhone and none.
                string[] splitContent = initialFieldContent.Split(new string[] { "|" }, StringSplitOptions.None);
                fieldAndDefault[0] = splitContent[0].Trim();
                if (splitContent.Length >= 2)
                {
                    fieldAndDefault[1] = splitContent[1].Trim();
                }
                // The default is taken only when there are exactly three parts. For "A|B|C|D",
                // slot 2 stays empty and both C and D are ignored, while "A|" gives an empty
                // alternative.
                if (splitContent.Length == 3)
                {
                    fieldAndDefault[2] = splitContent[2].Trim();
                }
            }
            else
            {
                fieldAndDefault[0] = initialFieldContent;
            }

            return fieldAndDefault;
        }

        /// <summary>
        /// Expects the array shape produced by GetFieldNameAlternativeFieldNameAndDefault, because
        /// index 2 is read unconditionally. A null or empty lookup result counts as missing.
        /// Example: for ["ClientFax","ClientPhone","n/a"], an empty fax and a phone of "555" return
        /// "555"; if both are empty, the method returns "n/a".
        /// </summary>
        public string GetClientMergeValue(string[] fieldAndDefault, Client selectedClient)
        {
            string clientValueToMerge = GetClientFieldValue(fieldAndDefault[0], selectedClient);

            if (!string.IsNullOrEmpty(clientValueToMerge))
            {
                return clientValueToMerge;
            }
            else
            {
                // The alternative is looked up only when one was given, which skips a lookup that
                // could only produce the empty-string fallback.
                if (!string.IsNullOrEmpty(fieldAndDefault[1]))
                {
                    string alternativeClientValueToMerge = GetClientFieldValue(fieldAndDefault[1], selectedClient);
                    if (!string.IsNullOrEmpty(alternativeClientValueToMerge))
                    {
                        return alternativeClientValueToMerge;
                    }
                }
            }
            // Reached whenever neither lookup yields text, so the result is an empty string when
            // the token had no default.
            return fieldAndDefault[2];
        }

        /// <summary>
        /// The name is lowercased before matching, so "ClientName" and "CLIENTNAME" hit the same
        /// case. Unknown names return "". A matched property that is null is returned as null,
        /// which GetClientMergeValue treats like an empty value.
        /// </summary>
        private string GetClientFieldValue(string fieldName, Client selectedClient)
        {
            switch (fieldName.ToLower())
            {
                // All msuser* names read from OnePracticeUser. When it is null, break leaves the
                // switch and the method returns "" instead of dereferencing null.
                case ("msuserfirstname"):
                    if (selectedClient.OnePracticeUser != null) return selectedClient.OnePracticeUser.Firstname;
                    break;
                case ("msuserlastname"):
                    if (selectedClient.OnePracticeUser != null) return selectedClient.OnePracticeUser.Lastname;
                    break;
                case ("msuserfullname"):
                    if (selectedClient.OnePracticeUser != null) return selectedClient.OnePracticeUser.Fullname;
                    break;
                case ("msuseremail"):
                    if (selectedClient.OnePracticeUser != null) return selectedClient.OnePracticeUser.Email;
                    break;
                case ("msuserworkphone"):
                    if (selectedClient.OnePracticeUser != null) return selectedClient.OnePracticeUser.WorkPhone;
                    break;
                case ("msuserhomephone"):
                    if (selectedClient.OnePracticeUser != null) return selectedClient.OnePracticeUser.HomePhone;
                    break;
                case ("msusermobile"):
                    if (selectedClient.OnePracticeUser != null) return selectedClient.OnePracticeUser.Mobile;
                    break;
                case ("msuserjobtitle"):
                    if (selectedClient.OnePracticeUser != null) return selectedClient.OnePracticeUser.JobTitle;
                    break;

                case ("clientname"):
                    return selectedClient.Name;
                case ("clientfirstname"):
                    return selectedClient.FirstName;
                case ("clientlastname"):
                    return selectedClient.LastName;
                case ("clientdateofbirth"):
                    return selectedClient.DateOfBirth;
                // The "clientcode" token is served from the Title property, so a change to either
                // name must keep this pairing.
                case ("clientcode"):
                    return selectedClient.Title;
                case ("clientgender"):
                    return selectedClient.Gender;
                case ("clientcity"):
                    return selectedClient.City;
                case ("clientregion"):
                    return selectedClient.Region;
                case ("clientpostcode"):
                    return selectedClient.PostCode;
                case ("clientcountry"):
                    return selectedClient.Country;
                case ("clientaddress"):
                    return selectedClient.Address;
                case ("clientpostaladdress"):
                    return selectedClient.PostalAddress;
                case ("clientpostalregion"):
                    return selectedClient.PostalRegion;
                case ("clientpostalpostcode"):
                    return selectedClient.PostalPostCode;
                case ("clientpostalcity"):
                    return selectedClient.PostalCity;
                case ("clientpostalcountry"):
                    return selectedClient.PostalCountry;
                case ("clientphone"):
                    return selectedClient.Phone;
                case ("clientfax"):
                    return selectedClient.Fax;
                case ("clientwebsite"):
                    return selectedClient.Website;
                case ("clientprimarycontactname"):
                    return selectedClient.PrimaryContactName;
                case ("clientprimarycontactsalutation"):
                    return selectedClient.PrimaryContactSalutation;
                case ("clientprimarycontactemail"):
                    return selectedClient.PrimaryContactEmail;
                case ("clientprimarycontactphone"):
                    return selectedClient.PrimaryContactPhone;
                case ("clientprimarycontactmobile"):
                    return selectedClient.PrimaryContactMobile;
                case ("clientprimarycontacttitle"):
                    return selectedClient.PrimaryContactTitle;
                case ("clientprimarycontactposition"):
                    return selectedClient.PrimaryContactPosition;
                case ("clientprimarycontactaddressee"):
                    return selectedClient.PrimaryContactAddressee;
                case ("clienttaxnumber"):
                    return selectedClient.TaxNumber;
                case ("clientcompanynumber"):
                    return selectedClient.CompanyNumber;
                case ("clientbusinessnumber"):
                    return selectedClient.BusinessNumber;
                // Partner falls back to AccountManagerName when Partner is null or empty;
                // "clientmanager" below falls back to JobManagerName in the same way.
                case ("clientpartner"):
                    if (!String.IsNullOrEmpty(selectedClient.Partner))
                    {
                        return selectedClient.Partner;
                    }
                    return selectedClient.AccountManagerName;
                case ("clientmanager"):
                    if (!String.IsNullOrEmpty(selectedClient.Manager))
                    {
                        return selectedClient.Manager;
                    }
                    return selectedClient.JobManagerName;
                case ("clientbankaccountname"):
                    return selectedClient.BankAccountName;
                case ("clientbankaccountnumber"):
                    return selectedClient.BankAccountNumber;
                case ("clientbankbsb"):
                    return selectedClient.BankBSB;
                case ("clientbankname"):
                    return selectedClient.BankName;
            }

            // Shared result for unrecognised names and for user fields when the client has no
            // OnePracticeUser.
            return "";
        }

        /// <summary>
        /// Builds a new list on every call, so callers may modify it freely. Each token here,
        /// lowercased and stripped of « », has a matching case in GetClientFieldValue, so entries
        /// added here need a case there too. The msuser* fields are resolvable but are not offered
        /// in this list.
        /// </summary>
        public List<string> GetTemplateFieldsForPopulatingClientsList()
        {
            return new List<string>
                {
                    "«ClientName»",
                    "«ClientFirstName»",
                    "«ClientLastName»",
                    "«ClientDateOfBirth»",
                    "«ClientCode»",
                    "«ClientGender»",
                    "«ClientCity»",
                    "«ClientRegion»",
                    "«ClientPostCode»",
                    "«ClientCountry»",
                    "«ClientAddress»",
                    "«ClientPostalAddress»",
                    "«ClientPostalCity»",
                    "«ClientPostalCountry»",
                    "«ClientPostalPostCode»",
                    "«ClientPostalRegion»",
                    "«ClientPhone»",
                    "«ClientFax»",
                    "«ClientWebsite»",
                    "«ClientPrimaryContactName»",
                    "«ClientPrimaryContactTitle»",
                    "«ClientPrimaryContactSalutation»",
                    "«ClientPrimaryContactEmail»",
                    "«ClientPrimaryContactMobile»",
                    "«ClientPrimaryContactPhone»",
                    "«ClientPrimaryContactAddressee»",
                    "«ClientPrimaryContactPosition»",
                    "«ClientTaxNumber»",
                    "«ClientCompanyNumber»",
                    "«ClientBusinessNumber»",
                    "«ClientManager»",
                    "«ClientPartner»",
                    "«ClientBankBSB»",
                    "«ClientBankAccountNumber»",
                    "«ClientBankAccountName»",
                    "«ClientBankName»"

                };
        }

        /// <summary>
        /// None of these job tokens has a case in GetClientFieldValue, so passing them through
        /// GetClientMergeValue yields only their alternative or default value.
        /// </summary>
        public List<string> GetTemplateFieldsForPopulatingJobsList()
        {
            return new List<string>
                {
                    "«JobNumber»",
                    "«JobName»",
                    "«JobDescription»",
                    "«JobStartDate»",
                    "«JobDueDate»",
                    "«JobManager»",
                    "«JobState»",
                    "«JobClientName»"
                };
        }

        /// <summary>
        /// Output order follows customFields, and an empty input gives an empty list. customFields
        /// must not be null, since Select is called on it. A definition with a null Name yields
        /// "«»", because string concatenation treats null as empty.
        /// </summary>
        public List<string> GetTemplateFieldsForPopulatingCustomList(List<CustomFieldDefinition> customFields)
        {
            List<string> result = new List<string>();

            result.AddRange(customFields.Select(c => "«" + c.Name + "»"));

            return result;
        }
    }
}

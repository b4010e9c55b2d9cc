/*
 * Plain data classes that carry client, job, contact, staff, group, sub folder, user and custom
 * field values between the parts of the program. Almost every property is a string with no parsing
 * or checks, so dates, flags and numbers stay as text until other code converts them. Client is
 * the hub: it holds its groups and sub folder tree as lists, plus an optional OnePracticeUser. The
 * only computed members are GroupsList, which flattens the groups to one string, and
 * ClientSubFolder.ActualUri, which parses Url each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SollaRo.CommonServicesReference.CommonClasses
{
    /// <summary>
    /// A client of the practice, as read from the Clients list or the client cache
    /// </summary>
    public class Client
    {
        /// <summary>
        /// ID and ClientID are separate strings, and nothing in this class links one to the other
        /// or keeps them in step.
        /// </summary>
        public string ID { get; set; }
        public string Name { get; set; }
        public string ClientID { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string OtherName { get; set; }
        /// <summary>
        /// Kept as text, so no date format is enforced here; any parsing happens where the value is
        /// used.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostCode { get; set; }
        public string Country { get; set; }
        public string PostalAddress { get; set; }
        public string PostalCity { get; set; }
        public string PostalCountry { get; set; }
        public string PostalRegion { get; set; }
        public string PostalPostCode { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Website { get; set; }
        public string PrimaryContactName { get; set; }
        public string PrimaryContactTitle { get; set; }
        public string PrimaryContactPhone { get; set; }
        public string PrimaryContactMobile { get; set; }
        public string PrimaryContactPosition { get; set; }
        public string PrimaryContactEmail { get; set; }
        public string PrimaryContactSalutation { get; set; }
        public string PrimaryContactAddressee { get; set; }
        /// <summary>
        /// These three start as empty strings, while every other string property starts as null, so
        /// callers can read them without a null check unless they were set to null.
        /// </summary>
        public string TaxNumber { get; set; } = "";
        public string CompanyNumber { get; set; } = "";
        public string BusinessNumber { get; set; } = "";
        public string ExportCode { get; set; }
        public string Partner { get; set; }
        public string Manager { get; set; }
        public string AccountManagerId { get; set; }
        public string AccountManagerName { get; set; }
        public string JobManagerId { get; set; }
        public string JobManagerName { get; set; }
        public string BankBSB { get; set; }
        public string BankAccountNumber { get; set; }
        public string BankAccountName { get; set; }
        public string BankName { get; set; }
        public string ClientType { get; set; }
        /// <summary>
        /// Both GST values are strings rather than bools, so the text that counts as true is
        /// decided by the code that fills and reads them.
        /// </summary>
        public string PrepareGst { get; set; }
        public string GstRegistered { get; set; }
        /// <summary>Custom fields as XML: &lt;typename&gt;&lt;Field_Name&gt;value&lt;/Field_Name&gt;&lt;/typename&gt;</summary>
        public string TypeName { get; set; }
        /// <summary>The text last searched for, shown highlighted in the client list</summary>
        public string Query { get; set; }
        /// <summary>
        /// HasSubFolders is a separate flag and is not worked out from SubFolders, so the two can
        /// disagree if only one is set.
        /// </summary>
        public bool IsExcluded { get; set; }
        public bool HasSubFolders { get; set; }
        /// <summary>
        /// Groups and SubFolders start as empty lists so items can be added at once, but the
        /// setters still accept null, which GroupsList handles.
        /// </summary>
        public List<Group> Groups { get; set; } = new List<Group>();
        public List<ClientSubFolder> SubFolders { get; set; } = new List<ClientSubFolder>();
        public OnePracticeUser OnePracticeUser { get; set; }

        /// <summary>The group names joined with "|"</summary>
        public string GroupsList
        {
            // String.Join treats a null Name as an empty piece, and a "|" inside a name is not
            // escaped. Example: groups "Tax" and "Audit" give "Tax|Audit", no groups or a null
            // list give "", and names "A", null and "B" give "A||B".
            get { return Groups == null ? "" : String.Join("|", Groups.Select(g => g.Name)); }
        }
    }

    /// <summary>
    /// The signed in user whose details can be merged into templates
    /// </summary>
    public class OnePracticeUser
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Fullname { get; set; }
        public string Email { get; set; }
        public string WorkPhone { get; set; }
        public string HomePhone { get; set; }
        public string Mobile { get; set; }
        public string JobTitle { get; set; }
    }

    public class Group
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A folder below a client's folder in the document library
    /// </summary>
    public class ClientSubFolder
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ServerRelativeUrl { get; set; }
        public string ParentUrl { get; set; }
        public string ParentRelativeUrl { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Unlike Client.SubFolders, this list has no initializer, so it stays null until assigned;
        /// code that walks the folder tree must test for null at each level.
        /// </summary>
        public List<ClientSubFolder> SubFolders { get; set; }

        public Uri ActualUri
        {
            // A new Uri is built on every read, so a null Url throws ArgumentNullException and a
            // relative or malformed Url throws UriFormatException here, not when Url is set.
            get { return new Uri(Url); }
        }
    }

    public class Job
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ClientName { get; set; }
        public string ClientID { get; set; }
        /// <summary>
        /// Start and due dates are held as text, so any ordering or date comparison has to parse
        /// them first.
        /// </summary>
        public string StartDate { get; set; }
        public string DueDate { get; set; }
        public string State { get; set; }
    }

    public class Contact
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string CompanyName { get; set; }
        public string Addressee { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// IsPrimaryContact is a string, not a bool, so what counts as true depends on the source
        /// that fills it.
        /// </summary>
        public string IsPrimaryContact { get; set; }
    }

    public class Staff
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string PayrollCode { get; set; }
    }

    /// <summary>
    /// Every member is a string, so this class does no conversion between the field kinds it names.
    /// </summary>
    public class CustomFieldDefinition
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public string Boolean { get; set; }
        public string Number { get; set; }
        public string ValueElement { get; set; }
        public string Date { get; set; }
    }
}

/*
 * Routes client, job, custom field, contact and staff requests to either the AU or the NZ service
 * proxies, chosen by a location string, and turns each returned service object into a matching
 * CommonClasses type. Every public method first normalises the location, then opens a fresh proxy
 * in a using block. List methods can clear the proxy's cache before fetching, and they sort by
 * Name before mapping. Mapping reflects over the runtime type and matches properties by name
 * rather than by type. That is why one set of mappers serves both regions' generated classes. No
 * state is kept between calls, and static copies of the client mappers back the static
 * single-client entry point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using SollaRo.CommonServicesReference.ClientSvc;
using SollaRo.CommonServicesReference.CustomFldSvc;
using SollaRo.CommonServicesReference.JobSvc;
using SollaRo.CommonServicesReference.StaffSvc;
using SollaRo.CommonServicesReference.ClientSvcNz;
using SollaRo.CommonServicesReference.CustomFldSvcNz;
using SollaRo.CommonServicesReference.JobSvcNz;

namespace SollaRo.CommonServicesReference
{
    /// <summary>
    /// Outer holder class; its only member is the nested ServiceRouter, which does all the work.
    /// </summary>
    public class ServiceUtilities
    {
        /// <summary>
        /// Has no fields, so instances carry no state and any instance behaves like any other;
        /// every method builds, uses and disposes its own proxy.
        /// </summary>
        public class ServiceRouter
        {
            /*Single clients*/
            public CommonClasses.Client GetSingleClient(string serviceLocation, string accountKey, string clientId, bool allowAmpersands)
            {
                // An empty string or exactly "Default" becomes "AU". The "Default" test is
                // case-sensitive, so "default" upper-cases to "DEFAULT" and is routed to NZ. A
                // null location passes both tests and then throws NullReferenceException at
                // ToUpper on the next line.
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                // The AU and NZ proxies return objects of different generated types, so the result
                // is held as dynamic and handed to the reflection-based mapper, which only needs
                // matching property names.
                dynamic client;
                if (serviceLocation.ToUpper() == "AU")
                {
                    // The proxy is disposed as soon as the single call returns; the returned
                    // object is mapped after that, so the mapper must only read data already on
                    // it.
                    using (var clientService = new ClientSvc.ClientClient())
                        client = clientService.GetClient(clientId, accountKey, false, allowAmpersands);
                }
                else
                {
                    // Any location that does not upper-case to "AU" lands here, for example "NZ",
                    // "nz" or "default".
                    using (var clientService = new ClientSvcNz.ClientClient())
                        client = clientService.GetClient(clientId, accountKey, false, allowAmpersands);
                }
                // A null result from the service becomes a null return rather than an empty
                // Client, so callers must check for null.
                if (client != null)
                {
                    return GetGenericClient(client);
                }
                return null;
            }

            /// <summary>
            /// Static twin of GetSingleClient with the same routing. It maps through
            /// GetGenericClientStatic, which unlike the instance mapper does not copy the
            /// AccountManager and JobManager names into Partner and Manager.
            /// </summary>
            public static CommonClasses.Client GetSingleClientStatic(string serviceLocation, string accountKey, string clientId, bool allowAmpersands)
            {
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                dynamic client;
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var clientService = new ClientSvc.ClientClient())
                        client = clientService.GetClient(clientId, accountKey, false, allowAmpersands);
                }
                else
                {
                    using (var clientService = new ClientSvcNz.ClientClient())
                        client = clientService.GetClient(clientId, accountKey, false, allowAmpersands);
                }
                if (client != null)
                {
                    // Static callers cannot reach the instance mappers, which is why a separate
                    // static mapping chain exists below.
                    return GetGenericClientStatic(client);
                }
                return null;
            }

            /* Get all clients */
            public List<CommonClasses.Client> GetClientsFromSource(bool clearCache, string serviceLocation,
                string accountKey, bool allowAmpersands = false)
            {
                // Always returns a list, never null; it is empty when the service returns no
                // clients.
                var clients = new List<CommonClasses.Client>();
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var clientService = new ClientSvc.ClientClient())
                    {
                        // The cache is cleared on the same proxy before the fetch below, so the
                        // fetch runs after the clear when clearCache is true.
                        if (clearCache) clientService.ClearCacheOfType();
                        // Sorting uses the raw service Name, before the mapper strips slashes,
                        // with the default string comparer, which places null names first. ToList
                        // materialises the sequence while the proxy is still open.
                        var customerArray = clientService.GetAllClients(accountKey, true, allowAmpersands).OrderBy(x => x.Name).ToList();
                        foreach (var x in customerArray)
                        {
                            // Each service client is converted by the instance mapper, so Partner
                            // and Manager may be overwritten by the account and job manager names.
                            clients.Add(GetGenericClient(x));
                        }
                    }
                }
                else
                {
                    // NZ branch mirrors the AU one step for step against the NZ client proxy.
                    using (var clientService = new ClientSvcNz.ClientClient())
                    {
                        if (clearCache) clientService.ClearCacheOfType();
                        var customerArray = clientService.GetAllClients(accountKey, true, allowAmpersands).OrderBy(x => x.Name).ToList();
                        foreach (var x in customerArray)
                        {
                            clients.Add(GetGenericClient(x));
                        }
                    }
                }
                return clients;
            }

            /* Get a single Job */

            public CommonClasses.Job GetSingleJob(string serviceLocation, string accountKey, string jobId)
            {
                // Same location normalisation and NZ fallback as the client methods.
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                // Holds either region's job type; see the note on the client variable above.
                dynamic job;
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var jobService = new JobSvc.JobClient())
                        job = jobService.GetJob(jobId, accountKey);
                }
                else
                {
                    using (var jobService = new JobSvcNz.JobClient())
                        job = jobService.GetJob(jobId, accountKey);
                }
                // No job found gives a null return, not an empty Job.
                if (job != null)
                {
                    return GetGenericJob(job);
                }
                return null;
            }

            /* Get all current Jobs from the source */

            public List<CommonClasses.Job> GetWorkflowMaxJobs(bool clearCache, string serviceLocation,
                string accountKey)
            {
                // Returns only what GetCurrentJobs yields, sorted by job Name; the list is empty,
                // not null, when there are none.
                var jobs = new List<CommonClasses.Job>();
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var jobService = new JobSvc.JobClient())
                    {
                        if (clearCache) jobService.ClearCacheOfType();
                        // The service call and the sort both complete inside the using block, so
                        // the proxy is still open while the array is read.
                        var jobArray = jobService.GetCurrentJobs(accountKey, true).OrderBy(x => x.Name).ToList();
                        foreach (var x in jobArray)
                        {
                            // Each job's nested Client object is reduced to a name and ID by
                            // GetGenericJob.
                            jobs.Add(GetGenericJob(x));
                        }
                    }
                }
                else
                {
                    using (var jobService = new JobSvcNz.JobClient())
                    {
                        if (clearCache) jobService.ClearCacheOfType();
                        var jobArray = jobService.GetCurrentJobs(accountKey, true).OrderBy(x => x.Name).ToList();
                        foreach (var x in jobArray)
                        {
                            jobs.Add(GetGenericJob(x));
                        }
                    }
                }
                return jobs;
            }

            /* Get all custom field definitions from the source */
            public List<CommonClasses.CustomFieldDefinition> GetCustomFields(bool clearCache, string serviceLocation, string accountKey)
            {
                // Builds the account-wide definition list; the per-client and per-job methods
                // below use the same shape with a different service call.
                var customFields = new List<CommonClasses.CustomFieldDefinition>();
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var customFldService = new CustomFldSvc.CustomFieldDefinitionClient())
                    {
                        if (clearCache) customFldService.ClearCacheOfType();
                        // Definitions are ordered by Name before mapping; each becomes a
                        // CustomFieldDefinition carrying whichever value properties the source
                        // type exposes.
                        var customFieldArray = customFldService.GetAllCustomFieldDefinitions(accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in customFieldArray)
                        {
                            customFields.Add(GetGenericCustomField(x));
                        }
                    }
                }
                else
                {
                    using (var customFldService = new CustomFldSvcNz.CustomFieldDefinitionClient())
                    {
                        if (clearCache) customFldService.ClearCacheOfType();
                        var customFieldArray = customFldService.GetAllCustomFieldDefinitions(accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in customFieldArray)
                        {
                            customFields.Add(GetGenericCustomField(x));
                        }
                    }
                }
                return customFields;
            }

            /* Get a client's custom fields */
            public List<CommonClasses.CustomFieldDefinition> GetClientCustomFields(bool clearCache, string serviceLocation,
                string accountKey, string clientId)
            {
                // Same flow as GetCustomFields, but the fields come from the client identified by
                // clientId.
                var customFields = new List<CommonClasses.CustomFieldDefinition>();
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var customFldService = new CustomFldSvc.CustomFieldDefinitionClient())
                    {
                        if (clearCache) customFldService.ClearCacheOfType();
                        // The client ID is passed first and the account key second, the reverse of
                        // the order in this method's own parameter list.
                        var customFieldArray = customFldService.GetClientCustomFields(clientId, accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in customFieldArray)
                        {
                            customFields.Add(GetGenericCustomField(x));
                        }
                    }
                }
                else
                {
                    using (var customFldService = new CustomFldSvcNz.CustomFieldDefinitionClient())
                    {
                        if (clearCache) customFldService.ClearCacheOfType();
                        var customFieldArray = customFldService.GetClientCustomFields(clientId, accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in customFieldArray)
                        {
                            customFields.Add(GetGenericCustomField(x));
                        }
                    }
                }
                return customFields;
            }

            /* Get a job's custom fields */
            public List<CommonClasses.CustomFieldDefinition> GetJobCustomFields(bool clearCache, string serviceLocation, string accountKey, string jobId)
            {
                // Same flow again, scoped to one job through the job cost custom fields call.
                var customFields = new List<CommonClasses.CustomFieldDefinition>();
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var customFldService = new CustomFldSvc.CustomFieldDefinitionClient())
                    {
                        if (clearCache) customFldService.ClearCacheOfType();
                        // The result is mapped with the same GetGenericCustomField used for
                        // definitions, so field values such as Text or Date are copied when
                        // present.
                        var customFieldArray = customFldService.GetJobCostCustomFields(jobId, accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in customFieldArray)
                        {
                            customFields.Add(GetGenericCustomField(x));
                        }
                    }
                }
                else
                {
                    using (var customFldService = new CustomFldSvcNz.CustomFieldDefinitionClient())
                    {
                        if (clearCache) customFldService.ClearCacheOfType();
                        var customFieldArray = customFldService.GetJobCostCustomFields(jobId, accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in customFieldArray)
                        {
                            customFields.Add(GetGenericCustomField(x));
                        }
                    }
                }
                return customFields;
            }

            /* Get contacts for a client */
            public List<CommonClasses.Contact> GetClientContacts(bool clearCache, string serviceLocation,
                string accountKey, string clientId)
            { //Get an array of "Contact" type objects for the client
                // Returns the client's contacts sorted by Name, as an empty list when the client
                // has none.
                var contacts = new List<CommonClasses.Contact>();
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var clientService = new ClientSvc.ClientClient())
                    {
                        if (clearCache) clientService.ClearCacheOfType();
                        // Contacts are looked up by client ID; clearCache affects the same client
                        // proxy used for client lookups.
                        var contactArray = clientService.GetAllContactsByClient(clientId, accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in contactArray)
                        {
                            contacts.Add(GetGenericContact(x));
                        }
                    }
                }
                else
                {
                    using (var clientService = new ClientSvcNz.ClientClient())
                    {
                        if (clearCache) clientService.ClearCacheOfType();
                        var contactArray = clientService.GetAllContactsByClient(clientId, accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in contactArray)
                        {
                            contacts.Add(GetGenericContact(x));
                        }
                    }
                }
                return contacts;
            }

            /* Add new client contact*/
            public CommonClasses.Contact AddClientContact(string serviceLocation, CommonClasses.Contact contactToAdd,
                string accountKey, string clientId)
            {
                // Same location normalisation as the read methods.
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                dynamic contact;
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var clientService = new ClientSvc.ClientClient())
                    {
                        // A new region-specific Contact is filled from the generic one. Only
                        // Email, Addressee, Name and IsPrimary are copied, so Phone and ID on
                        // contactToAdd are not sent.
                        var sourceContact = new ClientSvc.Contact();
                        sourceContact.Email = contactToAdd.Email;
                        sourceContact.Addressee = contactToAdd.Addressee;
                        sourceContact.Name = contactToAdd.Name;
                        // IsPrimaryContact is passed through as is, so it must already hold
                        // whatever value the service expects for IsPrimary.
                        sourceContact.IsPrimary = contactToAdd.IsPrimaryContact;
                        // The contact returned by the service, not contactToAdd, is what gets
                        // mapped back, so server-assigned values such as the ID appear in the
                        // result.
                        contact = clientService.AddClientContact(clientId, sourceContact, accountKey);
                    }
                }
                else
                {
                    using (var clientService = new ClientSvcNz.ClientClient())
                    {
                        var sourceContact = new ClientSvcNz.Contact();
                        sourceContact.Email = contactToAdd.Email;
                        sourceContact.Addressee = contactToAdd.Addressee;
                        sourceContact.Name = contactToAdd.Name;
                        sourceContact.IsPrimary = contactToAdd.IsPrimaryContact;
                        contact = clientService.AddClientContact(clientId, sourceContact, accountKey);
                    }
                }
                if (contact != null)
                {
                    return GetGenericContact(contact);
                }
                return null;
            }


            /* Update client contact*/
            public CommonClasses.Contact UpdateClientContactSetPrimary(string serviceLocation, CommonClasses.Contact contactToUpdate, string accountKey, string clientId)
            {
                // Initialised to null because the update happens only when the lookup succeeds;
                // without this, reading contact after the branches would not compile.
                dynamic contact = null;
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                if (serviceLocation.ToUpper() == "AU")
                {
                    using (var clientService = new ClientSvc.ClientClient())
                    {
                        // The stored contact is reloaded by ID, so only contactToUpdate.ID is
                        // used. Its other fields are ignored, and the update sends the server's
                        // current values with just IsPrimary changed.
                        var sourceContact = clientService.GetClientContact(contactToUpdate.ID, accountKey);
                        if (sourceContact != null)
                        {
                            // The primary flag is a string on the service type and is set to the
                            // literal "Yes".
                            sourceContact.IsPrimary = "Yes";
                            contact = clientService.UpdateClientContact(sourceContact, accountKey);
                        }
                    }
                }
                else
                {
                    using (var clientService = new ClientSvcNz.ClientClient())
                    {
                        var sourceContact = clientService.GetClientContact(contactToUpdate.ID, accountKey);
                        if (sourceContact != null)
                        {
                            sourceContact.IsPrimary = "Yes";
                            contact = clientService.UpdateClientContact(sourceContact, accountKey);
                        }
                    }
                }

                // Null when the ID was not found or the update returned nothing; otherwise the
                // service's updated contact is mapped.
                if (contact != null)
                {
                    return GetGenericContact(contact);
                }
                return null;
            }

            /* Get staff for a WFMP system */
            public List<CommonClasses.Staff> GetWorkflowMaxStaff(bool clearCache, string serviceLocation, string accountKey)
            {
                // Returns staff sorted by Name, as an empty list when none are returned.
                var staff = new List<CommonClasses.Staff>();
                if (serviceLocation == "" || serviceLocation == "Default") serviceLocation = "AU";
                if (serviceLocation.ToUpper() == "AU")
                {
                    // Staff are read through the AU StaffSvc proxy.
                    using (var staffService = new StaffSvc.StaffClient())
                    {
                        if (clearCache) staffService.ClearCacheOfType();
                        var staffArray = staffService.GetAllStaff(accountKey).OrderBy(x => x.Name).ToList();
                        foreach (var x in staffArray)
                        {
                            staff.Add(GetGenericStaff(x));
                        }
                    }
                }
                else
                {
                }
                return staff;
            }





            /* *************** *
             * Support Methods *
             * *************** */
            private List<CommonClasses.Group> GetGroupsList(object obj, PropertyInfo prop)
            {
                // Reads a Groups property and converts it to generic groups, accepting either
                // region's Group array.
                var val = prop.GetValue(obj, null);
                // Array covariance lets either Group[] be viewed as object[]. If the value is null
                // or neither array type, both casts give null.
                var groups = (object[])(val as SollaRo.CommonServicesReference.ClientSvc.Group[]) ?? val as SollaRo.CommonServicesReference.ClientSvcNz.Group[];
                if (groups != null)
                {
                    var cGroups = new List<CommonClasses.Group>();
                    foreach (var grp in groups)
                    {
                        cGroups.Add(GetGenericGroup(grp));
                    }
                    return cGroups;
                }
                // A missing or null group array yields null, not an empty list. An empty array
                // yields an empty list.
                return null;
            }

            /// <summary>
            /// Central null rule for the mappers: a null property value becomes string.Empty,
            /// otherwise its ToString text, so mapped string fields are never null when the source
            /// has the property.
            /// </summary>
            private string GetPropertyValue(object obj, PropertyInfo prop)
            {
                var val = prop.GetValue(obj, null);
                if (val != null)
                {
                    return val.ToString();
                }
                return string.Empty;
            }

            /// <summary>
            /// Treats the property's value as a client-shaped object and runs the full client
            /// mapper on it only to read its Name.
            /// </summary>
            private string GetClientPropertyNameValue(object obj, PropertyInfo prop)
            {
                var val = prop.GetValue(obj, null);
                if (val != null)
                {
                    // Because the whole mapper runs, the returned name has any slashes removed,
                    // like client names.
                    var manager = GetGenericClient(val);
                    return manager.Name;
                }
                return string.Empty;
            }

            /// <summary>
            /// Same as the name variant but returns the mapped ID; each call re-reads the property
            /// and re-maps the object.
            /// </summary>
            private string GetClientPropertyIdValue(object obj, PropertyInfo prop)
            {
                var val = prop.GetValue(obj, null);
                if (val != null)
                {
                    var manager = GetGenericClient(val);
                    return manager.ID;
                }
                return string.Empty;
            }

            /// <summary>
            /// Copies the known value properties of a custom field object from either region.
            /// Properties the source type lacks stay at the new definition's defaults.
            /// </summary>
            private CommonClasses.CustomFieldDefinition GetGenericCustomField(dynamic wFld)
            {
                var customFld = new CommonClasses.CustomFieldDefinition();
                // GetType on the dynamic argument returns the concrete runtime type, so the
                // reflection below sees that region's actual properties.
                Type objType = wFld.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(objType.GetProperties());
                // Properties with names not listed in the switch are ignored.
                foreach (var property in props)
                {
                    switch (property.Name)
                    {
                        case "ID": customFld.ID = GetPropertyValue(wFld, property); break;
                        case "Name": customFld.Name = GetPropertyValue(wFld, property); break;
                        case "Text": customFld.Text = GetPropertyValue(wFld, property); break;
                        case "Boolean": customFld.Boolean = GetPropertyValue(wFld, property); break;
                        case "Number": customFld.Number = GetPropertyValue(wFld, property); break;
                        case "ValueElement": customFld.ValueElement = GetPropertyValue(wFld, property); break;
                        case "Date": customFld.Date = GetPropertyValue(wFld, property); break;
                    }
                }
                return customFld;
            }

            /// <summary>
            /// Maps a job; the nested Client object is flattened into ClientName and ClientID
            /// instead of being kept as an object.
            /// </summary>
            private CommonClasses.Job GetGenericJob(dynamic wJob)
            {
                var job = new CommonClasses.Job();
                Type objType = wJob.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(objType.GetProperties());
                foreach (var property in props)
                {
                    switch (property.Name)
                    {
                        case "ID": job.ID = GetPropertyValue(wJob, property); break;
                        case "Name": job.Name = GetPropertyValue(wJob, property); break;
                        // The client is read directly rather than through GetPropertyValue,
                        // because its object is needed, not its ToString text.
                        case "Client":
                            var client = property.GetValue(wJob, null);
                            // When the job has no client, ClientName and ClientID are left unset.
                            if (client != null)
                            {
                                // The full client mapper runs here, so the client name loses any
                                // slashes, for example "A/B Ltd" becomes "AB Ltd".
                                var jobClient = GetGenericClient(client);
                                job.ClientName = jobClient.Name;
                                job.ClientID = jobClient.ID;
                            }
                            break;
                        case "StartDate": job.StartDate = GetPropertyValue(wJob, property); break;
                        case "DueDate": job.DueDate = GetPropertyValue(wJob, property); break;
                        case "State": job.State = GetPropertyValue(wJob, property); break;
                    }
                }
                return job;
            }

            /// <summary>
            /// Maps a contact from either region, including the contacts returned by add and update
            /// above.
            /// </summary>
            private CommonClasses.Contact GetGenericContact(dynamic wContact)
            {
                var contact = new CommonClasses.Contact();
                Type objType = wContact.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(objType.GetProperties());
                foreach (var property in props)
                {
                    switch (property.Name)
                    {
                        case "ID": contact.ID = GetPropertyValue(wContact, property); break;
                        case "Name": contact.Name = GetPropertyValue(wContact, property); break;
                        case "Addressee": contact.Addressee = GetPropertyValue(wContact, property); break;
                        case "Email": contact.Email = GetPropertyValue(wContact, property); break;
                        case "Phone": contact.Phone = GetPropertyValue(wContact, property); break;
                        // The service's IsPrimary value is copied as text into IsPrimaryContact,
                        // for example "Yes" after UpdateClientContactSetPrimary.
                        case "IsPrimary": contact.IsPrimaryContact = GetPropertyValue(wContact, property); break;
                    }
                }
                return contact;
            }

            /// <summary>
            /// Instance client mapper used by every instance method that returns clients, and by
            /// the job and manager helpers.
            /// </summary>
            private CommonClasses.Client GetGenericClient(dynamic wClient)
            {
                // PrimaryContactEmail starts as "" so it is non-null even when the source type has
                // no such property.
                var client = new CommonClasses.Client { PrimaryContactEmail = "" };
                Type objType = wClient.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(objType.GetProperties());
                foreach (var property in props)
                {
                    switch (property.Name)
                    {
                        case "ID": client.ID = GetPropertyValue(wClient, property); break;
                        case "Name":
                            client.Name = GetPropertyValue(wClient, property);
                            // Every "/" is removed from the name, for example "Smith/Jones"
                            // becomes "SmithJones". The name is never null here, because
                            // GetPropertyValue returns "" for null.
                            if (client.Name.IndexOf("/", StringComparison.Ordinal) >= 0)
                            {
                                client.Name = client.Name.Replace("/", "");
                            }
                            break;
                        // Groups may end up null, see GetGroupsList.
                        case "Groups": client.Groups = GetGroupsList(wClient, property); break;
                        case "FirstName": client.FirstName = GetPropertyValue(wClient, property); break;
                        case "LastName": client.LastName = GetPropertyValue(wClient, property); break;
                        case "OtherName": client.OtherName = GetPropertyValue(wClient, property); break;
                        case "Title": client.Title = GetPropertyValue(wClient, property); break;
                        // The date text is parsed with the current culture and, if that succeeds,
                        // rewritten as day/month/year. For example a value meaning 5 March 1980
                        // becomes "05/03/1980". Text that does not parse, including "", is kept
                        // unchanged.
                        case "DateOfBirth":
                            client.DateOfBirth = GetPropertyValue(wClient, property);
                            DateTime dtDOB;
                            var dateParsed = DateTime.TryParse(client.DateOfBirth, out dtDOB);
                            if (dateParsed)
                            {
                                // In a custom format string "/" is the culture's date separator,
                                // so under a culture using "." the output would be "05.03.1980".
                                client.DateOfBirth = dtDOB.ToString("dd/MM/yyyy");
                            }
                            break;
                        case "Gender": client.Gender = GetPropertyValue(wClient, property); break;
                        case "Email": client.Email = GetPropertyValue(wClient, property); break;
                        case "Address": client.Address = GetPropertyValue(wClient, property); break;
                        case "City": client.City = GetPropertyValue(wClient, property); break;
                        case "Region": client.Region = GetPropertyValue(wClient, property); break;
                        case "PostCode": client.PostCode = GetPropertyValue(wClient, property); break;
                        case "Country": client.Country = GetPropertyValue(wClient, property); break;
                        case "PostalAddress": client.PostalAddress = GetPropertyValue(wClient, property); break;
                        case "PostalCity": client.PostalCity = GetPropertyValue(wClient, property); break;
                        case "PostalCountry": client.PostalCountry = GetPropertyValue(wClient, property); break;
                        case "PostalRegion": client.PostalRegion = GetPropertyValue(wClient, property); break;
                        case "PostalPostCode": client.PostalPostCode = GetPropertyValue(wClient, property); break;
                        case "Phone": client.Phone = GetPropertyValue(wClient, property); break;
                        case "Fax": client.Fax = GetPropertyValue(wClient, property); break;
                        case "Website": client.Website = GetPropertyValue(wClient, property); break;
                        case "PrimaryContactName": client.PrimaryContactName = GetPropertyValue(wClient, property); break;
                        case "PrimaryContactTitle":
                            client.PrimaryContactTitle = GetPropertyValue(wClient, property); break;
                        case "PrimaryContactPhone":
                            client.PrimaryContactPhone = GetPropertyValue(wClient, property); break;
                        case "PrimaryContactMobile":
                            client.PrimaryContactMobile = GetPropertyValue(wClient, property); break;
                        case "PrimaryContactPosition":
                            client.PrimaryContactPosition = GetPropertyValue(wClient, property); break;
                        case "PrimaryContactEmail": client.PrimaryContactEmail = GetPropertyValue(wClient, property); break;
                        case "PrimaryContactSalutation":
                            client.PrimaryContactSalutation = GetPropertyValue(wClient, property); break;
                        case "PrimaryContactAddressee":
                            client.PrimaryContactAddressee = GetPropertyValue(wClient, property); break;
                        case "TaxNumber": client.TaxNumber = GetPropertyValue(wClient, property); break;
                        case "CompanyNumber": client.CompanyNumber = GetPropertyValue(wClient, property); break;
                        case "BusinessNumber": client.BusinessNumber = GetPropertyValue(wClient, property); break;
                        case "ExportCode": client.ExportCode = GetPropertyValue(wClient, property); break;
                        case "Partner": client.Partner = GetPropertyValue(wClient, property); break;
                        // Partner and Manager can be written twice, once from their own properties
                        // and again from AccountManager and JobManager. GetProperties does not
                        // guarantee an order, so whichever property is enumerated last decides the
                        // final value.
                        case "Manager": client.Manager = GetPropertyValue(wClient, property); break;
                        case "AccountManager":
                            // The account manager object is mapped three times on this path, once
                            // for its ID and twice for its name.
                            client.AccountManagerId = GetClientPropertyIdValue(wClient, property);
                            client.AccountManagerName = GetClientPropertyNameValue(wClient, property);
                            // The account manager's name also overwrites Partner; the static
                            // mapper does not do this.
                            client.Partner = GetClientPropertyNameValue(wClient, property);
                            break;
                        case "JobManager":
                            client.JobManagerId = GetClientPropertyIdValue(wClient, property);
                            client.JobManagerName = GetClientPropertyNameValue(wClient, property);
                            // Likewise the job manager's name overwrites Manager in this mapper
                            // only.
                            client.Manager = GetClientPropertyNameValue(wClient, property);
                            break;
                        case "BankBSB": client.BankBSB = GetPropertyValue(wClient, property); break;
                        case "BankAccountNumber":
                            client.BankAccountNumber = GetPropertyValue(wClient, property); break;
                        case "BankAccountName": client.BankAccountName = GetPropertyValue(wClient, property); break;
                        case "BankName": client.BankName = GetPropertyValue(wClient, property); break;
                        case "ClientType": client.ClientType = GetPropertyValue(wClient, property); break;
                        // BusinessStructure and ClientType both write ClientType, so when a source
                        // has both, property enumeration order decides which one wins.
                        case "BusinessStructure":
                            client.ClientType = GetPropertyValue(wClient, property); break;
                    }
                }
                return client;
            }

            /// <summary>
            /// Maps a staff record's contact and payroll fields; other properties are ignored.
            /// </summary>
            private CommonClasses.Staff GetGenericStaff(dynamic wStaff)
            {
                var staff = new CommonClasses.Staff();
                Type objType = wStaff.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(objType.GetProperties());
                foreach (var property in props)
                {
                    switch (property.Name)
                    {
                        case "ID": staff.ID = GetPropertyValue(wStaff, property); break;
                        case "Name": staff.Name = GetPropertyValue(wStaff, property); break;
                        case "Email": staff.Email = GetPropertyValue(wStaff, property); break;
                        case "Address": staff.Address = GetPropertyValue(wStaff, property); break;
                        case "Phone": staff.Phone = GetPropertyValue(wStaff, property); break;
                        case "Mobile": staff.Mobile = GetPropertyValue(wStaff, property); break;
                        case "PayrollCode": staff.PayrollCode = GetPropertyValue(wStaff, property); break;
                    }
                }
                return staff;
            }

            /// <summary>
            /// Maps one group's ID and Name; called once per array element by GetGroupsList.
            /// </summary>
            private CommonClasses.Group GetGenericGroup(dynamic wGroup)
            {
                var grp = new CommonClasses.Group();
                Type objType = wGroup.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(objType.GetProperties());
                foreach (var property in props)
                {
                    switch (property.Name)
                    {
                        case "ID": grp.ID = GetPropertyValue(wGroup, property); break;
                        case "Name": grp.Name = GetPropertyValue(wGroup, property); break;
                    }
                }
                return grp;
            }

            /// <summary>
            /// Static copy of the client mapper for GetSingleClientStatic. It matches the instance
            /// mapper except that AccountManager and JobManager fill only their own Id and Name
            /// fields and leave Partner and Manager as read from their own properties.
            /// </summary>
            private static CommonClasses.Client GetGenericClientStatic(dynamic wClient)
            {
                var client = new CommonClasses.Client { PrimaryContactEmail = "" };
                Type objType = wClient.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(objType.GetProperties());
                foreach (var property in props)
                {
                    switch (property.Name)
                    {
                        case "ID": client.ID = GetPropertyValueStatic(wClient, property); break;
                        case "Name":
                            client.Name = GetPropertyValueStatic(wClient, property);
                            if (client.Name.IndexOf("/", StringComparison.Ordinal) >= 0)
                            {
                                client.Name = client.Name.Replace("/", "");
                            }
                            break;
                        case "Groups": client.Groups = GetGroupsListStatic(wClient, property); break;
                        case "FirstName": client.FirstName = GetPropertyValueStatic(wClient, property); break;
                        case "LastName": client.LastName = GetPropertyValueStatic(wClient, property); break;
                        case "OtherName": client.OtherName = GetPropertyValueStatic(wClient, property); break;
                        case "Title": client.Title = GetPropertyValueStatic(wClient, property); break;
                        case "DateOfBirth":
                            client.DateOfBirth = GetPropertyValueStatic(wClient, property);
                            DateTime dtDOB;
                            var dateParsed = DateTime.TryParse(client.DateOfBirth, out dtDOB);
                            if (dateParsed)
                            {
                                client.DateOfBirth = dtDOB.ToString("dd/MM/yyyy");
                            }
                            break;
                        case "Gender": client.Gender = GetPropertyValueStatic(wClient, property); break;
                        case "Email": client.Email = GetPropertyValueStatic(wClient, property); break;
                        case "Address": client.Address = GetPropertyValueStatic(wClient, property); break;
                        case "City": client.City = GetPropertyValueStatic(wClient, property); break;
                        case "Region": client.Region = GetPropertyValueStatic(wClient, property); break;
                        case "PostCode": client.PostCode = GetPropertyValueStatic(wClient, property); break;
                        case "Country": client.Country = GetPropertyValueStatic(wClient, property); break;
                        case "PostalAddress": client.PostalAddress = GetPropertyValueStatic(wClient, property); break;
                        case "PostalCity": client.PostalCity = GetPropertyValueStatic(wClient, property); break;
                        case "PostalCountry": client.PostalCountry = GetPropertyValueStatic(wClient, property); break;
                        case "PostalRegion": client.PostalRegion = GetPropertyValueStatic(wClient, property); break;
                        case "PostalPostCode": client.PostalPostCode = GetPropertyValueStatic(wClient, property); break;
                        case "Phone": client.Phone = GetPropertyValueStatic(wClient, property); break;
                        case "Fax": client.Fax = GetPropertyValueStatic(wClient, property); break;
                        case "Website": client.Website = GetPropertyValueStatic(wClient, property); break;
                        case "PrimaryContactName": client.PrimaryContactName = GetPropertyValueStatic(wClient, property); break;
                        case "PrimaryContactTitle":
                            client.PrimaryContactTitle = GetPropertyValueStatic(wClient, property); break;
                        case "PrimaryContactPhone":
                            client.PrimaryContactPhone = GetPropertyValueStatic(wClient, property); break;
                        case "PrimaryContactMobile":
                            client.PrimaryContactMobile = GetPropertyValueStatic(wClient, property); break;
                        case "PrimaryContactPosition":
                            client.PrimaryContactPosition = GetPropertyValueStatic(wClient, property); break;
                        case "PrimaryContactEmail": client.PrimaryContactEmail = GetPropertyValueStatic(wClient, property); break;
                        case "PrimaryContactSalutation":
                            client.PrimaryContactSalutation = GetPropertyValueStatic(wClient, property); break;
                        case "PrimaryContactAddressee":
                            client.PrimaryContactAddressee = GetPropertyValueStatic(wClient, property); break;
                        case "TaxNumber": client.TaxNumber = GetPropertyValueStatic(wClient, property); break;
                        case "CompanyNumber": client.CompanyNumber = GetPropertyValueStatic(wClient, property); break;
                        case "BusinessNumber": client.BusinessNumber = GetPropertyValueStatic(wClient, property); break;
                        case "ExportCode": client.ExportCode = GetPropertyValueStatic(wClient, property); break;
                        case "Partner": client.Partner = GetPropertyValueStatic(wClient, property); break;
                        case "Manager": client.Manager = GetPropertyValueStatic(wClient, property); break;
                        // Unlike the instance mapper, Partner is not overwritten here.
                        case "AccountManager":
                            client.AccountManagerId = GetClientPropertyIdValueStatic(wClient, property);
                            client.AccountManagerName = GetClientPropertyNameValueStatic(wClient, property);
                            break;
                        case "JobManager":
                            client.JobManagerId = GetClientPropertyIdValueStatic(wClient, property);
                            client.JobManagerName = GetClientPropertyNameValueStatic(wClient, property);
                            break;
                        case "BankBSB": client.BankBSB = GetPropertyValueStatic(wClient, property); break;
                        case "BankAccountNumber":
                            client.BankAccountNumber = GetPropertyValueStatic(wClient, property); break;
                        case "BankAccountName": client.BankAccountName = GetPropertyValueStatic(wClient, property); break;
                        case "BankName": client.BankName = GetPropertyValueStatic(wClient, property); break;
                        case "ClientType": client.ClientType = GetPropertyValueStatic(wClient, property); break;
                        case "BusinessStructure":
                            client.ClientType = GetPropertyValueStatic(wClient, property); break;
                    }
                }
                return client;
            }

            /// <summary>
            /// Same null-to-empty rule as GetPropertyValue, usable from static code.
            /// </summary>
            private static string GetPropertyValueStatic(object obj, PropertyInfo prop)
            {
                var val = prop.GetValue(obj, null);
                if (val != null)
                {
                    return val.ToString();
                }
                return string.Empty;
            }

            /// <summary>
            /// Static name lookup for a manager object; it runs the static client mapper, so
            /// slashes are removed from the name.
            /// </summary>
            private static string GetClientPropertyNameValueStatic(object obj, PropertyInfo prop)
            {
                var val = prop.GetValue(obj, null);
                if (val != null)
                {
                    var manager = GetGenericClientStatic(val);
                    return manager.Name;
                }
                return string.Empty;
            }

            /// <summary>
            /// Static ID lookup for a manager object, again by mapping the whole object as a
            /// client.
            /// </summary>
            private static string GetClientPropertyIdValueStatic(object obj, PropertyInfo prop)
            {
                var val = prop.GetValue(obj, null);
                if (val != null)
                {
                    var manager = GetGenericClientStatic(val);
                    return manager.ID;
                }
                return string.Empty;
            }

            /// <summary>
            /// Static counterpart of GetGroupsList. It returns null for a missing or non-array
            /// value and an empty list for an empty array.
            /// </summary>
            private static List<CommonClasses.Group> GetGroupsListStatic(object obj, PropertyInfo prop)
            {
                var val = prop.GetValue(obj, null);
                var groups = (object[])(val as SollaRo.CommonServicesReference.ClientSvc.Group[]) ?? val as SollaRo.CommonServicesReference.ClientSvcNz.Group[];
                if (groups != null)
                {
                    var cGroups = new List<CommonClasses.Group>();
                    foreach (var grp in groups)
                    {
                        cGroups.Add(GetGenericGroupStatic(grp));
                    }
                    return cGroups;
                }
                return null;
            }

            /// <summary>
            /// Static counterpart of GetGenericGroup, copying only ID and Name.
            /// </summary>
            private static CommonClasses.Group GetGenericGroupStatic(dynamic wGroup)
            {
                var grp = new CommonClasses.Group();
                Type objType = wGroup.GetType();
                IList<PropertyInfo> props = new List<PropertyInfo>(objType.GetProperties());
                foreach (var property in props)
                {
                    switch (property.Name)
                    {
                        case "ID": grp.ID = GetPropertyValueStatic(wGroup, property); break;
                        case "Name": grp.Name = GetPropertyValueStatic(wGroup, property); break;
                    }
                }
                return grp;
            }
        }
    }
}

/*
 * Matches document text to a client record, builds a new file name for the document, and pulls
 * plain text out of Word, PDF, Excel and CSV files, along with small helpers for the WPF visual
 * tree, value checks and a CSV log reader. Text from ExtractText can be searched by the match
 * methods, which walk the client list in name order, skip excluded clients and return the first
 * client whose name or configured identifier appears in the text. FindNameWithEquivalents is the
 * shared name test behind FindClientMatchByNameOnly and FindClientMatch. All the methods read the
 * shared application settings at call time, so a settings change takes effect on the next call;
 * only GetUsersDateFormatFromRule writes to them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Xceed.Words.NET;
using Microsoft.Office.Interop.Word;
using Microsoft.SharePoint.Client;
using Microsoft.Win32;
using Document = Microsoft.Office.Interop.Word.Document;
using Field = Microsoft.SharePoint.Client.Field;
using ListItem = Microsoft.SharePoint.Client.ListItem;
using Match = System.Text.RegularExpressions.Match;
using button = System.Windows.Controls.Button;
using System.Xml;
using System.Collections;
using System.Windows.Controls;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.FileIO;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using OfficeOpenXml;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.SharePoint.Api;
using SollaRo.ScannedDocumentManager.Properties;
using Paragraph = Xceed.Document.NET.Paragraph;
using Path = System.IO.Path;

namespace SollaRo.ScannedDocumentManager.Classes
{
    /// <summary>
    /// The class holds no state of its own apart from the settings reference, so its methods can be
    /// called in any order.
    /// </summary>
    public static class LocalUtilsF
    {
        /// <summary>
        /// Shared settings instance; match fields, fuzzy search, word equivalents and every rename
        /// rule are read from it on each call rather than cached.
        /// </summary>
        private static readonly SettingsF AppSettingsF = SettingsF.Default;

        /// <summary>
        /// Drops common filler words, then digits and hyphens, so the fuzzy test compares only
        /// meaningful words. Most words must have a space on each side to be removed, so a word at
        /// the very start or end stays; "ltd" and "c/-" are removed anywhere, even inside a longer
        /// word. Replace does not overlap matches, so " the the " becomes " the " and not one
        /// space.
        /// </summary>
        private static string RemoveNonFuzzyChars(string text)
        {
            var newText = text;

            newText = newText.Replace(" the ", " ").Replace(" on ", " ")
                .Replace(" pty ", " ").Replace("ltd", " ").Replace(" and ", " ").Replace(" for ", " ")
                .Replace("c/-", " ").Replace(" po ", " ").Replace(" box ", " ").Replace(" to ", " ")
                .Replace(" of ", " ").Replace(" & ", " ").Replace(" date ", " ").Replace(" or ", " ")
                .Replace(" at ", " ").Replace(" your ", " ").Replace(" our ", " ").Replace(" income ", " ")
                .Replace(" act ", " ").Replace(" year ", " ").Replace(" ended ", " ");


            // Each pass roughly halves a run of spaces, so four passes bring any run of up to
            // sixteen spaces down to one; a run of seventeen leaves two.
            newText = newText.Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ");

            // Removes every digit and hyphen after the word pass, so "c/-" has already gone and
            // "abc-123" becomes "abc".
            newText = Regex.Replace(newText, "[\\d-]", string.Empty);

            return newText;

        }

        /// <summary>
        /// Searches only the first words of the text. In name order it returns the first client
        /// whose name, business number or company number appears there. Fuzzy hits are only
        /// collected into fuzzyMatches and never returned as the result; when a client matches
        /// exactly, the list holds only candidates found among the clients checked before it.
        /// </summary>
        public static Client FindClientMatchOnFirstWordsInDoc(
            int numberWordsToSearchFromBeginning,
            string theScanText,
            List<Client> clientsList,
            List<Client> excludedClientsList,
            bool allowAmpersands,
            out string matchedValue, out string matchedField, out List<Client> fuzzyMatches)
        {
            fuzzyMatches = new List<Client>();

            // Split with no arguments breaks on any whitespace and keeps empty entries, so "a  b"
            // gives three entries and a run of spaces uses up part of the word count; the kept
            // words are joined back with single spaces.
            var searchDoc = string.Join(" ", theScanText.ToLower()
                .Split().Take(numberWordsToSearchFromBeginning));

            // The fuzzy text is built from the shortened text, so fuzzy words beyond the word
            // limit are not seen either.
            var fuzzyText = RemoveNonFuzzyChars(searchDoc);
            // Only spaces are removed, so a number printed as "12 345 678" matches a stored
            // "12345678", because the stored number is stripped the same way below.
            var scanTextNoSpaces = searchDoc.Replace(" ", "");

            // Entries are "field|order"; this method looks only for the exact entries "Business
            // Number|0" and "Company Number|0", so the same field saved with another number after
            // the bar is not checked here.
            var searchFields = AppSettingsF.ClientMatchFields.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            // Name order makes the result repeatable: when two clients' names both appear in the
            // text, the one that sorts first is returned.
            foreach (var client in clientsList.OrderBy(x => x.Name))
            {
                // List.Contains uses the Client type's equality, so an excluded client is
                // recognised only if it compares equal to the entry in clientsList.
                if (excludedClientsList.Contains(client))
                    continue;


                // match on client name
                var clientName = client.Name.ToLower().Replace("  ", " ");

                // The lowercased name is tested both as typed and in the form FormatForSharePoint
                // gives it, so a document carrying the library-safe form of the name still
                // matches.
                if (searchDoc.Contains(clientName) ||
                    searchDoc.Contains(SharePoint.Api.Utilities.FormatForSharePoint(clientName, allowAmpersands)))
                {
                    matchedValue = client.Name;
                    matchedField = "Client Name";

                    return client;
                }

                // match on business number or company number
                if (searchFields.Contains("Business Number|0"))
                {
                    var businessNumber = client.BusinessNumber.Replace(" ", "");
                    // The empty check comes after spaces are removed, so a number of only spaces
                    // is skipped; an empty number would otherwise match every text, since every
                    // string contains "".
                    if (!string.IsNullOrEmpty(businessNumber))
                    {
                        if (scanTextNoSpaces.Contains(businessNumber))
                        {
                            matchedValue = client.BusinessNumber;
                            matchedField = "Business Number";
                            return client;
                        }
                    }
                }


                if (searchFields.Contains("Company Number|0"))
                {
                    var companyNumber = client.CompanyNumber.Replace(" ", "");
                    if (!string.IsNullOrEmpty(companyNumber))
                    {
                        if (scanTextNoSpaces.Contains(companyNumber))
                        {
                            matchedValue = client.CompanyNumber;
                            matchedField = "Company Number";
                            return client;
                        }
                    }
                }

                // try a fuzzy match on client name
                if (AppSettingsF.FuzzySearch)
                {
                    // Words shorter than four characters are skipped, so for "abc holdings" only
                    // "holdings" is tried. The client word is not passed through
                    // RemoveNonFuzzyChars, so a word the text has lost, such as "income" or any
                    // word with a digit, can never match.
                    var clientNameWords = clientName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Every word of the client name, the last included, is tried as a fuzzy
                    // token; only words of four or more characters count.
                    for (var j = 0; j < clientNameWords.Length; j++)
                    {
                        var thisClientNameWord = clientNameWords[j];
                        thisClientNameWord = thisClientNameWord.Replace(",", "").Replace(" ", "");

                        if (thisClientNameWord.Length < 4)
                            continue;

                        // The word must have a space on each side in the fuzzy text, so a word
                        // that is the first or last word of the searched text is not found.
                        if (fuzzyText.Contains(" " + thisClientNameWord + " "))
                        {
                            if (!fuzzyMatches.Contains(client))
                            {
                                fuzzyMatches.Add(client);
                            }
                        }
                    }
                }
            }

            // With no match the field still reads "Client Name" and the value is empty; callers
            // tell success by the null return.
            matchedValue = "";
            matchedField = "Client Name";

            return null;
        }

        /// <summary>
        /// Makes two full passes: first the whole client name anywhere in the text, then "first
        /// last" for clients with both parts set. A full-name hit on any client beats a first-last
        /// hit on a client that sorts earlier, because the second pass starts only after the first
        /// has finished.
        /// </summary>
        public static Client FindClientMatchByNameOnlyNoOptions(
            string pdfText,
            List<Client> clientsList,
            List<Client> excludedClientsList,
            bool allowAmpersands,
            out string matchedvalue)
        {
            pdfText = pdfText.ToLower();

            foreach (var client in clientsList.OrderBy(x => x.Name))
            {
                if (excludedClientsList.Contains(client))
                    continue;

                var clientName = client.Name.ToLower().Replace("  ", " ");

                if (pdfText.Contains(clientName) ||
                    pdfText.Contains(SharePoint.Api.Utilities.FormatForSharePoint(clientName, allowAmpersands)))
                {
                    matchedvalue = client.Name;
                    return client;
                }
            }

            // try searching for first & last name separately if haven't found ... and firstName & lastName is not empty
            foreach (var client in clientsList.OrderBy(x => x.Name))
            {
                if (excludedClientsList.Contains(client))
                    continue;

                // Clients whose first or last name is an empty string are left out of the second
                // pass.
                if (client.LastName != "" && client.FirstName != "")
                {
                    var name = (client.FirstName + " " + client.LastName).ToLower().Replace("  ", " ");

                    if (pdfText.Contains(name) ||
                        pdfText.Contains(SharePoint.Api.Utilities.FormatForSharePoint(name, allowAmpersands)))
                    {
                        // The reported value is the client's Name, not the first-last text that
                        // actually matched.
                        matchedvalue = client.Name;
                        return client;
                    }
                }
            }

            matchedvalue = "";
            return null;
        }

        /// <summary>
        /// For each client, in name order, tries a series of name variants and returns on the first
        /// hit, so every variant of an earlier client is tried before any variant of a later one.
        /// Variants are the plain name, "Last, First" reversed, first-other-last,
        /// first-initial-last, first and last around other words, the name with its company suffix
        /// removed, and a "1" read as "l" or "i".
        /// </summary>
        public static Client FindClientMatchByNameOnly(
            string pdfText,
            List<Client> clientsList,
            List<Client> excludedClientsList,
            bool allowAmpersands,
            out string matchedvalue)
        {
            pdfText = pdfText.ToLower();

            foreach (var client in clientsList.OrderBy(x => x.Name))
            {
                var clientName = client.Name.ToLower().Replace("  ", " ");

                if (excludedClientsList.Contains(client))
                    continue;

                // try name plainly
                if (FindNameWithEquivalents(clientName, pdfText, allowAmpersands))
                {
                    matchedvalue = client.Name;
                    return client;
                }

                // try reverse engineering "Last, First"
                if (clientName.Contains(","))
                {
                    // Only names with exactly one comma are reversed: "smith, john" splits into
                    // "smith" and "john" and is tried as "john smith"; the lowercase reversed text
                    // is what gets reported.
                    var count = clientName.Count(f => f == ',');
                    if (count == 1)
                    {
                        var clientRevText = clientName.Split(new[] { ',' });

                        var firstText = clientRevText[0].Trim();
                        var lastText = "";
                        if (clientRevText.Length > 1)
                        {
                            lastText = clientRevText[1].Trim();
                        }

                        var revName = lastText + " " + firstText;

                        if (FindNameWithEquivalents(revName, pdfText, allowAmpersands))
                        {
                            matchedvalue = revName;
                            return client;
                        }
                    }
                }

                // try first, other, last
                if (!string.IsNullOrEmpty(client.FirstName)
                    && !string.IsNullOrEmpty(client.LastName)
                    && !string.IsNullOrEmpty(client.OtherName))
                {
                    // try first , other and last
                    var name = client.FirstName + " " + client.OtherName + " " + client.LastName;

                    if (FindNameWithEquivalents(name.ToLower(), pdfText, allowAmpersands))
                    {
                        matchedvalue = name;
                        return client;
                    }

                    // try first, other initial and last
                    var nameWithOtherInitial = client.FirstName + " " +
                                client.OtherName.Substring(0, 1) + " " +
                                client.LastName;

                    if (FindNameWithEquivalents(nameWithOtherInitial.ToLower(), pdfText, allowAmpersands))
                    {
                        matchedvalue = nameWithOtherInitial;
                        return client;
                    }
                }

                // try first, last
                if (!string.IsNullOrEmpty(client.FirstName)
                    && !string.IsNullOrEmpty(client.LastName))
                {
                    // Looks for the first name and last name at their first occurrences, cuts the
                    // text from the start of the first to the end of the last, and accepts when
                    // the first and last space-separated words of that cut are exactly the two
                    // names. "john a smith" matches first "john" and last "smith", so any middle
                    // words are allowed. If the last name's first occurrence comes before the
                    // first name's, the length is not positive and this test is skipped. Any
                    // exception is swallowed and the next variant is tried.
                    try
                    {
                        var firstName = client.FirstName.ToLower();
                        var lastName = client.LastName.ToLower();
                        var name = firstName + " " + lastName;

                        if (pdfText.IndexOf(firstName, StringComparison.Ordinal) >= 0
                            && pdfText.IndexOf(lastName, StringComparison.Ordinal) >= 0)
                        {
                            var firstNameStart = pdfText.IndexOf(firstName, StringComparison.Ordinal);
                            var lastNameEnd = pdfText.IndexOf(lastName, StringComparison.Ordinal) + lastName.Length;
                            
                            if (lastNameEnd - firstNameStart > 0)
                            {
                                var span = pdfText.Substring(firstNameStart, lastNameEnd - firstNameStart);
                                span = span.Trim();
                                // The cut is split on single spaces only, so a line break between
                                // names leaves them in one word and the test fails; "johnson
                                // smith" also fails because its first word is not "john".
                                var words = span.Split(' ');
                                if (words.Length > 1)
                                {
                                    var firstWordSpace = words[0].Trim();
                                    var lastWordSpace = words[words.Length-1].Trim();
                                    var nameWithWordSpaces = firstWordSpace + " " + lastWordSpace;
                                    
                                    if (name == nameWithWordSpaces)
                                    {
                                        matchedvalue = client.FirstName + " " + client.LastName;
                                        return client;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // do nothing - ignore it
                    }
                }

                // try removing company suffix, like 'pty ltd'
                var clientNameMinusCompanySuffix = clientName.Replace("pty ltd", "").Replace("pty limited", "");
                // Replace leaves the space before the suffix, so "abc pty ltd" becomes "abc "; the
                // space-free test inside FindNameWithEquivalents still lets "abc" match.
                if (FindNameWithEquivalents(clientNameMinusCompanySuffix, pdfText, allowAmpersands))
                {
                    matchedvalue = client.Name;
                    return client;
                }

                // make simple ocr correction - 1 for l and i
                if (clientName.Contains("1"))
                {
                    var nameWithL = clientName.Replace("1", "l");
                    if (FindNameWithEquivalents(nameWithL, pdfText, allowAmpersands))
                    {
                        matchedvalue = client.Name;
                        return client;
                    }

                    var nameWithI = clientName.Replace("1", "i");
                    if (FindNameWithEquivalents(nameWithI, pdfText, allowAmpersands))
                    {
                        matchedvalue = client.Name;
                        return client;
                    }
                }
            }

            matchedvalue = "";
            return null;
        }

        /// <summary>
        /// Compares a stripped form of the text (no non-ASCII characters, line feeds, spaces or
        /// full stops) with a stripped client name, then with the identifier fields listed in the
        /// settings, in their listed order, and then with custom fields stored as XML on the
        /// client. The first client in name order with any hit is returned, and the out values say
        /// which test hit; both read "None" when no client matches.
        /// </summary>
        public static Client FindClientMatch(
            out string findClientByField,
            out string findClientByValue,
            string pdfText,
            List<Client> clientsList,
            List<Client> excludedClientsList,
            bool allowAmpersands
            )
        {
            // Entries are "field|order"; the switch below uses only the part before the bar, so
            // the order number does not affect which fields are tried.
            var matchFields = AppSettingsF.ClientMatchFields.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            // Identifier values are compared after removing only their spaces, so a value holding
            // a full stop, such as "ab.12", is compared against text where it reads "ab12".
            var strippedPdfText = RemoveAscii(pdfText).ToLower();
            // strippedPdfTextForCustomFields is built the same way as strippedPdfText and is used
            // only for custom fields. Custom values are stripped the same way before the check, so
            // a custom value that contains a space can match.
            var strippedPdfTextForCustomFields = RemoveAscii(pdfText).ToLower();

            foreach (var client in clientsList.OrderBy(x => x.Name))
            {
                if (excludedClientsList.Contains(client))
                    continue;

                // The name is stripped the same way as the text, so "ABC Pty. Ltd." becomes
                // "abcptyltd" and matches however the document spaces or punctuates it.
                var name = RemoveAscii(client.Name.ToLower());

                if (FindNameWithEquivalents(name, strippedPdfText, allowAmpersands))
                {
                    findClientByField = "Client name with equivalency options - white space and ASCII removed";
                    findClientByValue = name;
                    return client;
                }

                for (var i = 0; i < matchFields.Count(); i++)
                {
                    // The name has already been tested above, so the name entry is skipped; a
                    // field name the switch does not list has no effect.
                    if (matchFields[i] == "Name|0")
                        continue;

                    var fieldValueKey = matchFields[i];
                    var fieldKey = fieldValueKey.Split('|');
                    switch (fieldKey[0])
                    {
                        case "ID":
                            // client ID
                            var id = client.ID.ToLower().Replace(" ", "");
                            if (!string.IsNullOrEmpty(id))
                            {
                                if (strippedPdfText.Contains(id))
                                {
                                    findClientByField = "Client ID";
                                    findClientByValue = id;
                                    return client;
                                }
                            }
                            break;

                        case "Tax Number":
                            // tax number
                            var taxNumber = client.TaxNumber.ToLower().Replace(" ", "");
                            if (!string.IsNullOrEmpty(taxNumber))
                            {
                                if (strippedPdfText.Contains(taxNumber))
                                {
                                    findClientByField = "Tax Number";
                                    findClientByValue = taxNumber;
                                    return client;
                                }
                            }
                            break;

                        case "Business Number":
                            // business number
                            var businessNumber = client.BusinessNumber.ToLower().Replace(" ", "");
                            if (!string.IsNullOrEmpty(businessNumber))
                            {
                                if (strippedPdfText.Contains(businessNumber))
                                {
                                    findClientByField = "Business Number";
                                    findClientByValue = businessNumber;
                                    return client;
                                }
                            }
                            break;

                        case "Company Number":
                            // company number
                            var companyNumber = client.CompanyNumber.ToLower().Replace(" ", "");
                            if (!string.IsNullOrEmpty(companyNumber))
                            {
                                if (strippedPdfText.Contains(companyNumber))
                                {
                                    findClientByField = "Company Number";
                                    findClientByValue = companyNumber;
                                    return client;
                                }
                            }
                            break;
                    }
                }

                // handle custom match fields -

                var aCustomMatch = AppSettingsF.CustomMatchFields.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                // Custom fields are checked when the setting holds at least one entry.
                if (aCustomMatch.Any())
                {
                    var typeName = client.TypeName;
                    if (!string.IsNullOrEmpty(typeName))
                    {
                        // typename is an xml list of key,value pairs
                        var typeNameDoc = new XmlDocument();
                        // LoadXml throws XmlException on text that is not well-formed XML, and
                        // nothing here catches it, so the exception reaches the caller and the
                        // search stops.
                        typeNameDoc.LoadXml(typeName);

                        // got the doc
                        for (var i = 0; i < aCustomMatch.Count(); i++)
                        {
                            // Each entry is "name|order", as the custom fields list saves it.
                            var thisSearchField = aCustomMatch[i].Split('|')[0];
                            if (string.IsNullOrEmpty(thisSearchField))
                                continue;

                            // Only a root element named "typename" is read; a client whose XML has
                            // another root gets no custom field checks.
                            var root = typeNameDoc.SelectSingleNode("typename");
                            if (root == null) continue;
                            var childNodes = root.ChildNodes;

                            foreach (XmlNode childNode in childNodes)
                            {
                                // Element names are compared with underscores read as spaces and
                                // without regard to case, so an element "Fund_Code" matches the
                                // setting "fund code".
                                if (childNode.Name.Replace("_", " ").ToLower() != thisSearchField.ToLower())
                                    continue;

                                // An element with empty text, or only spaces and full stops, is
                                // skipped, because every string contains "".
                                var customValue = RemoveAscii(childNode.InnerText).ToLower();
                                if (customValue != "" && strippedPdfTextForCustomFields.Contains(customValue))
                                {
                                    // For a custom hit the field slot gets the field name and the
                                    // value slot gets the fixed text "Custom Field Value", not the
                                    // value that matched.
                                    findClientByField = thisSearchField;
                                    findClientByValue = "Custom Field Value";
                                    return client;
                                }
                            }
                        }
                    }
                }
            }

            findClientByField = "None";
            findClientByValue = "None";
            return null;
        }

        private static string CleanClientName(string thisClientName)
        {
            return thisClientName.Replace("  ", " ");
        }

        /// <summary>
        /// Builds the new name without the extension and adds the original extension back at the
        /// end. When UseCustomRenameRule is exactly the text "True", a token rule builds the name;
        /// otherwise flags append the client name, replace the original name and add a time stamp.
        /// In both cases keyword options may then add words, and commas are removed from the
        /// result.
        /// </summary>
        public static string RenameFileWithOptions(
            string fileName, string pdfText,
            string clientName, bool allowAmpersands)
        {
            var ext = Path.GetExtension(fileName);
            var newFileName = Path.GetFileNameWithoutExtension(fileName);
            var thisFileName = Path.GetFileNameWithoutExtension(fileName);
            // Only the copy in newFileName is formatted for SharePoint; thisFileName keeps the raw
            // name, so the replacement below finds it only where formatting left the name
            // unchanged.
            newFileName = SharePoint.Api.Utilities.FormatForSharePoint(newFileName, allowAmpersands);

            // new scheme File Rename
            if (AppSettingsF.UseCustomRenameRule == "True")
            {
                var replaceString = AppSettingsF.CustomFileRenameRule;
                // The rule is split on "_" into tokens, and each token is replaced throughout the
                // whole rule string, so the underscores remain as separators. With client "Acme"
                // and file "scan1", "ClientName_Text~Invoice_FileName" gives "Acme_Invoice_scan1".
                var aOptions = AppSettingsF.CustomFileRenameRule.Split(new[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
                if (aOptions.Length != 0)
                {
                    foreach (var option in aOptions)
                    {
                        if (option.StartsWith("Year~"))
                        {
                            // "Year~" with nothing after it becomes the current year; "Year~X"
                            // puts X in literally.
                            var year = option.Substring(5);
                            if (year == "")
                                year = DateTime.Now.Year.ToString();
                            replaceString = replaceString.Replace(option, year);
                        }

                        if (option.StartsWith("Text~"))
                        {
                            var text = option.Substring(5);
                            replaceString = replaceString.Replace(option, text);
                        }

                        // With no client name the literal token "ClientName" stays in the name;
                        // here the client name keeps its spaces.
                        if (option == "ClientName" && !string.IsNullOrEmpty(clientName))
                        {
                            replaceString = replaceString.Replace("ClientName", clientName);
                        }

                        if (option == "FileName")
                        {
                            replaceString = replaceString.Replace("FileName", newFileName);
                        }

                        if (option == "DateStamp")
                        {
                            replaceString = replaceString.Replace("DateStamp", GetUsersDateFormatFromRule());
                        }
                    }
                }

                // This is assigned even when the rule has no tokens, so an empty rule gives an
                // empty name; the "ScannedDocument" fallback applies only in the other branch.
                newFileName = replaceString;
            }
            else
            {

            
                if (AppSettingsF.AppendClientNameToFileName == "True" &&
                    !string.IsNullOrEmpty(clientName))
                {
                    // Spaces are removed from the client name, so "scan1" with client "Acme Ltd"
                    // becomes "scan1_AcmeLtd".
                    newFileName = newFileName + "_" + (clientName).Replace(" ", "");
                }

                if (AppSettingsF.RemoveOriginalFileName == "True" &&
                    AppSettingsF.ReplaceOriginalFileNameWith != "")
                {
                    if (thisFileName != null)
                        newFileName = newFileName.Replace(thisFileName, AppSettingsF.ReplaceOriginalFileNameWith);
                }

                if (newFileName != "")
                {
                    // Only one leading underscore is dropped; an empty name falls back to
                    // "ScannedDocument".
                    if (newFileName[0] == '_')
                        newFileName = newFileName.Substring(1);
                }
                else
                {
                    newFileName = "ScannedDocument";
                }

                if (AppSettingsF.AppendDateTimeStampToFileName == "True")
                {
                    // Month, day, hour, minute and second are zero-padded to two digits, so no two
                    // times give the same stamp.
                    var yearDateStamp = $@"{DateTime.Now.Year}{DateTime.Now.Month:00}{DateTime.Now.Day:00}{DateTime.Now.Hour:00}{DateTime.Now.Minute:00}{DateTime.Now.Second:00}";

                    newFileName = newFileName + "_" + yearDateStamp;
                }
            }

            // The text is lowercased and the search terms are lowercased below, so the term test
            // ignores case; the words added to the name keep the case they were typed in.
            pdfText = pdfText.ToLower();


            // handle custom words in file name - 

            if (AppSettingsF.FileRenameOptions != string.Empty)
            {
                var myFileRenameOptions = AppSettingsF.FileRenameOptions;

                // Options are separated by "|", and each one is "term#!#words". A term or words
                // typed with a "|" in it splits its option into pieces, one of them without "#!#":
                // such a piece is skipped, as Substring could not split it.
                var arrFileRenameOptions = myFileRenameOptions.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                if (arrFileRenameOptions.Any())
                {
                    foreach (var option in arrFileRenameOptions)
                    {
                        if (option.Contains("#!#"))
                        {
                            // Splits at the first "#!#": "invoice#!#INV" gives the term "invoice"
                            // and the words "INV". Each matching option adds its words in settings
                            // order, so with Prepend the later options end up in front.
                            var mySearchTermIndex = option.IndexOf("#!#", StringComparison.Ordinal);
                            var mySearchTerm = option.Substring(0, mySearchTermIndex);
                            var myReplaceString = option.Substring(mySearchTermIndex + 3);

                            mySearchTerm = mySearchTerm.ToLower();

                            if (pdfText.Contains(mySearchTerm))
                            {
                                // Any value other than "Append" or "Prepend" leaves the name
                                // unchanged even when the term is found.
                                switch (AppSettingsF.AppendOrPrependWordsToFileName)
                                {
                                    case "Append":
                                        newFileName = newFileName + "_" + myReplaceString;
                                        break;

                                    case "Prepend":
                                        newFileName = myReplaceString + "_" + newFileName;
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            // The extension from Path.GetExtension already includes its dot, and the commas and
            // outer whitespace are removed before it is added.
            return newFileName.Replace(",","").Trim() + ext;
        }

        /// <summary>
        /// Builds a date text from FileRenameDateFormat, three parts split by "~" (no separator),
        /// "@" (a space) or "-" (a hyphen); when more than one of these appears, the later check
        /// wins. "dd-mm-yyyy" gives day, month and year joined by hyphens, and "mm" stands for the
        /// month. An empty setting is replaced by "yyyy~mm~dd" and saved.
        /// </summary>
        private static string GetUsersDateFormatFromRule()
        {
            // need to read the date format options
            if (string.IsNullOrEmpty(AppSettingsF.FileRenameDateFormat))
            {
                AppSettingsF.FileRenameDateFormat = "yyyy~mm~dd";
                AppSettingsF.Save();
            }

            var sep = "";
            var dateOptions = new string[3];
            // A format with none of the three characters leaves all three parts null, which join
            // as empty text, so the result is empty.
            if (AppSettingsF.FileRenameDateFormat.IndexOf("~", StringComparison.Ordinal) >= 0)
            {
                sep = @"";
                dateOptions = AppSettingsF.FileRenameDateFormat.Split(new[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
            }

            if (AppSettingsF.FileRenameDateFormat.IndexOf("@", StringComparison.Ordinal) >= 0)
            {
                sep = @" ";
                dateOptions = AppSettingsF.FileRenameDateFormat.Split(new[] { "@" }, StringSplitOptions.RemoveEmptyEntries);
            }

            if (AppSettingsF.FileRenameDateFormat.IndexOf("-", StringComparison.Ordinal) >= 0)
            {
                sep = @"-";
                dateOptions = AppSettingsF.FileRenameDateFormat.Split(new[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            }

            var dateFormat = dateOptions[0] + sep + dateOptions[1] + sep + dateOptions[2];
            // Year first, then month and day padded to two digits; "yyyy~mm~dd" becomes the year
            // followed by, for example, "05" and "09" with nothing between.
            dateFormat = dateFormat.Replace("yyyy", DateTime.Now.Year.ToString())
                .Replace("mm", DateTime.Now.Month.ToString().PadLeft(2, '0'))
                .Replace("dd", DateTime.Now.Day.ToString().PadLeft(2, '0'));
            return dateFormat;
        }

        /// <summary>
        /// Chooses a reader by the file extension, ignoring case, and appends every piece of text
        /// with no separator, so words at the joins can run together. Any exception outside the
        /// inner handlers returns null, and an extension not listed here returns an empty string.
        /// </summary>
        public static string ExtractText(string docUrl)
        {
            var sb = new StringBuilder();

            try
            {
                // docx / docm files
                if (docUrl.ToLower().EndsWith(".docx") || docUrl.ToLower().EndsWith(".docm"))
                {
                    using (var fs =
                        new FileStream(docUrl, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // Word files add the header text (first, odd, even), then the footer text
                        // in the same order, then the body text.
                        using (var document = DocX.Load(fs))
                        {
                            // grab any document header text
                            if (document.Headers.First != null)
                            {
                                foreach (Paragraph paragraph in document.Headers.First.Paragraphs)
                                {
                                    sb.Append(paragraph.Text);
                                }
                            }

                            if (document.Headers.Odd != null)
                            {
                                foreach (Paragraph paragraph in document.Headers.Odd.Paragraphs)
                                {
                                    sb.Append(paragraph.Text);
                                }
                            }

                            if (document.Headers.Even != null)
                            {
                                foreach (Paragraph paragraph in document.Headers.Even.Paragraphs)
                                {
                                    sb.Append(paragraph.Text);
                                }
                            }

                            // grab any document footer text
                            if (document.Footers.First != null)
                            {
                                foreach (Paragraph paragraph in document.Footers.First.Paragraphs)
                                {
                                    sb.Append(paragraph.Text);
                                }
                            }

                            if (document.Footers.Odd != null)
                            {
                                foreach (Paragraph paragraph in document.Footers.Odd.Paragraphs)
                                {
                                    sb.Append(paragraph.Text);
                                }
                            }

                            if (document.Footers.Even != null)
                            {
                                foreach (Paragraph paragraph in document.Footers.Even.Paragraphs)
                                {
                                    sb.Append(paragraph.Text);
                                }
                            }

                            // grab document text
                            sb.Append(document.Text);
                        }
                    }
                }

                // pdf files
                if (docUrl.ToLower().EndsWith(".pdf"))
                {
                    try
                    {
                        using (var reader = new PdfReader(docUrl))
                        {
                            // iTextSharp numbers pages from 1, hence page + 1; a page that fails
                            // is written to the console and skipped, while a file that cannot be
                            // opened returns null.
                            for (var page = 0; page < reader.NumberOfPages; page++)
                            {
                                try
                                {
                                    var newText = PdfTextExtractor.GetTextFromPage(reader, page + 1,
                                        new LocationTextExtractionStrategy());
                                    sb.Append(newText);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                }
                            }
                        }

                        return sb.ToString();
                    }
                    catch (Exception ex)
                    {
                        return null;
                    }
                }

                // xls files
                if (docUrl.ToLower().EndsWith(".xlsx") || docUrl.ToLower().EndsWith(".xlsm"))
                {
                    using (var fs =
                        new FileStream(docUrl, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {

                        // Sheets with no used range and hidden or very hidden sheets are skipped;
                        // each cell's displayed Text is appended, and empty cells add nothing.
                        using (var package = new ExcelPackage())
                        {
                            package.Load(fs);
                            var workbook = package.Workbook;
                            var worksheets = workbook.Worksheets;
                            foreach (var currentWorksheet in worksheets)
                            {
                                if (currentWorksheet.Dimension != null
                                    && currentWorksheet.Hidden != OfficeOpenXml.eWorkSheetHidden.Hidden
                                    && currentWorksheet.Hidden != OfficeOpenXml.eWorkSheetHidden.VeryHidden)
                                {
                                    var start = currentWorksheet.Dimension.Start;
                                    var end = currentWorksheet.Dimension.End;

                                    for (var row = start.Row; row <= end.Row; row++)
                                    {
                                        // Row by row...
                                        for (var col = start.Column; col <= end.Column; col++)
                                        {
                                            // ... Cell by cell...
                                            if (currentWorksheet.Cells != null)
                                            {
                                                try
                                                {
                                                    var cellValue = currentWorksheet.Cells[row, col].Text;
                                                    if (cellValue != "")
                                                    {
                                                        sb.Append(cellValue);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (docUrl.ToLower().EndsWith(".csv"))
                {
                    // Lines are appended without a line break, so the last field of one line runs
                    // straight into the first field of the next.
                    using (var reader = new StreamReader(docUrl))
                    {
                        while (!reader.EndOfStream)
                        {
                            var line = reader.ReadLine();
                            sb.Append(line);
                        }
                    }
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Removes every character above code point 127, then line feeds, spaces and full stops;
        /// "Café Ltd.\n" becomes "CafLtd". Carriage returns and tabs are kept.
        /// </summary>
        public static string RemoveAscii(string convertedPdfText)
        {
            var clean = Regex.Replace(convertedPdfText, @"[^\u0000-\u007F]", string.Empty);
            clean = clean.Replace("\n", string.Empty).Replace(" ", "").Replace(".", "");
            return clean;
        }

        /// <summary>
        /// Returns true when the name is found in the text as given, in its SharePoint-formatted
        /// form, with all whitespace ignored, or after swapping words from the WordEquivalentsNew
        /// setting in either direction. That setting holds entries "term#!#alt1,alt2" separated by
        /// "|", and each entry is expected to contain "#!#". The caller supplies both strings,
        /// already in the case it wants compared.
        /// </summary>
        public static bool FindNameWithEquivalents(string clientName, string pdfText, bool allowAmpersands)
        {
            if (pdfText.Contains(clientName) ||
                pdfText.Contains(SharePoint.Api.Utilities.FormatForSharePoint(clientName, allowAmpersands)))
                return true;

            // maybe handle double spaces ? 
            var pdfTextNoSpaces = Regex.Replace(pdfText, @"\s+", "");
            if (pdfTextNoSpaces.Contains(clientName.Replace(" ", "")))
            {
                return true;
            }

            if (AppSettingsF.WordEquivalentsNew != string.Empty)
            {
                var mySearchTerms = AppSettingsF.WordEquivalentsNew;
                var someWordEquivalents = mySearchTerms.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                if (someWordEquivalents.Any())
                {
                    // first make Sam -> Samuel
                    foreach (var option in someWordEquivalents)
                    {
                        if (option == string.Empty)
                        {
                            continue;
                        }

                        var mySearchTermIndex = option.IndexOf("#!#", StringComparison.Ordinal);
                        var mySearchTerm = option.Substring(0, mySearchTermIndex).Trim().ToLower();
                        // Alternatives are split on commas and not trimmed, so "samuel, sammy"
                        // yields " sammy" with its leading space.
                        var myReplaceStrings = option.Substring(mySearchTermIndex + 3).Split(new[] { ',' });


                        foreach (var thisReplace in myReplaceStrings)
                        {
                            var replaceString = thisReplace.ToLower();
                            // Replace acts on substrings, so "sam#!#samuel" turns "sam smith" into
                            // "samuel smith", but also turns "samantha" into "samuelantha". The
                            // swapped name is tested only as written, without the space-free form.
                            var textToFind = clientName.Replace(mySearchTerm, replaceString);
                            if (pdfText.Contains(textToFind))
                                return true;
                        }
                    }

                    // Second make Samuel -> Sam
                    foreach (var option in someWordEquivalents)
                    {
                        if (option == string.Empty)
                        {
                            continue;
                        }

                        var mySearchTermIndex = option.IndexOf("#!#", StringComparison.Ordinal);
                        var mySearchTerm = option.Substring(0, mySearchTermIndex).Trim().ToLower();
                        var myReplaceStrings = option.Substring(mySearchTermIndex + 3).Split(new[] { ',' });


                        foreach (var thisReplace in myReplaceStrings)
                        {
                            var replaceString = thisReplace.ToLower();
                            // The reverse swap turns a full form back into the short term, so
                            // "samuel smith" is also tried as "sam smith".
                            var textToFind = clientName.Replace(replaceString, mySearchTerm);
                            if (pdfText.Contains(textToFind))
                                return true;
                        }
                    }

                }
            }

            // no dice
            return false;
        }

        /// <summary>
        /// Local time as fourteen digits, year then two-digit month, day, hour, minute and second,
        /// the same form the rename code appends.
        /// </summary>
        public static string GetTimeStamp()
        {
            return
                $@"{DateTime.Now.Year}{DateTime.Now.Month:00}{DateTime.Now.Day:00}{DateTime.Now.Hour:00}{DateTime.Now.Minute:00}{DateTime.Now.Second:00}";
        }

        /// <summary>
        /// Extension method that searches depth first: each child is tested, then its own subtree,
        /// before the next sibling, and the first element of type T found is returned. The starting
        /// object itself is not tested, and a null start or no match gives null.
        /// </summary>
        public static T GetChildOfType<T>(this DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) return null;

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null) return result;
            }

            return null;
        }

        /// <summary>
        /// Yields every descendant of type T in the same depth-first order, without the parent
        /// itself. The walk is lazy and runs only when the result is enumerated, so the visual tree
        /// must exist at that point.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            var childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // here you can check for the type you need and return child
                if (child as T != null)
                    yield return (T)child;

                // and recursive call
                foreach (var other in FindVisualChildren<T>(child))
                {
                    yield return other;
                }
            }
        }


        /// <summary>
        /// Null and DateTime give false; the listed numeric types and bool give true. Any other
        /// value is turned to text and parsed as a double using the current culture, so a byte
        /// passes through ToString and gives true, and whether "1,5" parses depends on the culture.
        /// </summary>
        public static bool IsNumeric(object expression)
        {
            if (expression == null || expression is DateTime)
                return false;

            if (expression is short || expression is int || expression is long || expression is decimal
                || expression is float || expression is double || expression is bool)
                return true;

            try
            {
                if (expression is string)
                    double.Parse(expression as string);
                else
                    double.Parse(expression.ToString());
                return true;
            }
            catch { } // just dismiss errors but return false
            return false;
        }

        public static bool IsAlphaNumeric(string strToCheck)
        {
            // Allows only ASCII letters, digits, whitespace and commas; because the pattern uses
            // "*", an empty string also matches.
            return new Regex("^[a-zA-Z0-9\\s,]*$").IsMatch(strToCheck);
        }

        public static bool IsUrl(string url)
        {
            // True only for absolute addresses with the http or https scheme; a relative path or
            // an "ftp" address gives false.
            return Uri.TryCreate(url, UriKind.Absolute, out var uriResult) && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Reads a comma-separated log with quoted fields, where lines starting with "#" are
        /// comments. Fields are original name, path, saved name or error text, saved URL and date,
        /// optionally followed by the match field and match value. A line that throws for any
        /// reason, such as too few fields, a URL that is not absolute or an unreadable date, is
        /// silently skipped, and the items are returned newest first.
        /// </summary>
        public static List<LogItem> ParseCsv(string path)
        {
            var items = new List<LogItem>();

            using (var csvParser = new TextFieldParser(path))
            {
                csvParser.CommentTokens = new string[] { "#" };
                csvParser.SetDelimiters(new string[] { "," });
                csvParser.HasFieldsEnclosedInQuotes = true;

                while (!csvParser.EndOfData)
                {
                    // Read current line fields, pointer moves to the next line.
                    try
                    {
                        var fields = csvParser.ReadFields();
                        // The log writes each comma in names, paths and URLs as %2c
                        for (var i = 0; i < 4; i++) fields[i] = fields[i].Replace("%2c", ",");
                        var logItem = new LogItem();
                        {
                            logItem.OriginalFileName = fields[0];
                            logItem.Path = fields[1];
                            logItem.SavedAsFileNameOrErrorMessage = fields[2];
                            logItem.SavedToUrl = fields[3];
                            logItem.ShowButton = Visibility.Visible;
                            // Any URL containing "Not processed" is reduced to exactly that text
                            // and its button is hidden; "ERROR OCCURRED" keeps the button visible.
                            if (logItem.SavedToUrl.IndexOf("Not processed", StringComparison.Ordinal) >= 0)
                            {
                                logItem.SavedToUrl = "Not processed";
                                logItem.ShowButton = Visibility.Collapsed;
                            }
                            if (logItem.SavedToUrl != "ERROR OCCURRED" && logItem.SavedToUrl != "Not processed")
                            {
                                var uri = new Uri(logItem.SavedToUrl);
                                var sep = uri.OriginalString.LastIndexOf("/", StringComparison.Ordinal);
                                logItem.SavedToUrlJustUrl = uri.OriginalString.Substring(0, sep);
                            }
                            else
                            {
                                // For the two marker values the folder field keeps the marker, and
                                // the URL field becomes the marker, a "/" and the third field.
                                logItem.SavedToUrlJustUrl = logItem.SavedToUrl;
                                logItem.SavedToUrl = logItem.SavedToUrl + "/" + logItem.SavedAsFileNameOrErrorMessage;
                            }



                            // Convert.ToDateTime reads the date with the current culture, so a log
                            // written under a different date order can fail and drop the line.
                            logItem.SavedDate = Convert.ToDateTime(fields[4]);

                            if (fields.Length > 5)
                            {
                                // A line with more than five fields must have a seventh field too;
                                // exactly six fields throws at the next statement and the line is
                                // skipped. The match value is URL-decoded.
                                logItem.MatchedField = fields[5].Replace("Match Field: ", "");

                                logItem.MatchedOn = Microsoft.SharePoint.Client.Utilities.HttpUtility.UrlKeyValueDecode(fields[6].Replace("Match Value: ", ""));
                            }
                            else
                            {
                                logItem.ErrorMessage = fields[2];
                            }
                        }
                        items.Add(logItem);
                    }
                    catch
                    {
                        // ignored
                    }

                }
            }

            // OrderByDescending is stable, so entries with the same date keep the order they had
            // in the file.
            return items.OrderByDescending(x => x.SavedDate).ToList();
        }

        public static string GetPublisher(string application)
        {
            // Returns the company name from the version resource of the entry assembly's file.
            var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);

            return versionInfo.CompanyName;
        }

        private static string GetValue(RegistryKey key, string app, string value)
        {
            // The subkey is disposed by the using block; the value is returned as text, or null
            // when no value with that name exists.
            using (var subKey = key.OpenSubKey(app))
            {
                if (!subKey.GetValueNames().Contains(value))
                {
                    return null;
                }

                return subKey.GetValue(value).ToString();
            }
        }
    }
}

/*
 * Checks two library pieces: the licence check, and how merge fields resolve against a client,
 * taking the field first, then the alternative, then the default.
 */
using System.Collections.Generic;
using SollaRo.CommonServicesReference;
using SollaRo.CommonServicesReference.CommonClasses;
using SollaRo.Licensing;
using Xunit;

namespace SollaRo.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void LicenceServerRefusesEveryCheck()
        {
            // The check is expected to fail for this site and product.
            Assert.False(new LicenseUtil().CheckLicense("https://firm.sharepoint.com/sites/docs", "scans"));
        }

        [Fact]
        public void TemplateMergeTakesFieldThenAlternativeThenDefault()
        {
            var helper = new TemplateHelper();
            var client = new Client { Name = "Smith Pty Ltd", Partner = "", AccountManagerName = "Jo Brown", PrimaryContactPosition = "Director" };
            client.Groups.Add(new Group { Name = "Tax" });

            Assert.Equal("Smith Pty Ltd", helper.GetClientMergeValue(helper.GetFieldNameAlternativeFieldNameAndDefault("«ClientName»"), client));
            // The partner field is empty here, so the expected value is the account manager's
            // name.
            Assert.Equal("Jo Brown", helper.GetClientMergeValue(helper.GetFieldNameAlternativeFieldNameAndDefault("«ClientPartner»"), client));
            Assert.Equal("Director", helper.GetClientMergeValue(helper.GetFieldNameAlternativeFieldNameAndDefault("«ClientPrimaryContactPosition»"), client));
            // The client's fax was never set, so the alternative field, the client name, is used.
            Assert.Equal("Smith Pty Ltd", helper.GetClientMergeValue(helper.GetFieldNameAlternativeFieldNameAndDefault("«ClientFax|ClientName|none»"), client));
            // Both named fields are empty for this client, so the literal default after the last
            // bar is returned.
            Assert.Equal("none", helper.GetClientMergeValue(helper.GetFieldNameAlternativeFieldNameAndDefault("«ClientFax|MsUserEmail|none»"), client));
            // Each custom field name is returned wrapped in the same « » marks as the merge
            // fields.
            Assert.Equal(new List<string> { "«Due»" }, helper.GetTemplateFieldsForPopulatingCustomList(new List<CustomFieldDefinition> { new CustomFieldDefinition { Name = "Due" } }));
        }
    }
}

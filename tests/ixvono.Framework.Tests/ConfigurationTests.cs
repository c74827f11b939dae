/*
 * Reads the DatabaseDefinitions and InformationSchemaProviders sections through RetrieveSection
 * and checks the values they give. The test depends on the configuration holding a Sample database
 * and SQLServer entries in both sections. The same SQLServer key names a different assembly string
 * for the data provider and for the information schema provider.
 */
using ixvono.Framework.Configuration;
using ixvono.Framework.Database.DataProvider.Configuration;
using ixvono.Framework.Database.InformationSchema.Configuration;
using Xunit;

namespace ixvono.Framework.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void RetrieveSectionReadsTheSectionsIntoTheirClasses()
        {
            var definitions = ConfigurationManager.RetrieveSection<DatabaseDefinitions>("ixvono.Framework/DatabaseDefinitions");
            Assert.Equal("SQLServer", definitions.Databases["Sample"].DataProvider);
            Assert.Contains("Initial Catalog=Sample", definitions.Databases["Sample"].ConnectionString);
            Assert.Equal("ixvono.Framework, ixvono.Framework.Database.DataProvider.SQLServerProvider", definitions.DataProviders["SQLServer"].Assembly);

            var providers = ConfigurationManager.RetrieveSection<InformationSchemaProviderCollection>("ixvono.Framework/InformationSchemaProviders");
            Assert.Equal("ixvono.Framework.DatabaseInformationSchema, ixvono.Framework.Database.InformationSchema.SQLServerProvider", providers["SQLServer"].Assembly);
        }
    }
}

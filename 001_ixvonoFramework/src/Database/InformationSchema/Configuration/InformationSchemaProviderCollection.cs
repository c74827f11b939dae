/*
 * Serializes under the InformationSchemaProviders root; providers are keyed by their Name.
 */
using System.Xml.Serialization;
using ixvono.Framework.Collections;

namespace ixvono.Framework.Database.InformationSchema.Configuration
{
    [XmlRoot("InformationSchemaProviders")]
    public class InformationSchemaProviderCollection : MultiKeyedCollection<InformationSchemaProvider>
    {
        public InformationSchemaProviderCollection() : base("Name") { }
    }
}

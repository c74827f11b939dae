/*
 * Names a data provider and holds the string that DataProviderFactory hands to
 * Reflection.Assembly.CreateInstanceFromString to build it; both values serialize as XML
 * attributes.
 */
using System.Xml.Serialization;
using ixvono.Framework.Collections;

namespace ixvono.Framework.Database.DataProvider.Configuration
{
    public class DataProvider
    {
        string m_strName = "";
        string m_strAssembly = "";

        public DataProvider()
        {
        }
        public DataProvider(string name, string assemblyDetails)
        {
            this.Name = name;
            this.Assembly = assemblyDetails;
        }

        /// <summary>
        /// Database.DataProvider holds this Name, and the factory uses it as the key into
        /// DataProviders.
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }
        [XmlAttribute]
        public string Assembly
        {
            get { return m_strAssembly; }
            set { m_strAssembly = value; }
        }
    }
}

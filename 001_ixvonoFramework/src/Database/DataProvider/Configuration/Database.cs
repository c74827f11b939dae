/*
 * Names one database, its connection string and the data provider that serves it;
 * DataProviderFactory looks it up by Name and copies Name and ConnectionString onto the new
 * provider.
 */
namespace ixvono.Framework.Database.DataProvider.Configuration
{
    using System.Xml.Serialization;

    /// <summary>
    /// Database configuration
    /// </summary>
    public class Database
    {
        public Database()
        {
        }
        public Database(string name, string provider, string connectionString)
        {
            this.Name = name;
            this.DataProvider = provider;
            this.ConnectionString = connectionString;

        }

        /// <summary>
        /// Empty strings by default, so the parameterless constructor leaves no property null.
        /// </summary>
        string m_strName = "";
        string m_strConnectionString = "";
        string m_strDataProvider = "";

        [XmlAttribute]
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }
        [XmlAttribute]
        public string ConnectionString
        {
            get { return m_strConnectionString; }
            set { m_strConnectionString = value; }
        }
        /// <summary>
        /// Must match the Name of an entry in DataProviders, because the factory uses it as that
        /// collection's key.
        /// </summary>
        [XmlAttribute]
        public string DataProvider
        {
            get { return m_strDataProvider; }
            set { m_strDataProvider = value; }
        }


    }
}

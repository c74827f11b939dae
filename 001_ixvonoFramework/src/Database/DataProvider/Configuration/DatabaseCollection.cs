/*
 * Holds Database entries, passing "Name" to MultiKeyedCollection; DataProviderFactory indexes it
 * by a database name.
 */
using System;
using System.Xml.Serialization;
using ixvono.Framework.Collections;

namespace ixvono.Framework.Database.DataProvider.Configuration
{
    [Serializable]
    public class DatabaseCollection : MultiKeyedCollection<Database>
    {
        public DatabaseCollection() : base("Name")
        {
        }
    }
}

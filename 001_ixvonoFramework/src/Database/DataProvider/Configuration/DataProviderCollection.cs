/*
 * Collection of DataProvider configuration entries; its base is given the single key property
 * "Name".
 */
using System;
using System.Configuration;
using ixvono.Framework.Collections;


namespace ixvono.Framework.Database.DataProvider.Configuration
{
	[Serializable]
	public class DataProviderCollection : MultiKeyedCollection<DataProvider>
	{
        public DataProviderCollection() : base(new[] { "Name" }) { }

	}

}

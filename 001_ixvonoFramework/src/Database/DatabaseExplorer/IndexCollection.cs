/*
 * Holds Index objects in a MultiKeyedCollection keyed on the single property "Name".
 */
using ixvono.Framework.Collections;
using ixvono.Framework.Database.DatabaseExplorer;

namespace ixvono.Framework.Database.DatabaseExplorer
{

	/// <summary>
	/// A MultiKeyedCollection of Indexes
	/// </summary>
	public class IndexCollection : MultiKeyedCollection<Index>
	{

		public IndexCollection() : base( new string[]{"Name"} )
		{

		}

	}

}

using ixvono.Framework.Collections;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    /// <summary>
    /// A Collection of ExtendedProperties
    /// </summary>
    public class ExtendedPropertyCollection : MultiKeyedCollection<ExtendedProperty>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ExtendedPropertyCollection():base("Name") { }
    }
}

using ixvono.Framework.Collections;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    /// <summary>
    /// A Collection of Views
    /// </summary>
    public class ViewCollection : MultiKeyedCollection<View>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ViewCollection():base("FullName") { }
    }
}

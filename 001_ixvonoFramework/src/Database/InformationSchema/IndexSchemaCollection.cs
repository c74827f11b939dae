/*
 * Plain list of IndexSchema rows with no added behavior.
 */
using System.Collections.Generic;

namespace ixvono.Framework.Database.InformationSchema
{
    public class IndexSchemaCollection : List<IndexSchema>
    {
        public IndexSchemaCollection()
        {
        }
    }
}

/*
 * SystemField items keyed on their FieldName property, so field "x" is stored under "|x".
 */
using ixvono.Framework.Collections;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class SystemFieldCollection : MultiKeyedCollection<SystemField>
    {
        public SystemFieldCollection()
            : base(new string[] { "FieldName" })
        {
        }
    }
}

/*
 * A plain list of ExtendedPropertySchema rows, with no added behavior.
 */
using System.Collections.Generic;

namespace ixvono.Framework.Database.InformationSchema
{
    public class ExtendedPropertySchemaCollection : List<ExtendedPropertySchema>
    {
        public ExtendedPropertySchemaCollection() : base() { }
    }
}

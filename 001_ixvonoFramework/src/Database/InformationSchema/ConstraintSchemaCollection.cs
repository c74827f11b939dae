/*
 * A plain list of ConstraintSchema rows without extra behavior.
 */
using System.Collections.Generic;

namespace ixvono.Framework.Database.InformationSchema
{
    public class ConstraintSchemaCollection: List<ConstraintSchema>
    {
        public ConstraintSchemaCollection() : base() { }
    }
}

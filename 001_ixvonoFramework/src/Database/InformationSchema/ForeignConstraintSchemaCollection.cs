/*
 * A plain List of foreign-key constraint rows returned by the schema provider.
 */
using System.Collections.Generic;

namespace ixvono.Framework.Database.InformationSchema
{
    public class ForeignConstraintSchemaCollection : List<ForeignConstraintSchema>
    {

    }

}

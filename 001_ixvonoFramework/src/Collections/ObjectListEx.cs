/*
 * A list of arbitrary objects that can be narrowed to the instances of one type, filled from any
 * non-generic sequence, or turned into joined text by evaluating an expression for each item
 * through TextList.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ixvono.Framework.Collections
{
    public class ObjectListEx : List<object>
    {
        public ObjectListEx FilterByType(Type type)
        {
            ObjectListEx list = new ObjectListEx();
            foreach (object entity in this)
            {
                // A null type gives back an empty list instead of throwing.
                if (type != null && type.IsInstanceOfType(entity))
                    list.Add(entity);
            }
            return list;
        }

        public void AddRange(IEnumerable collection)
        {
            foreach (object entity in collection)
            {
                this.Add(entity);
            }
        }
        
        public string ToString(string expression, string joiner)
        {
            return new Framework.Scripting.TextList(this, expression).ToString(joiner);
        }
    }
}

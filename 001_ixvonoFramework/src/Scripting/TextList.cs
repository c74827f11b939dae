/*
 * A list of strings that can be built from any sequence by evaluating a naming expression against
 * each item, then joined with a chosen separator into a single string.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace ixvono.Framework.Scripting
{
    public class TextList : List<string>
    {
        #region Constructor(s)

        /// <summary>
        /// Value object constructor
        /// </summary>
        public TextList() { }

        /// <summary>
        /// Value object constructor
        /// </summary>
        public TextList(IEnumerable<string> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Value object constructor
        /// </summary>
        public TextList(IEnumerable collection, string expression)
        {
            AddRange(collection, expression);
        }

        #endregion

        public void AddRange(IEnumerable collection, string expression)
        {
            foreach (object entity in collection)
            {
                this.Add(entity, expression);
            }
        }

        public void Add(object entity, string expression)
        {
            // Each entity is passed as the single element of the argument array, and the evaluated
            // string is appended. This adds one entry per item, in source order.
            Add(Naming.EvaluateNamingExpression(expression,new object[] {entity}));
        }

        public string ToString(string seperator)
        {
            // An empty list joins to an empty string.
            return String.Join(seperator, this.ToArray());
        }
    }
}

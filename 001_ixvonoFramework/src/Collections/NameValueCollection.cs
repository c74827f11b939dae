/*
 * Collection of DictionaryEntry pairs keyed on their Key property, so an entry with Key "x" is
 * stored under "|x".
 */
using System;
using ixvono.Framework.Scripting;

namespace ixvono.Framework.Collections
{
    [Serializable]
    public class NameValueCollection : MultiKeyedCollection<System.Collections.DictionaryEntry>
    {

        public NameValueCollection()
            : base(new string[] { "Key" })
        {

        }

        /// <summary>
        /// Wraps the pair in an entry; a null, empty or duplicate key is rejected by the base Add.
        /// </summary>
        public void Add(string key, object value)
        {
            System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
            de.Key = key;
            de.Value = value;
            Add(de);
        }
    }

}

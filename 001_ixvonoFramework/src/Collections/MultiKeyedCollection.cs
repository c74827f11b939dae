/*
 * Keeps items in a KeyedCollection under one string key built from the values of one or more named
 * properties of each item. The constructor checks that every named property exists on T (and, for
 * an interface T, on the interfaces it extends) and records the names in order. GetKeyForItem
 * reads those properties by reflection and joins their ToString values, each prefixed with "|", so
 * an item with Id 5 and Code "A" gets the key "|5|A". The indexer, Remove and Contains join raw
 * values the same way, so callers must pass them in the order the names were given.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using ixvono.Framework.Scripting;

namespace ixvono.Framework.Collections
{
    [Serializable]
    public class MultiKeyedCollection<T> : KeyedCollection<string, T>
    {
        /// <summary>
        /// Property names that make up the key, in constructor order; this order fixes the order of
        /// the segments in every composite key.
        /// </summary>
        List<string> _keys = new List<string>();

        public MultiKeyedCollection(params string[] key)
        {
            // With no names, every item's key would be the empty string.
            if (key.Length == 0)
            {
                throw new ArgumentException("Collection must have at least one property defined as its key.");
            }

            List<PropertyInfo> piList = new List<PropertyInfo>();
            // Watch the below for knowen issues.  Getting the Properties out of an interface could cause a problem. 
            // In the case where there are more then one interface involved the order of the properties might be different then 
            // what is ordered per interface.  In most cases this should not be a problem becaue the only reason we use a interface
            // with this collection is so that the collection is being populated with a consistant type.  Because of this the situations listed above
            // shouldn't be a problem.
            if (typeof(T).IsInterface)
            {
                // GetProperties on an interface does not return the members of the interfaces it
                // extends, so those are gathered as well; a name found twice does no harm because
                // the check below only looks for a match.
                piList.AddRange(typeof(T).GetProperties());
                foreach (Type type in typeof(T).GetInterfaces())
                {
                    piList.AddRange(type.GetProperties());
                }
            }
            else
            {
                piList.AddRange(typeof(T).GetProperties());
            }

            bool found;

            // Each name must match a property exactly, including case; the first name that doesn't
            // aborts construction, so no half-configured collection is created.
            foreach (string keyItem in key)
            {
                found = false;
                foreach (PropertyInfo pi in piList)
                {
                    if (pi.Name == keyItem)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    throw new KeyNotFoundException(string.Format("Property {0} does not exist so cannot be used as a key.", keyItem));
                }
            }

            foreach (string keyItem in key)
            {
                _keys.Add(keyItem);
            }
        }

        /// <summary>
        /// KeyedCollection calls this when an item is inserted, so an item whose key property is
        /// null or empty is rejected with the ArgumentException thrown below.
        /// </summary>
        protected override string GetKeyForItem(T item)
        {
            return GetItemSingleKey(item);
        }

        #region Public Methods

        /// <summary>
        /// Returns the live list, so editing it changes how later keys are built but not the keys
        /// of items already stored.
        /// </summary>
        public List<string> Key
        {
            get { return _keys; }
        }

        /// <summary>
        /// Values must be given in Key order, e.g. this["5", "A"] looks up "|5|A"; a count mismatch
        /// is reported before any lookup, and a missing key is rethrown with the composite key in
        /// the message.
        /// </summary>
        public T this[params string[] key]
        {
            get
            {
                string strKey = "";
                if (Key.Count != key.Length)
                {
                    throw new ArgumentException(string.Format("Number of keys passed don't match the key defintion. The number passsed was {0} but the number expected is {1}.", key.Length, Key.Count), this.GetType().Name + "[]");
                }

                try
                {
                    strKey = GetItemSingleKey(key);
                    return base[strKey];
                }
                catch (KeyNotFoundException ex)
                {
                    throw new KeyNotFoundException(string.Format("The key {0} does not exist in the collection {1}.", strKey, this.GetType().Name + "[]"), ex);
                }

            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The number of values isn't checked here; a key that matches nothing removes nothing and
        /// raises no error.
        /// </summary>
        public void Remove(params string[] key)
        {
            base.Remove(this.GetItemSingleKey(key));
        }

        /// <summary>
        /// Builds the key the same way as the indexer but without the count check.
        /// </summary>
        public bool Contains(params string[] key)
        {
            return base.Contains(this.GetItemSingleKey(key));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// For each key name in turn, finds that property on the item's runtime type and appends
        /// "|" plus its value's ToString; a name the runtime type lacks adds no segment.
        /// </summary>
        private string GetItemSingleKey(T item)
        {
            string strKey = "";
            PropertyInfo[] piArray = item.GetType().GetProperties();

            foreach (string name in Key)
            {
                foreach (PropertyInfo pi in piArray)
                {
                    if (pi.Name == name)
                    {
                        object objValue = pi.GetValue(item, null);

                        // Null values and values whose ToString is empty are refused.
                        if (objValue == null || objValue.ToString() == "")
                        {
                            throw new ArgumentException("The value used for the key on the entity " + pi.ReflectedType.Name + " can not be null or empty.");
                        }
                        string strValue = objValue.ToString();

                        strKey = strKey + "|" + strValue;
                        break;
                    }
                }
            }

            return strKey;
        }

        /// <summary>
        /// Uses the same "|"-per-value format as the item side, so values passed here match the
        /// keys of stored items.
        /// </summary>
        private string GetItemSingleKey(string[] key)
        {
            string strKey = "";
            foreach (string keyValue in key)
            {
                strKey = strKey + "|" + keyValue;
            }

            return strKey;
        }

        /// <summary>
        /// Adds items one at a time, so a duplicate or invalid key throws partway through and
        /// leaves the earlier items in place.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// Hands this collection and the expression to TextList and returns its text joined with
        /// joiner.
        /// </summary>
        public string ToString(string expression, string joiner)
        {
            return new TextList(this, expression).ToString(joiner);
        }

        #endregion
    }

}

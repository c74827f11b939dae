/*
 * Stores values for the current request: inside an HTTP request they go into
 * HttpContext.Current.Items, and outside one into a Hashtable private to the current thread.
 */
using System;
using System.Web;
using System.Collections;

namespace ixvono.Framework.Web
{
    public class SafeLocalStorage
    {
        /// <summary>
        /// With ThreadStatic the initializer runs only for the first thread that touches the class,
        /// and other threads see null, so both methods create the table when it is missing.
        /// </summary>
        [ThreadStatic]
        private static Hashtable _dataItems = new Hashtable();

        public static void StoreItem<T>(string key, T value)
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items[key] = value;
            }
            else
            {
                if (_dataItems == null)
                {
                    _dataItems = new Hashtable();
                }

                // Replaces the value of an existing key rather than letting Add throw on a
                // duplicate.
                if (_dataItems.Contains(key))
                {
                    _dataItems[key] = value;
                }
                else
                {
                    _dataItems.Add(key, value);
                }
            }
        }

        public static T RetrieveItem<T>(string key)
        {
            if (HttpContext.Current != null)
            {
                // A missing key yields null, which casts to null for a reference type T but throws
                // NullReferenceException for a value type T.
                return (T)HttpContext.Current.Items[key];
            }
            else
            {
                if (_dataItems == null)
                {
                    _dataItems = new Hashtable();
                }

                return (T)_dataItems[key];
            }
        }
    }
}

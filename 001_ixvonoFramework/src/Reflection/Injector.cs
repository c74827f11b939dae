using System;
using System.Configuration;

namespace ixvono.Framework.Reflection
{
    public static class Injector
    {
        /// <summary>
        /// Creates an Instance of the Mapped Interface from the AppSettings within the web.config file.
        /// Uses Assemby.CreateInstanceFromQualifiedName() to return an object of a certain type.
        /// </summary>
        public static T Instance<T>()
        {
            // The app setting key is the full type name of T. When the key is absent or empty, T
            // itself is created, so T must then be a concrete type with a parameterless
            // constructor.
            string mappedInterface = ConfigurationManager.AppSettings[typeof(T).FullName];

            if (String.IsNullOrEmpty(mappedInterface))
                return (T)Framework.Reflection.Assembly.CreateInstance(typeof(T));
            else
                return (T)Framework.Reflection.Assembly.CreateInstanceFromQualifiedName(mappedInterface);
        }
    }
}

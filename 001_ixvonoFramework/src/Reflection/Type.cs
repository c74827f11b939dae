using System;
using System.Reflection;

namespace ixvono.Framework.Reflection
{
    /// <summary>
    /// Methods to compare types with
    /// </summary>
    public class Type
    {

        /// <summary>
        /// Checks if provided type implements provided interface type
        /// </summary>
        /// <param name="type">Implementing type</param>
        /// <param name="interfaceType">Implemented type</param>
        /// <returns>bool</returns>
        public static bool ImplementsInterface(System.Type type, System.Type interfaceType)
        {

            // Throws ArgumentException when interfaceType is a class or other non-interface type.
            if (!interfaceType.IsInterface)
                throw new ArgumentException("interfaceType is not an interface");

            foreach (System.Type t in type.GetInterfaces())
            {
                // An open generic interface matches each of its constructed forms.
                if (t == interfaceType || t.IsGenericType && t.GetGenericTypeDefinition() == interfaceType) return true;
            }

            return false;

        }

        public static bool ImplementsInterface(object instance, System.Type interfaceType)
        {
            // instance must be non-null, since GetType is called on it.
            return ImplementsInterface(instance.GetType(), interfaceType);
        }

        /// <summary>
        /// Gets the PropertyInfo PropertyType of named property in supplied object
        /// using reflection
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static System.Type GetPropertyReturnType(object sourceObject, string propertyName)
        {

            foreach (PropertyInfo t in sourceObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only a property declared by the object's own runtime type matches; inherited
                // ones are skipped. Returns null when nothing matches.
                if (t.Name == propertyName && t.DeclaringType.ToString() == sourceObject.GetType().ToString())
                    return t.PropertyType;
            }

            return null;

        }

        public static System.Type GetCollectionType(object sourceObject, string propertyName)
        {

            // Default members are those named by DefaultMemberAttribute, usually the indexer. Each
            // one is cast to PropertyInfo.
            foreach (System.Reflection.MemberInfo m in sourceObject.GetType().GetDefaultMembers())
            {

                PropertyInfo t = (PropertyInfo)m;

                if (t.Name == propertyName && t.DeclaringType.ToString() == sourceObject.GetType().ToString())
                    return t.PropertyType;
            }

            return null;

        }

    }

}

using System;
using System.IO;
using System.Reflection;

namespace ixvono.Framework.IO
{
	/// <summary>
	/// Summary description for EmbeddedResources.
	/// </summary>
	public class EmbeddedResources
	{
		/// <summary>
		/// Gets the strongly named stream of a resource located within the supplied assembly.
		/// If the name of the resource located within the assembly cannot be found, an exception will be raised.
		/// </summary>
		/// <param name="resourceName">End part of the full embedded name.</param>
		/// <param name="callingAssembly">Assembly object containing the embedded resource</param>
		private static Stream GetResourceStream(string resourceName, Assembly callingAssembly)
		{
			string resourceNameLocation = "";
            
			foreach (string name in callingAssembly.GetManifestResourceNames())
            {
				// The first resource whose name ends with resourceName wins, so a short suffix can
				// match an unintended resource.
				if (name.EndsWith(resourceName))
                {
					resourceNameLocation = name;
					break;
				}
			}
			if (string.IsNullOrEmpty(resourceNameLocation))
				throw new ArgumentException("Unable to locate resource: " + resourceName);
			return callingAssembly.GetManifestResourceStream(resourceNameLocation);
		}
		
		/// <summary>
		/// Gets the complete text contents of the resource specified within the assembly.
		/// </summary>
		/// <param name="resourceName">End of the full embedded name.</param>
        /// <param name="assembly">Assembly object containing the embedded resource</param>
		public static string GetResourceString(string resourceName, Assembly assembly)
		{
			string text = "";
            using (StreamReader reader = new StreamReader(GetResourceStream(resourceName, assembly)))
            {
                text = reader.ReadToEnd();
            }
			return text;
		}

        /// <summary>
        /// Gets the complete text contents of the resource specified within the assembly.
        /// </summary>
        /// <param name="resourceName">Part of the full embedded name to retrieve."</param>
        public static string GetResourceString(string resourceName)
        {
            // GetCallingAssembly is the assembly that called this overload, so the resource is
            // looked up there and not in this library.
            Assembly callingAssembly = Assembly.GetCallingAssembly();
            return GetResourceString(resourceName, callingAssembly);
        }
	}
}

using System;

namespace ixvono.Framework.Reflection
{
	/// <summary>
	/// Helper methods for dynamically loading instances from external assemblies.
	/// </summary>
	public class Assembly
	{
		/// <summary>
		/// Create an instance of an object that is derived from a known base class or interface.
		/// This instance is a proxied instance from a remote application domain if on a different machine.
		/// </summary>
		/// <param name="assemblyName">Name of the external assembly to create an instance from.</param>
		/// <param name="className">Name of the external class to create an instance of.</param>
		/// <returns>Instance of an external object.</returns>
		public static object CreateInstance(string assemblyName, string className)
		{
			if (assemblyName.Length == 0)
				throw new ApplicationException("assemblyName not defined.");

			if (className.Length == 0)
				throw new ApplicationException("className not defined.");
			
			// Unwrap turns the returned handle into the object itself.
			return System.Activator.CreateInstance(assemblyName, className).Unwrap();
		}

        public static object CreateInstanceFromQualifiedName(string qualifiedName)
        {
            return Assembly.CreateInstance(System.Type.GetType(qualifiedName));
        }

		public static object CreateInstance(string className)
		{
			System.Reflection.Assembly locAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			
			// Only types in this library's own assembly are found. An unknown name passes null on
			// to Activator, which throws.
			return CreateInstance(locAssembly.GetType(className));
		}

		/// <summary>
		/// Create an instance of an object that is derived from a known base class or interface.
		/// This instance is a proxied instance from a remote application domain if on a different machine.
		/// </summary>
		/// <param name="assemblyDetails">Can be anything like an AssemblyQualifiedName string</param>
		/// <returns>Instance of an external object.</returns>
		/// <example>
		/// <code language="CS" lang="CS">object myInstance = CreateInstance("MyAssemblyName, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");</code>
		/// </example>
		public static object CreateInstanceFromString(string assemblyDetails)
		{
			string assemblyName = "";
			string className = "";
			if (assemblyDetails.Length!=0)
			{
				// The first comma-separated part is the assembly and the second is the class.
				// Fewer than two parts throws. An empty string reaches CreateInstance and throws
				// ApplicationException.
				assemblyName = assemblyDetails.Split(new char[]{','}).GetValue(0).ToString().Trim();
				className = assemblyDetails.Split(new char[]{','}).GetValue(1).ToString().Trim();
			}
			return CreateInstance(assemblyName, className);
		}

		public static object CreateInstance(System.Type classType)
		{
			return System.Activator.CreateInstance(classType);
		}
	}
}

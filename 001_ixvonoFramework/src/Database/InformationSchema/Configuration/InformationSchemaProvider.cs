using System.Xml.Serialization;
using System.Security.Permissions;
using System.Web.Configuration;
using System.Web;

namespace ixvono.Framework.Database.InformationSchema.Configuration
{
	/// <summary>
	/// This configuration class defines the InformationSchemaProvider element.
	/// </summary>
	public class InformationSchemaProvider
	{
		/// <summary>
		/// Both default to empty, so an element that omits an attribute deserializes to "" rather
		/// than null.
		/// </summary>
		private string m_strName = "";
		private string m_strAssembly = "";

		/// <summary>
		///  This instantiates the Provider class so that it cane be added to the ProviderSection.
		/// </summary>
		public InformationSchemaProvider()
		{
		}

		/// <summary>
		///  This instantiates the Provider class so that it cane be added to the ProviderSection.
		/// </summary>
		public InformationSchemaProvider(string name, string assemblyDetails)
		{
			// Assigned through the properties, so any logic added to the setters also applies
			// here.
			Name = name;
			Assembly = assemblyDetails;
		}


		/// <summary>
		///  Represents the Name, unique identifier and path for the provider assembly
		/// </summary>
		[XmlAttribute()]
		public string Name
		{
			get{ return m_strName; }
			set{ m_strName = value; }
		}

		/// <summary>
		///  Represents the Assembly .  This is the assembly specification that
		///  will be used for the type from which the DP will be constructed.
		/// </summary>
		[XmlAttribute()]
		public string Assembly
		{
			get{ return m_strAssembly; }
			set{ m_strAssembly = value; }
		}
	}
}

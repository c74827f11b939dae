/*
 * Turns a configuration section into an object. The section's configuratorType attribute names the
 * target type, and the whole section element is then deserialized into that type with
 * XmlSerializer.
 */
using System;
using System.Configuration;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace ixvono.Framework.Configuration
{
	internal class CustomSectionHandler : IConfigurationSectionHandler
	{
		#region IConfigurationSectionHandler Members
		public object Create(object parent, object configContext, XmlNode section)
		{
			// Stays null when no section node is supplied.
			object result = null;

            if (section != null)
            {
                XPathNavigator nav = section.CreateNavigator();
                string typename = (string)nav.Evaluate("string(@configuratorType)");
                // Type.GetType returns null for a name it cannot resolve, and the XmlSerializer
                // constructor then throws.
                Type t = Type.GetType(typename);
                XmlSerializer ser = new XmlSerializer(t);
                XmlNodeReader reader = new XmlNodeReader(section);
                // The reader is disposed after deserialization, even when Deserialize throws.
                using (reader)
                {
                    result = ser.Deserialize(reader);
                }
            } 
            return result;
		}
		#endregion

    }
}

/*
 * Reads a configuration section as a typed object, and writes one back into the configuration that
 * OpenExeConfiguration opens, replacing only the section's child XML before saving.
 */
using System;
using System.Configuration;
using System.Xml;
using ixvono.Framework.Reflection;

namespace ixvono.Framework.Configuration
{
    public class ConfigurationManager
    {
        public static T RetrieveSection<T>(string section)
        {
            // A missing section makes GetSection return null, which casts to null when T is a
            // reference type.
            return (T)System.Configuration.ConfigurationManager.GetSection(section);
        }

        public static void UpdateSection<T>(string section, T definition)
        {
            System.Configuration.Configuration config;
            AppDomainSetup setup = new AppDomainSetup();

            config = System.Configuration.ConfigurationManager.OpenExeConfiguration(setup.ConfigurationFile);
            XmlDataDocument docOriginal = new XmlDataDocument();
            XmlDataDocument docNew = new XmlDataDocument();
            docOriginal.XmlResolver = null;
            docNew.XmlResolver = null;

            docNew.LoadXml(Serializer.Serialize(definition));

            docOriginal.LoadXml(config.GetSection(section).SectionInformation.GetRawXml());

            // Only the children are copied because the serialized root may carry another name than
            // the section element, whose own name and attributes must stay.
            docOriginal.DocumentElement.InnerXml = docNew.DocumentElement.InnerXml;
            config.GetSection(section).SectionInformation.SetRawXml(docOriginal.InnerXml);
            config.Save();
        }
    }
}

/*
 * Converts objects to and from text or bytes: XML through XmlSerializer, with file and
 * embedded-resource variants that only add reading or writing the XML text, plus SOAP and binary
 * formatter output. Serialize feeds ConfigurationManager.UpdateSection, which loads its result as
 * an XML document.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace ixvono.Framework.Reflection
{
    public class Serializer 
    {
        #region Static Methods
        public static T Deserialize<T>(string xml)
        {
            // Built for typeof(T); XML that does not match what XmlSerializer expects for that
            // type makes Deserialize throw InvalidOperationException.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            T result;

            using (StringReader reader = new StringReader(xml))
            {
                using (XmlTextReader xmlReader = new XmlTextReader(reader))
                {
                    // A null resolver stops the reader from fetching external resources, such as a
                    // DTD, that the XML refers to.
                    xmlReader.XmlResolver = null;
                    result = (T) serializer.Deserialize(xmlReader);
                }
            }

            return result;
        }

        /// <summary>
        /// Return the entity instance from the file
        /// </summary>
        /// <typeparam name="T">The entity type</typeparam>
        /// <param name="fileName">The filename to read from</param>
        /// <returns>The result</returns>
        public static T DeserializeFromFile<T>(string fileName)
        {
            // Reads the whole file as text before parsing; File.ReadAllText detects the encoding
            // from a byte order mark and otherwise reads UTF-8.
            string xml = File.ReadAllText(fileName);
            return Deserialize<T>(xml);
        }

        /// <summary>
        /// Return an entity instance from an embedded resource (<see cref="ixvono.Framework.IO.EmbeddedResources"/> must be used to embed the resource)
        /// </summary>
        /// <typeparam name="T">The entity type</typeparam>
        /// <param name="resourceName">The resource name</param>
        /// <returns>The result</returns>
        public static T DeserializeFromResource<T>(string resourceName)
        {
            // GetCallingAssembly is the assembly of the method that called
            // DeserializeFromResource, so the resource must be embedded in the caller's assembly,
            // not this one.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
            string xml = ixvono.Framework.IO.EmbeddedResources.GetResourceString(resourceName, assembly);

            return Deserialize<T>(xml);
        }
        #endregion



        #region Static Methods
        public static string Serialize<T>(T entity)
        {
            XmlSerializer serializer;

            // Built for T, the static type at the call site, not the runtime type of entity.
            serializer = new XmlSerializer(typeof (T));

            string result = "";
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, entity);
                // The stream's bytes are decoded as UTF-8 to return the XML as a string.
                result = Encoding.UTF8.GetString(ms.ToArray());
            }

            return result;
        }

        /// <summary>
        /// Serialize the specified entity to the specific file
        /// </summary>
        /// <typeparam name="T">The entity type</typeparam>
        /// <param name="entity">The entity instance</param>
        /// <param name="fileName">The file to write to</param>
        public static void SerializeToFile<T>(T entity, string fileName)
        {
            string xml = Serialize(entity);
            File.WriteAllText(fileName, xml);
        }

        /// <summary>
        /// SoapFormatter needs the entity's type to be marked serializable; its stream output is
        /// returned decoded as UTF-8.
        /// </summary>
        public static string SOAPSerialize<T>(T entity)
        {
            System.Runtime.Serialization.Formatters.Soap.SoapFormatter formatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();

            string result = "";
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, entity);
                result = Encoding.UTF8.GetString(ms.ToArray());
            }

            return result;
        }

        /// <summary>
        /// Returns the BinaryFormatter bytes; BinaryDeserialize reverses this when given the same
        /// bytes and the same T.
        /// </summary>
        public static byte[] BinarySerialize<T>(T entity)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            byte[] result;

            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, entity);
                result = ms.ToArray();
            }

            return result;
        }

        public static T BinaryDeserialize<T>(byte[] entity)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();


            // The result is cast to T, so bytes holding another type throw InvalidCastException.
            using (MemoryStream ms = new MemoryStream(entity))
            {
                return (T)formatter.Deserialize(ms);
            }
        }
        #endregion
    }
}

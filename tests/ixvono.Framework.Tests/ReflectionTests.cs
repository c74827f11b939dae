/*
 * Tests the reflection helpers. Assembly creates objects from assembly and class names in several
 * string forms, and Injector returns the mapped class for an interface or the requested class
 * itself. Type answers interface and property questions, and EmbeddedResources finds a resource by
 * the end of its name. Serializer round-trips a Greeting through XML, a file, a resource, SOAP and
 * binary form. Greeting is also the object that DataAccessTests stores as XML rows.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;
using ixvono.Framework.Collections;
using ixvono.Framework.IO;
using ixvono.Framework.Reflection;
using Xunit;

namespace ixvono.Framework.Tests
{
    public interface IGreeter { string Greet(); }
    public class Greeter : IGreeter { public string Greet() { return "hello"; } }
    public class PlainGreeter : IGreeter { public string Greet() { return "plain"; } }

    /// <summary>
    /// SOAP and binary formatting need the type marked Serializable.
    /// </summary>
    [Serializable]
    public class Greeting
    {
        public string Text { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// Used to show that GetPropertyReturnType does not see properties inherited from a base class.
    /// </summary>
    public class DerivedGreeting : Greeting
    {
        public string Extra { get; set; }
    }

    public class ReflectionTests
    {
        [Fact]
        public void AssemblyCreatesInstancesOfNamedClasses()
        {
            Assert.IsType<Greeter>(Reflection.Assembly.CreateInstance("ixvono.Framework.Tests", "ixvono.Framework.Tests.Greeter"));
            // The forms differ in order: "assembly, class" for CreateInstanceFromString and
            // "class, assembly" for CreateInstanceFromQualifiedName. An empty string throws
            // ApplicationException.
            Assert.IsType<Greeter>(Reflection.Assembly.CreateInstanceFromString("ixvono.Framework.Tests, ixvono.Framework.Tests.Greeter"));
            Assert.IsType<Greeter>(Reflection.Assembly.CreateInstanceFromQualifiedName("ixvono.Framework.Tests.Greeter, ixvono.Framework.Tests"));
            // With only a class name, the type is found in the framework's own assembly.
            Assert.IsType<ObjectListEx>(Reflection.Assembly.CreateInstance("ixvono.Framework.Collections.ObjectListEx"));
            Assert.IsType<PlainGreeter>(Reflection.Assembly.CreateInstance(typeof(PlainGreeter)));
            Assert.Throws<ApplicationException>(() => Reflection.Assembly.CreateInstanceFromString(""));
        }

        [Fact]
        public void InjectorCreatesTheMappedClassOrTheTypeItself()
        {
            Assert.Equal("hello", Injector.Instance<IGreeter>().Greet());
            Assert.Equal("plain", Injector.Instance<PlainGreeter>().Greet());
        }

        [Fact]
        public void TypeAnswersAboutInterfacesAndProperties()
        {
            Assert.True(Reflection.Type.ImplementsInterface(typeof(Greeter), typeof(IGreeter)));
            Assert.False(Reflection.Type.ImplementsInterface(new Greeting(), typeof(IGreeter)));
            // The second argument must be an interface; a class there throws ArgumentException.
            Assert.Throws<ArgumentException>(() => Reflection.Type.ImplementsInterface(typeof(Greeter), typeof(Greeting)));

            Assert.Equal(typeof(int), Reflection.Type.GetPropertyReturnType(new Greeting(), "Count"));
            // Count is declared on Greeting, so asking DerivedGreeting for it returns null.
            Assert.Null(Reflection.Type.GetPropertyReturnType(new DerivedGreeting(), "Count"));
            // Given a collection and "Item", the element type of the collection is returned.
            Assert.Equal(typeof(Item), Reflection.Type.GetCollectionType(new MultiKeyedCollection<Item>("Name"), "Item"));
        }

        [Fact]
        public void EmbeddedResourcesFindTheResourceByTheEndOfItsName()
        {
            Assert.Contains("Hello from a resource", EmbeddedResources.GetResourceString("Greeting.xml"));
            // An unmatched name throws ArgumentException rather than returning null.
            Assert.Throws<ArgumentException>(() => EmbeddedResources.GetResourceString("Missing.xml", typeof(ReflectionTests).Assembly));
        }

        [Fact]
        public void SerializerRoundTripsObjects()
        {
            var greeting = new Greeting { Text = "hi", Count = 2 };

            Assert.Equal("hi", Serializer.Deserialize<Greeting>(Serializer.Serialize(greeting)).Text);

            string file = Path.GetTempFileName();
            Serializer.SerializeToFile(greeting, file);
            Assert.Equal(2, Serializer.DeserializeFromFile<Greeting>(file).Count);
            File.Delete(file);

            Assert.Equal(3, Serializer.DeserializeFromResource<Greeting>("Greeting.xml").Count);

            // The SOAP text is read back with the standard SoapFormatter after UTF-8 encoding, so
            // Serializer's output must be plain SOAP formatter text.
            using (var soap = new MemoryStream(Encoding.UTF8.GetBytes(Serializer.SOAPSerialize(greeting))))
            {
                Assert.Equal("hi", ((Greeting)new SoapFormatter().Deserialize(soap)).Text);
            }

            Assert.Equal(2, Serializer.BinaryDeserialize<Greeting>(Serializer.BinarySerialize(greeting)).Count);
        }
    }
}

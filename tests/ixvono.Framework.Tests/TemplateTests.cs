/*
 * Tests Template.GetTemplate, which compiles a sub-template from a folder beside the caller's
 * template and copies the caller's properties onto it. It prefers a version folder when one exists
 * and caches templates by path until ResetCache. Each test instance writes its template files
 * under a new temporary folder and compiles a master template from it; Dispose deletes the folder.
 */
using System;
using System.IO;
using CodeSmith.Engine;
using ixvono.Framework.Scripting;
using Xunit;

namespace ixvono.Framework.Tests
{
    /// <summary>
    /// The templates inherit this class through their directive, so ClassName is a property that
    /// GetTemplate can copy from caller to sub-template.
    /// </summary>
    public class EntityTemplate : CodeTemplate
    {
        public string ClassName { get; set; }
    }

    public class TemplateTests : IDisposable
    {
        readonly string _root = Path.Combine(Path.GetTempPath(), "templates-" + Guid.NewGuid().ToString("N"));
        readonly EntityTemplate _master;

        public TemplateTests()
        {
            // All three files share this directive, so each compiles to an EntityTemplate.
            string directive = "<%@ CodeTemplate Language=\"C#\" Inherits=\"ixvono.Framework.Tests.EntityTemplate, ixvono.Framework.Tests\" %>";
            Directory.CreateDirectory(Path.Combine(_root, "Entities"));
            Directory.CreateDirectory(Path.Combine(_root, "v2", "Entities"));
            File.WriteAllText(Path.Combine(_root, "Master.cst"), directive);
            File.WriteAllText(Path.Combine(_root, "Entities", "Entity.cst"), directive);
            File.WriteAllText(Path.Combine(_root, "v2", "Entities", "Entity.cst"), directive);

            var compiler = new CodeTemplateCompiler(Path.Combine(_root, "Master.cst"));
            compiler.Compile();
            _master = (EntityTemplate)compiler.CreateInstance();
            _master.ClassName = "Customer";
            // Clears the cache so every test starts empty, which GetTemplateCachesByPathUntilReset
            // relies on to get a new instance on its first call.
            Template.ResetCache();
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void GetTemplateCompilesTheSubTemplateWithTheCallersProperties()
        {
            var entity = (EntityTemplate)Template.GetTemplate("Entities", "Entity.cst", _master);

            // The folder is resolved against the master's directory.
            Assert.Equal(Path.Combine(_root, "Entities"), entity.CodeTemplateInfo.DirectoryName);
            Assert.Equal("Customer", entity.ClassName);
        }

        [Fact]
        public void GetTemplatePrefersTheVersionAndFallsBackWithoutIt()
        {
            // The v2 folder exists and is chosen; there is no v3 folder, so the unversioned one is
            // used.
            Assert.Equal(Path.Combine(_root, "v2", "Entities"), Template.GetTemplate("Entities", "Entity.cst", _master, "v2").CodeTemplateInfo.DirectoryName);
            Assert.Equal(Path.Combine(_root, "Entities"), Template.GetTemplate("Entities", "Entity.cst", _master, "v3").CodeTemplateInfo.DirectoryName);
        }

        [Fact]
        public void GetTemplateCachesByPathUntilReset()
        {
            // The second call returns the cached instance but copies properties again, so
            // ClassName follows the master's new value.
            var first = (EntityTemplate)Template.GetTemplate("Entities", "Entity.cst", _master);
            _master.ClassName = "Order";
            var second = (EntityTemplate)Template.GetTemplate("Entities", "Entity.cst", _master);

            Assert.Same(first, second);
            Assert.Equal("Order", second.ClassName);
            Template.ResetCache();
            Assert.NotSame(first, Template.GetTemplate("Entities", "Entity.cst", _master));
        }

        [Fact]
        public void GetTemplateOfAMissingOrBrokenFileFails()
        {
            // A missing file throws ArgumentException, and an Inherits type that cannot be found
            // throws ApplicationException whose message names that type.
            Assert.Throws<ArgumentException>(() => Template.GetTemplate("Entities", "Missing.cst", _master));

            File.WriteAllText(Path.Combine(_root, "Entities", "Broken.cst"), "<%@ CodeTemplate Inherits=\"ixvono.Framework.Tests.Missing, ixvono.Framework.Tests\" %>");
            Assert.Contains("ixvono.Framework.Tests.Missing", Assert.Throws<ApplicationException>(() => Template.GetTemplate("Entities", "Broken.cst", _master)).Message);
        }
    }
}

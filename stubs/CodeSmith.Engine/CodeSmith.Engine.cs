// Stand-in for CodeSmith Generator's CodeSmith.Engine, the host program that compiles and runs
// templates. It holds only the members that 003's Template.cs calls: a compiler that reads a
// template file and gives a template instance for it, and the copying of properties between
// templates. It does not run template code: of the template's directives it reads only the base
// class that <%@ CodeTemplate Inherits="Type, Assembly" %> names, so that the instance carries the
// properties that class declares; a class that cannot be loaded is its one compile error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace CodeSmith.Engine
{
    public class CodeTemplateInfo
    {
        public CodeTemplateInfo(string fileName)
        {
            DirectoryName = Path.GetDirectoryName(fileName);
        }

        public string DirectoryName { get; private set; }
    }

    public class CodeTemplate
    {
        public CodeTemplateInfo CodeTemplateInfo { get; internal set; }

        /// <summary>
        /// Sets, on the other template, each public read-write property that both templates have.
        /// </summary>
        public void CopyPropertiesTo(CodeTemplate template)
        {
            foreach (PropertyInfo source in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo target = template.GetType().GetProperty(source.Name, BindingFlags.Public | BindingFlags.Instance);
                if (source.CanRead && target != null && target.GetSetMethod() != null
                    && target.PropertyType.IsAssignableFrom(source.PropertyType) && source.GetIndexParameters().Length == 0)
                {
                    target.SetValue(template, source.GetValue(this, null), null);
                }
            }
        }
    }

    public class CodeTemplateCompiler
    {
        private readonly string _fileName;
        private Type _templateType;

        public CodeTemplateCompiler(string fileName)
        {
            // Template.cs joins its paths with backslashes.
            _fileName = fileName.Replace('\\', Path.DirectorySeparatorChar);
            Errors = new List<string>();
        }

        public List<string> Errors { get; private set; }

        /// <summary>
        /// Reads the template and loads the class that it inherits; a file that cannot be read or a
        /// class that cannot be loaded is a compile error.
        /// </summary>
        public void Compile()
        {
            Errors.Clear();
            _templateType = null;
            try
            {
                Match inherits = Regex.Match(File.ReadAllText(_fileName), "<%@\\s*CodeTemplate\\b[^>]*\\bInherits\\s*=\\s*\"([^\"]+)\"");
                _templateType = inherits.Success ? Type.GetType(inherits.Groups[1].Value, true) : typeof(CodeTemplate);
            }
            catch (Exception ex) when (ex is IOException || ex is TypeLoadException)
            {
                Errors.Add(ex.Message);
            }
        }

        public CodeTemplate CreateInstance()
        {
            if (_templateType == null)
            {
                throw new InvalidOperationException("The template has not been compiled: " + _fileName);
            }
            CodeTemplate template = (CodeTemplate)Activator.CreateInstance(_templateType);
            template.CodeTemplateInfo = new CodeTemplateInfo(_fileName);
            return template;
        }
    }
}

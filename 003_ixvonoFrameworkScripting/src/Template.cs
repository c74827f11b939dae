/*
 * Loads CodeSmith templates from files beside a calling template, compiling a file only when its
 * path is not yet in a static cache. The caller's directory anchors the path, and the caller's
 * properties are copied onto the returned instance on every call, so cached instances are shared
 * and reused. ResetCache drops all cached instances.
 */
using System;
using System.Collections;
using System.IO;

using CodeSmith.Engine;

namespace ixvono.Framework.Scripting
{
	public class Template
	{
		/// <summary>
		/// Keyed by the full built path, so a version that falls back shares the unversioned entry.
		/// </summary>
		static private Hashtable s_cachedTemplates = new Hashtable();

		static public CodeTemplate GetTemplate(string relativePath, string fileName, CodeTemplate instance) 
		{ 
			return GetTemplate(relativePath, fileName, instance, null);
		}
		
		static public CodeTemplate GetTemplate(string relativePath, string fileName, CodeTemplate instance, string version) 
		{ 
			string path = "";
			
			if (!string.IsNullOrEmpty(version))
			{
				// With DirectoryName "C:\T", version "v2", relativePath "Sub" and fileName
				// "a.cst", this tries "C:\T\v2\Sub\a.cst", then "C:\T\Sub\a.cst".
				path = String.Format("{0}\\{1}\\{2}\\{3}", instance.CodeTemplateInfo.DirectoryName, version, relativePath, fileName);
				
				if (!File.Exists(path))
				{
					path = String.Format("{0}\\{1}\\{2}", instance.CodeTemplateInfo.DirectoryName, relativePath, fileName);
				}
			}
			else
			{
		        path = String.Format("{0}\\{1}\\{2}", instance.CodeTemplateInfo.DirectoryName, relativePath, fileName);
			}
	
			CodeTemplate newInstance = s_cachedTemplates[path] as CodeTemplate;
			
			if (newInstance == null)
			{
				// check to see if the filename passed in is a path to the file
				if (!File.Exists(path))
					throw new ArgumentException("The template with this filename could not be found: " + path);

				CodeTemplateCompiler compiler = new CodeTemplateCompiler(path);
				compiler.Compile();
				
				// Failed compiles throw and are not cached, so they recompile on the next call.
				if (compiler.Errors.Count == 0)
				{
					newInstance = compiler.CreateInstance();
					s_cachedTemplates.Add(path, newInstance);
				}
				else
					throw new ApplicationException("The template " + path + " has " + compiler.Errors.Count + " compile error(s), the first: " + compiler.Errors[0]);
			}
			
			// Runs on cache hits too, so the shared instance holds the latest caller's values.
			instance.CopyPropertiesTo(newInstance);

			return newInstance;
		}
		
		static public void ResetCache()
		{
			s_cachedTemplates = new Hashtable();
		}
		
	}
}

/*
 * Builds identifiers for generated code: singular and plural forms from an ordered suffix table,
 * casing helpers, relationship property names from foreign-key metadata, and $...$ templates
 * filled by reflection. PluralName singularizes first and then applies the first matching table
 * row; NormalizeFieldName and RelationshipName build on both. EvaluateNamingExpression cuts a
 * template with SplitBetween and resolves each token through EvaluateDotNotationExpression, which
 * walks properties and may call a method found by GetMethodForParameters with arguments typed by
 * ProcessParameter. The only shared state is the static rule table, which is only read, so its row
 * order decides every match.
 */
using System;
using System.Collections.Generic;

namespace ixvono.Framework.Scripting
{
	public static class Naming
	{
		/// <summary>
		/// Each row pairs a singular suffix with its plural suffix; an empty plural marks a word
		/// that does not change, and SingularName never matches such a row. Rows are scanned top
		/// down and the first match wins, so "mouse" meets its own row before {"se","ses"}.
		/// </summary>
		private static string[,] _pluralSuffixRules = new[,] {
			{"agendum","agenda"}
			, { "albino","albinos"}
			, { "alga","algae"}
			, { "alumna","alumnae"}
			, { "apex","apexes"}
			, { "archipelago","archipelagos"}
			, { "bacterium","bacteria"}			
			, { "beef","beefs"}
			, { "bison",""}
			, { "brother","brothers"}
			, { "candelabrum","candelabra"}
			, { "carp",""}
			, { "casino","casinos"}
			, { "child","children"}
			, { "chassis",""}
			, { "chinese",""}
			, { "clippers",""}
			, { "cod",""}
			, { "codex","codices"}
			, { "commando","commandos"}
			, { "corps",""}
			, { "cortex","cortices"}
			, { "cow","cows"}
			, { "criterion","criteria"}
			, { "data",""}
			, { "debris",""}
			, { "deer","deer"}
			, { "diabetes",""}
			, { "ditto","dittos"}
			, { "djinn",""}
			, { "dynamo",""}
			, { "elk",""}
			, { "embryo","embryos"}
			, { "ephemeris","ephemeris"}
			, { "erratum","errata"}
			, { "extremum","extrema"}
			, {"fiasco","fiascos"}
			, { "fish","fish"}
			, { "flounder",""}

			, { "focus","focuses"}
			, { "foot","feet"}
			, { "fungus","fungi"}
			, { "gallows",""}
			, { "genie","genies"}
			, { "ghetto","ghettos"}			
			, { "mongoose","mongooses"}
			, { "goose","geese"}
			, { "graffiti",""}			
			, { "headquarters",""}
			, { "herpes",""}
			, { "homework",""}
			, { "index","indexes"}
			, { "inferno","infernos"}
			, { "japanese",""}
			, { "jumbo","jumbos"}
			, { "latex","latices"}
			, { "lingo","lingos"}
			, { "mackerel",""}
			, { "macro","macros"}
			, { "man","men"}
			, { "manifesto","manifestos"}
			, { "measles",""}
			, { "money","monies"}
			, { "mumps",""}
			, { "murex","murecis"}
			, { "mythos","mythos"}
			, { "news",""}
			, { "octopus","octopuses"}
			, { "ovum","ova"}	
			, { "ox","oxes"}		
			, { "person","people"}
			, { "photo","photos"}
			, { "pincers",""}
			, { "pliers",""}
			, { "pro","pros"}
			, { "rabies",""}
			, { "radius","radiuses"}
			, { "rhino","rhinos"}
			, { "salmon",""}
			, { "scissors",""}
			, { "series",""}
			, { "shears",""}
			, { "sheep","sheep"}
			, { "silex","silices"}
			, { "simplex","simplices"}
			, { "soliloquy","soliloquies"}
			, { "species",""}
			, { "stratum","strata"}
			, { "swine",""}
			, { "tooth","teeth"}
			, { "trout",""}
			, { "tuna",""}
			, { "vertebra","vertebrae"}
			, { "vertex","vertices"}
			, { "vortex","vortices"}

			, { "louse","lice"}
			, { "mouse","mice"}
			, { "zoon","zoa"}


			, { "alf","alves"}
			, { "itis","itis"}
			, { "pox","poxes"}
			, { "elf","elves"}
			, { "ee","ees"}
			, { "olf","olves"}
			, { "arf","arves"}
			, { "leaf","leaves"}
			, { "nife","nives"}
			, { "life","lives"}
			, { "wife","wives"}

			, { "ois","ois"}
			// Where two rules share a plural, SingularName takes the first, so the ordinary
			// "Prices", "Courses" and "Taxes" come before the Latin and Greek "is" forms.
			, { "ce","ces"}
			, { "cis","ces"}
			, { "ss","sses"}
			, { "se","ses"}
			, { "sis","ses"}
			, { "x","xes"}
			, { "xis","xes"}

			, { "ch","ches"}
			, { "sh","shes"}
			
			, { "ay","ays"}
			, { "ey","eys"}
			, { "iy","iys"}
			, { "oy","oys"} 
			, { "uy","uys"}
			, { "ao","aos"}
			, { "eo","eos"}
			, { "io","ios"}
			, { "oo","oos"}
			, { "ox","oxes"}
			, { "uo","uos"} 

			, { "y","ies"}
			, { "o","oes"}
			, { "s","ses"}
			};

		/// <summary>
		/// Upper-cases only the first character, using the current culture, so "orderLine" becomes
		/// "OrderLine"; an empty string makes Substring throw.
		/// </summary>
		public static string PascalCase(string name)
		{
			return name.Substring(0, 1).ToUpper() + name.Substring(1);
		}

		public static string CamelCase(string name)
		{
			return name.Substring(0, 1).ToLower() + name.Substring(1);
		}

		/// <summary>
		/// Singularizing first lets plural input survive: "Orders" becomes "Order", which matches
		/// no row and gets "s" back.
		/// </summary>
		public static string PluralName(string name)
		{
			var result = "";

			name = SingularName(name);

			// For "Category" the first match is {"y","ies"}, since no vowel-plus-y row fits "ry",
			// giving "Categories".
			for (var i = 0; i <= _pluralSuffixRules.GetUpperBound(0); i++)
			{
				// Matching is case-insensitive, and the replacement keeps the case of the first
				// letter that it replaces, so "Child" becomes "Children".
				if (name.ToLower().EndsWith(_pluralSuffixRules[i, 0]))
				{
					// An empty plural means the word does not change, so "Salmon" stays "Salmon".
					if (_pluralSuffixRules[i, 1].Length > 0)
					{
						result = ReplaceSuffix(name, _pluralSuffixRules[i, 0], _pluralSuffixRules[i, 1]);
						break;
					}
					else
					{
						result = name;
						break;
					}
				}
			}

			if (result == "")
			{
				result = name + "s";
			}

			return result;
		}

		/// <summary>
		/// Reverses the table: the first row whose plural suffix ends the name, ignoring case, has
		/// that suffix swapped for its singular one, so "Categories" becomes "Category".
		/// </summary>
		public static string SingularName(string name)
		{
			var result = "";

			for (var i = 0; i <= _pluralSuffixRules.GetUpperBound(0); i++)
			{
				if (name.ToLower().EndsWith(_pluralSuffixRules[i, 1]) && _pluralSuffixRules[i, 1].Length > 0)
				{
					result = ReplaceSuffix(name, _pluralSuffixRules[i, 1], _pluralSuffixRules[i, 0]);
					break;
				}
			}

			// No row matched: a final lower-case "s" is dropped unless the letter before it is a
			// vowel or "s", so "Orders" becomes "Order" while "Status", "Address" and "ORDERS"
			// stay as they are. The name "s" alone gives Substring a negative index and throws.
			if (result == "")
			{
				if(name.EndsWith("s"))
				{
					switch(name.Substring(name.Length - 2, 1))
					{
						case "a":
						case "e":
						case "i":
						case "o":
						case "u":
						case "s":
							result = name;
							break;
						default:
							result = name.Substring(0, name.Length - 1);
							break;
					}
				}
				else
				{
					result = name;
				}
			}

			return result;
		}

		/// <summary>
		/// Only suffix.Length is used, so callers must already know the name ends with the suffix.
		/// "SalesPerson" with {"person","people"} keeps the stem "Sales" and, as 'P' is upper case,
		/// gives "SalesPeople".
		/// </summary>
		private static string ReplaceSuffix(string name, string suffix, string replacement)
		{
			var stem = name.Substring(0, name.Length - suffix.Length);
			return stem + (char.IsUpper(name[stem.Length]) ? PascalCase(replacement) : replacement);
		}

		/// <summary>
		/// Separate chain that ignores the table: names ending in "es" come back unchanged; a
		/// consonant before a final "o" or "y" gives "Heroes" or "Companies"; otherwise a final "s"
		/// takes "es" ("Buses") and anything else takes "s" ("Keys"). Names under two characters
		/// make Substring throw.
		/// </summary>
		public static string PluralName2(string name)
		{

			var result = "";
			if(name.ToLower().EndsWith("es"))
			{
				return name;
			}

			switch(name.ToLower().Substring(name.Length - 2, 1))
			{
				case "a":
				case "e":
				case "i":
				case "o":
				case "u":
					break;
				default:
					if (name.ToLower().EndsWith("o"))
					{
						result = name + "es";
					}
					break;
			}

			if (result != "")
			{
				return result;
			}

			switch (name.ToLower().Substring(name.Length - 2, 1))
			{
				case "a":
				case "e":
				case "i":
				case "o":
				case "u":
					break;
				default:
					if (name.ToLower().EndsWith("y"))
					{
						result = name.Substring(0, name.Length - 1) + "ies";
					}
					break;
			}

			if (result != "")
			{
				return result;
			}

			switch (name.ToLower().Substring(name.Length - 1, 1))
			{
				case "s":
					result = name + "es";
					break;
				default:
					result = name + "s";
					break;
			}

			if (result == "")
			{
				result = name;
			}

			return result;
		}

		/// <summary>
		/// With this pattern an alias "dbo.Order2" reduces to "Order".
		/// </summary>
		public static string RelationshipName(Framework.Database.DatabaseExplorer.Relationship relationship)
		{
			// The default pattern keeps the last run of letters and spaces, removing any
			// schema prefix or trailing digits from the alias.
			return RelationshipName(relationship, "[a-zA-Z ]+(?=[0-9]*$)");
		}

		/// <summary>
		/// Joins a prefix and a name chosen by relationship type. The switch tests single enum
		/// values, so Unknown, Derived or any combined flags give an empty string.
		/// </summary>
		public static string RelationshipName(Framework.Database.DatabaseExplorer.Relationship relationship, string tableNameRegEx)
		{
			var relationshipName = "";
			var relationshipPrefix = "";
			var result = "";
			var parentName = relationship.Parent.Alias;
			var foreignKeyTableName = relationship.RightConstraint.Parent.Alias;

			// Each alias is replaced by its first match; an alias with no match makes the [0]
			// index throw ArgumentOutOfRangeException.
			if (!string.IsNullOrEmpty(tableNameRegEx))
			{
				parentName = System.Text.RegularExpressions.Regex.Matches(parentName, tableNameRegEx)[0].Value;
				foreignKeyTableName = System.Text.RegularExpressions.Regex.Matches(foreignKeyTableName, tableNameRegEx)[0].Value;
			}

			switch (relationship.RelationshipType)
			{
				case Database.DatabaseExplorer.RelationshipTypeEnum.OneToOne:
					relationshipName = "OneToOne";
					break;
				case Database.DatabaseExplorer.RelationshipTypeEnum.OneToMany:

					relationshipPrefix = NormalizeFieldName(foreignKeyTableName);

					// Example: parent alias "Customer", right table alias "Orders" and column
					// "CustomerId", which normalizes to "Customer", equal to the singular parent,
					// so the result is "Orders". With "BillingCustomerId" the names differ and the
					// result is "OrderBillingCustomers". The comparison is case-sensitive.
					if(NormalizeFieldName(relationship.RightConstraint.Columns[0].Alias) == SingularName(parentName))
					{
						relationshipPrefix = PluralName(relationshipPrefix);
					}
					else
					{
						relationshipName = PluralName(NormalizeFieldName(relationship.RightConstraint.Columns[0].Alias));
					}

					break;
				case Database.DatabaseExplorer.RelationshipTypeEnum.ManyToOne:
					// Only the left constraint's first column is used, so "CustomerId" gives
					// "Customer" and the name part stays empty.
					relationshipPrefix = NormalizeFieldName(relationship.LeftConstraint.Columns[0].Alias);
					break;
				case Database.DatabaseExplorer.RelationshipTypeEnum.ManyToMany:
					// "TagId" gives "Tags".
					relationshipName = PluralName(NormalizeFieldName(relationship.RightConstraint.Columns[0].Alias));
					break;
				case Database.DatabaseExplorer.RelationshipTypeEnum.Recursive:
					relationshipName = NormalizeFieldName(relationship.LeftConstraint.Columns[0].Alias);
					break;
			}

			result = relationshipPrefix + relationshipName;

			return result;
		}

		/// <summary>
		/// Removes a trailing "id" in any case and singularizes the rest: "ParentID" gives
		/// "Parent", "OrderItems" gives "OrderItem".
		/// </summary>
		private static string NormalizeFieldName(string fieldName)
		{
			string normalFieldName;

			if (fieldName.ToLower().EndsWith("id"))
			{
				normalFieldName = fieldName.Remove(fieldName.Length - 2,2);
			}
			else
			{
				normalFieldName = fieldName;
			}

			return SingularName(normalFieldName);
		}

		/// <summary>
		/// Copies text outside $...$ tokens and replaces each token with a value from the 1-based
		/// sources; null or empty gives "". "Get$Name$List" with a source whose Name is "Order"
		/// gives "GetOrderList".
		/// </summary>
		public static string EvaluateNamingExpression(string expression, params object[] source)
		{
			if(string.IsNullOrEmpty(expression))
			{
				return "";
			}

			var tokens = SplitBetween("$", "$", expression);

			for (var i = 0; i < tokens.Length; i++)
			{
				var token = tokens[i];

				if(token.StartsWith("$"))
				{
					// An "n:" prefix picks source n. Only one digit is read, so sources 1 to 9 are
					// reachable, and "$2:Name$" becomes "$Name$" before lookup.
					var sourceIndex = 1;
					if(token.Length > 2 && token.Substring(2,1) == ":")
					{
						sourceIndex = System.Convert.ToInt32(token.Substring(1,1));
						token = "$" + token.Substring(3);
					}

					if(sourceIndex == 0)
					{
						throw new ArgumentException("The source index is 1 based and the supplied index is zero.");
					}
					if(sourceIndex > source.Length)
					{
						throw new ArgumentException(string.Format("The source number {0} in expression {1} is greater than the number of sources {2}",sourceIndex , token, source.Length - 1 ));
					}

					// A bare "$$" with a string source inserts that string, so "I$$" with "Order"
					// gives "IOrder".
					if (token == "$$" && source[sourceIndex - 1].GetType() == typeof(string))
					{
						token = source[sourceIndex - 1].ToString();
					}
					else
					{
						token = EvaluateDotNotationExpression(token, source[sourceIndex - 1]);
					}
				}

				tokens[i] = token;
			}

			return string.Join("", tokens);

		}

		/// <summary>
		/// The token's first and last characters, its $ signs, are cut off unchecked. Text after a
		/// '#' past position zero names a method to call on the reached value; any later '#' parts
		/// are dropped.
		/// </summary>
		public static string EvaluateDotNotationExpression<T>(string expression, T source)
		{
			string transform;

			expression = expression.Substring(1, expression.Length - 2);

			if (expression.IndexOf('#') > 0)
			{
				var split = expression.Split('#');
				expression = split[0];
				transform = split[1];
			}
			else
			{
				transform = "";
			}

			
			// Each part must exactly match a public property of the current value's runtime type.
			// A part equal to the source's type name is skipped, so "Table.Name" and "Name" read
			// the same property of a Table.
			var pathParts = expression.Split('.');
			var result = (object)source;

			var evaluatedPath = "";

			foreach(var pathPart in pathParts)
			{
				if(pathPart == source.GetType().Name)
				{
					evaluatedPath = pathPart;
					continue;
				}

				var found = false;
				foreach(var prop in result.GetType().GetProperties())
				{
					if(prop.Name == pathPart)
					{
						result = prop.GetValue(result, null);
						found = true;
						break;
					}
				}

				if(!found)
				{
					throw new ArgumentException(string.Format("Unable to evaluate the expression path {0} in expression {1} for the source {2}: " , (evaluatedPath + (evaluatedPath.Length == 0 ? "" : ".") + pathPart) ,expression , source.GetType().Name));
					
				}

				evaluatedPath +=  (evaluatedPath.Length == 0 ? "" : ".") + pathPart;
			}

			if(transform != "")
			{
				#region Parameter Extraction

				// For "Substring(0,3)" the text between the first '(' and the last ')' is split on
				// every comma, so a quoted argument cannot hold one, and becomes two Int32 values;
				// empty parentheses give no arguments.
				var paramstart = transform.IndexOf('(') + 1;
				var paramlength = transform.LastIndexOf(')') - paramstart;

				var paramText = transform.Substring(paramstart, paramlength);
				var paramStrings = paramText.Trim() == "" ? new string[0] : paramText.Split(',');
				var parameters = new object[paramStrings.Length];

				for (var i = 0; i < paramStrings.Length; i++)
				{
					parameters[i] = ProcessParameter(paramStrings[i]);
				}
								
				#endregion

				var instanceMethod = GetMethodForParameters(result , evaluatedPath , transform, parameters);

				// A void or null result reaches ToString and throws NullReferenceException.
				return instanceMethod.Invoke(result, parameters).ToString();

			}
			else
			{
				return result.ToString();
			}

		}

		/// <summary>
		/// Takes the first public method with the name before '(' and the same arity whose
		/// parameter type names equal the arguments' runtime type names in order. No conversion is
		/// tried, so an Int32 never matches a long or object parameter; no match throws
		/// ArgumentException.
		/// </summary>
		private static System.Reflection.MethodInfo GetMethodForParameters(Object instance, string evaluatedPath, string methodExtension, object[] parameters)
		{
			System.Reflection.MethodInfo result = null;

			var methodName = methodExtension.Substring(0, methodExtension.IndexOf('('));

			foreach (var meth in instance.GetType().GetMethods())
			{
				if (meth.Name == methodName && meth.GetParameters().Length == parameters.Length)
				{
					var match = true;
					for (var i = 0; i < parameters.Length; i++)
					{
						if (parameters[i].GetType().Name == meth.GetParameters()[i].ParameterType.Name)
						{
							match = true;
						}
						else
						{
							match = false;
							break;
						}
					}

					if (match)
					{
						result = meth;
						break;
					}
				}
			}

			if (result == null)
			{
				throw new ArgumentException(string.Format("Unable to evaluation method {0} on expression path {1}", methodName, evaluatedPath));
			}

			return result;
		}

		  /// <summary>
        /// Process a method parameter and return an appropriately typed value.
        /// </summary>
        /// <param name="parameterValue">The parameter we are processing.</param>
        /// <returns>A typed method parameter.</returns>
        private static object ProcessParameter(string parameterValue)
        {
            object result = null;

            // The first and last characters count as delimiters and the inside is trimmed. A
            // leading double quote gives a string, a single quote a char of at most one letter, a
            // '.' after the first character a decimal ("2.5"), and anything else an Int32 ("3").
            parameterValue = parameterValue.Trim();
            var value = parameterValue.Length > 1 ? parameterValue.Substring(1, parameterValue.Length - 2).Trim() : "";

            if (parameterValue.StartsWith("\""))
            {
                result = value;
            }
            else if (parameterValue.StartsWith("'"))
            {
                if (value.Length > 1)
                {
                    throw new ArgumentException( "The value: {0} has been defined as a char, but is longer than one character. You need to enclose strings in quotes rather than single quotes.");
                }

                result = value.ToCharArray()[0];
            }
            else if (parameterValue.IndexOf(".") > 0)
            {
                result = System.Convert.ToDecimal(parameterValue);
            }
            else
            {
                result = System.Convert.ToInt32(parameterValue);
            }
            return result;
        }

		/// <summary>
		/// Delimited segments keep their delimiters and empty runs are dropped: "Get$Name$List"
		/// gives "Get", "$Name$", "List", and "$A$$B$" gives "$A$", "$B$". Characters are compared
		/// as one-letter strings, so longer delimiters never match, and an unclosed segment is
		/// returned with only its opening delimiter.
		/// </summary>
		public static string[] SplitBetween(string startCharacter, string endCharacter, string source)
		{
			var result = new List<string>();

			var currentString = "";
			var isInBetween= false;

			for (var i = 0; i < source.Length; i++)
			{
				var currentCharacter = source[i].ToString();

				if (currentCharacter == startCharacter && isInBetween == false)
				{
					isInBetween = true;
					if (currentString != "")
					{
						result.Add(currentString);
					}
					currentString = currentCharacter;
				}
				else if (currentCharacter == endCharacter && isInBetween != false)
				{
					isInBetween = false;
					currentString += currentCharacter;
					result.Add(currentString);
					currentString = "";
				}
				else
				{
					currentString = currentString + currentCharacter;
				}

			}
			if (currentString != "")
			{
				result.Add(currentString);
			}

			return result.ToArray();
		}

		/// <summary>
		/// Upper-cases the first letter of each space-separated piece and leaves the rest
		/// unchanged; one-letter pieces are upper-cased whole, and empty pieces from repeated
		/// spaces stay empty.
		/// </summary>
		public static string ProperCase(string value)
		{
			var chunks = value.Split(' ');
			var result = new TextList();

			foreach(var chunk in chunks)
			{
				if (chunk.Length > 1)
				{
					result.Add(chunk.Substring(0, 1).ToUpper() + chunk.Substring(1));
				}
				else
				{
					result.Add(chunk.ToUpper());
				}
			}

			return result.ToString(" ");
		}
	}
}

/*
 * Name and value strings, set only through the constructor and exposed through getters.
 */
namespace ixvono.Framework.Database.DatabaseExplorer
{
	public class ExtendedProperty
	{
		private string _name;
		private string _value;
		public ExtendedProperty(string name, string value)
		{
			_name = name;
			_value = value;
		}

		public string Name
		{
			get { return _name; }
		}
		public string Value
		{
			get { return _value; }
		}
	}
}

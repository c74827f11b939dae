/*
 * Mutable wrapper around one string, which starts as whatever the constructor is given, null
 * included.
 */
namespace ixvono.Framework.Scripting
{
    public class StringValue
    {
        private string _value = "";

        public StringValue(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

    }
}

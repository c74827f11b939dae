/*
 * Holds an empty class whose only constructor takes no arguments and does nothing.
 */
namespace ixvono.Framework.Scripting{
	public class Text {
		public Text() {
		}
	}
}

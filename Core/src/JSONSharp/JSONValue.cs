using System.Security;

namespace JSONSharp {
	/// <summary>
	/// Base class for JSON values
	/// </summary>
	public abstract class JSONValue {

		// keeps track of indents used in pretty printing
		public static int CURRENT_INDENT = 0;

		/* 
		 * Methods that all JSONValue child classes must implement
		 */
		public abstract override string ToString();

		public abstract string PrettyPrint();
		protected readonly string HORIZONTAL_TAB = "\t";

		/// <summary>
		/// The internal constructor means only types in this assembly can derive from JSONValue.
		/// </summary>
		internal JSONValue() {
		}
	}
}

/*
 * Declares the string helpers the engine uses for searching, slicing, splitting and reading single
 * characters as ints.
 */
namespace com.alrania.engine.adapters {

	public interface StringFunctionAdapter {

		int getLastIndexOf(string character, string row);
		string getSubstring(int startIndex, string row);
		bool contains(string text, string contain);
		string[] split(string text, string splitter);
		int characterAt(string text, int index);
	}
}

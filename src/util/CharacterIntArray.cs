using com.alrania.engine.adapters;

namespace com.alrania.engine.util
{
	/// <summary>
	/// Fixed buffer of character codes that is filled by appending text and numbers.
	/// </summary>
	public class CharacterIntArray
	{
		private int[] textCharacters;
		private int[] tmpCharacters;
		private int index;
		
		public CharacterIntArray (int capacity) {
			textCharacters = new int[capacity];
			tmpCharacters = new int[capacity];
		}
		
		/**
		* Charakterinen
		*/
		public void add (string text) {
			for (int a = 0; a < text.Length; a ++) {
				textCharacters[index ++] = StaticHolder.StringFunctions.characterAt(text, a);
			}
		}
		
		/**
		* Numeroina. Heitetäänpä se vain stringinä.
		*/
		public void add (int number) {
			// Writes the decimal digits, least significant first, into tmp, then copies them back
			// reversed as ASCII codes. For example, 407 becomes '4','0','7', and 0 becomes '0'.
			// There is no bounds check against capacity. A negative number gets a minus sign.
			if (number < 0) {
				textCharacters[index ++] = 45;
				number = -number;
			}
			int counter = 0;
			int intermediate = number;
			int temp;
			
			while ((temp = intermediate / 10) >= 0) {
				int value = (intermediate - (temp * 10)) % 10;
				tmpCharacters[counter] = value;
				counter ++;
				
				intermediate = temp;
				if (intermediate == 0) break;
			}
			
			for (int a = 0; a < counter; a ++) {
				textCharacters[index ++] = tmpCharacters[counter - a - 1] + 48;
			}
		}
		
		public void reset () {index = 0;}
		public int size () {return index;}
		public int get (int i) {return textCharacters[i];}
	}
}

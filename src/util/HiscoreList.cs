/*
 * Keeps a fixed-size hiscore table sorted from highest to lowest. Slots are created once by clear
 * and then overwritten field by field. A new score is inserted above the first entry it equals or
 * beats, and the lowest entry falls off the end.
 */
namespace com.alrania.engine.util
{
	public class HiscoreList
	{
		public const int NONE = 0;
		public const int PLAYER_1 = 1;
		public const int PLAYER_2 = 2;
	
		private HiscoreEntry[] list;
		private int capacity;
		
		public HiscoreList (int capacity) {
			this.capacity = capacity;
			clear();
		}
		
		/// <summary>
		/// Returns the place taken, or -1 if the score is below every entry. Fresh slots hold score
		/// 0, so any score of 0 or more enters an empty list. Example: [50,30,10] plus 30 returns 1
		/// and gives [50,30(new),30].
		/// </summary>
		public int add (int score, string tag, int selectedProperty) {
			for (int a = 0; a < list.Length; a ++) {
				if (score >= list[a].score) {
					insert(score, tag, selectedProperty, a);
					return a;
				}
			}
			
			return -1;
		}
		
		private void insert(int score, string tag, int selectedProperty, int place) {
			// Shifts from the bottom up so that nothing is overwritten before it is copied; the
			// last entry is discarded.
			for (int a = list.Length - 2; a >= place; a --) {
				list[a + 1].score = list[a].score;
				list[a + 1].tag = list[a].tag;
				list[a + 1].selectedProperty = list[a].selectedProperty;
			}
			
			list[place].score = score;
			list[place].tag = tag;
			list[place].selectedProperty = selectedProperty;
		}
		
		/**
		* Hae hiscore
		*/
		public int getScore (int place) {
			return list[place].score;
		}
		
		/**
		* Hae nimi
		*/
		public string getTag (int place) {
			return list[place].tag;
		}
		
		public int size () {
			return list.Length;
		}
		
		/// <summary>
		/// Returns the live array, so changes made through it alter the list.
		/// </summary>
		public HiscoreEntry[] getList () {
			return list;
		}
		
		public void clearSelectedProperties () {
			for (int a = 0; a < capacity; a ++) {
				list[a].selectedProperty = NONE;
			}
		}
		
		public void clear () {
			// Builds a new array, so any array returned earlier by getList no longer reflects this
			// list.
			list = new HiscoreEntry[capacity];
			
			for (int a = 0; a < capacity; a ++) {
				list[a] = new HiscoreEntry();
			}
		}
		
		public int getSelectedProperty(int place) {
			return list[place].selectedProperty;
		}
	}
}

/*
 * One hiscore slot: score, tag and a selection marker.
 */
namespace com.alrania.engine.util
{
	public class HiscoreEntry
	{
		public int score;
		public string tag = "";
		public int selectedProperty;
	}
}

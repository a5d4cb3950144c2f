/*
 * Plain holder for four integer fields; it has no behaviour.
 */
namespace com.alrania.engine.util
{
	public class FontWriteProperties
	{
		public int x;
		public int y;
		public int textIndex;
		public int rowPosition;
	}
}

/*
 * Holds one of two modes, world or screen, with a method to copy another instance's value.
 */
namespace com.alrania.engine.util
{
	public class RelativeType
	{
		public static int WORLD = 0;
		public static int SCREEN = 1;
		
		public int value;
		
		public RelativeType ()
		{
		}
		
		public void init(RelativeType relative) {
			value = relative.value;
		}
	}
}

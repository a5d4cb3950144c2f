/*
 * Draws a window background into a rectangle at the given alpha.
 */
namespace com.alrania.engine.windowsystem {

	public interface WindowBackground {
		void draw(int x, int y, int w, int h, float alpha);
	}
}

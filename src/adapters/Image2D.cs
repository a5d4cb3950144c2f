/*
 * Drawing contract for a 2D image, with one transform-and-tint overload and two that draw a source
 * rectangle.
 */
namespace com.alrania.engine.adapters {

	public interface Image2D {
		void draw(float x, float y, float pivotX, float pivotY, float rotation, int mirrorX, int mirrorY, float alpha, float scaleX, float scaleY, float z, float r, float g, float b, bool objectHitOverlayEffect);
		void draw(float x, float y, float z, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a);
		/// <summary>
		/// Differs from the overload above only by taking a target width and height, w and h.
		/// </summary>
		void draw(float x, float y, float z, int w, int h, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a);
		void update();
		int getWidth();
		int getHeight();
	}
}

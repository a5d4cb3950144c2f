/*
 * Produces Image2D instances, one loaded by file name and one from createNullImage.
 */
namespace com.alrania.engine.adapters {

	public interface Image2DFactory {
		Image2D create(string filename);
		Image2D createNullImage();
	}
}

/*
 * Bundles the platform services the engine uses: images, resources, input devices, math and string
 * helpers.
 */
namespace com.alrania.engine.adapters {

	public interface AdapterCollection {
		Image2DFactory getImage2DFactory();
		Resources getResources();
		InputAdapter getInput(int index);
		Math getMath();
		StringFunctionAdapter getStringFunctions();

		InputAdapter[] getInputs();
	}
}

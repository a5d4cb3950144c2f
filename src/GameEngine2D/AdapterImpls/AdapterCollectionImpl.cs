/*
 * Builds the platform adapters from the game object and hands them out through getters, so engine
 * code reaches images, input, math, string helpers and resources without touching the framework
 * directly. The input adapters come from the caller; the others are created in the constructor.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.gameadapters;

namespace GameEngine2D.AdapterImpls
{
	public class AdapterCollectionImpl : AdapterCollection
	{

		Image2DFactory imageFactory;
		InputAdapter[] inputAdapter;
		Math math;
		StringFunctionAdapter stringFunctions;


		public ResourcesImpl resources;
	

		public AdapterCollectionImpl(Game1 game, InputAdapter[] inputAdapter)
		{
			imageFactory = new ImageFactoryImpl(game);
			this.inputAdapter = inputAdapter;
			math = new MathAdapterImpl();
			stringFunctions = new StringFunctionAdapterImpl();
			resources = new ResourcesImpl(game);
		}
	

		public Image2DFactory getImage2DFactory()
		{
			return imageFactory;
		}
	
		public Resources getResources()
		{
			return resources;
		}

		public InputAdapter getInput(int index)
		{
			// There is no range check, so index must be within the array passed to the
			// constructor.
			return inputAdapter[index];
		}

		public Math getMath()
		{
			return math;
		}

		public StringFunctionAdapter getStringFunctions()
		{
			return stringFunctions;
		}

		public InputAdapter[] getInputs()
		{
			return inputAdapter;
		}
	}

}

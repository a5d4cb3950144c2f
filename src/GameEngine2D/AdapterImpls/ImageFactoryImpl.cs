/*
 * Creates images by loading textures through the game's content manager, or blank textures from
 * the shared graphics device.
 */
using com.alrania.engine.adapters;

namespace GameEngine2D.AdapterImpls
{
	internal class ImageFactoryImpl : Image2DFactory
	{
		private Game1 game1;
		
		
		public ImageFactoryImpl(Game1 game1)
		{
			this.game1 = game1;
		}
		
		public Image2D create(string filename)
		{
			// Drops the last four characters, taken as the extension, so "hero.png" loads asset
			// "resources/hero".
			string name = "resources/" + filename.Substring(0,filename.Length - 4);
			System.Console.WriteLine ("Image2D create: {0} ", name);
			return new Image2DImpl (game1.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(name));
		}

		/// <summary>
		/// Gives a blank 8 by 8 texture for callers that need an image without a file.
		/// </summary>
		public Image2D createNullImage ()
		{
			// Relies on graphicsDevice being set before the first call.
			return new Image2DImpl (new Microsoft.Xna.Framework.Graphics.Texture2D(Image2DImpl.graphicsDevice, 8, 8));
		}
	}
}

/*
 * Wraps one loaded texture and draws it through the static SpriteBatch, which must be assigned
 * before any draw call. The draw overloads reuse the instance's rect, srect, origin and color
 * fields as scratch space and overwrite them on each call. Every draw passes its depth through
 * calcZ, which also advances the shared zOrderCounter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.alrania.engine.adapters;


namespace GameEngine2D.AdapterImpls
{
	internal class Image2DImpl : Image2D
	{

		/// <summary>
		/// Shared by all images. Each calcZ call adds 0.0001 to it, so draws at the same z get
		/// slightly rising depths in call order.
		/// </summary>
		public static float zOrderCounter = 0;

		public static SpriteBatch SpriteBatch;

		public static GraphicsDevice graphicsDevice;

		Texture2D image;

		Rectangle rect;

		Rectangle srect;

		Vector2 origin;
	
		Color color = Color.White;
	
		int width;
	
		int height;
	
		float rotation;

		public Image2DImpl (Texture2D image)
		{
			this.image = image;
			width = image.Width;
			height = image.Height;
			rect = new Rectangle (0, 0, image.Width, image.Height);
			srect = new Rectangle (0, 0, 32, 32);
			origin = new Vector2 (0, 0);
		}

		public void draw(float x, float y, float pivotX, float pivotY,
		                 float angle, int mirrorX, int mirrorY,
		                 float alpha, float scaleX, float scaleY,
		                 float z, float r, float g, float b, bool blink)
		{
			float a = alpha;
			color.A = 255;
			// Channels are expected in 0..1 and are scaled to bytes, so r = 0.5 gives 127. Alpha
			// is applied later by multiplying the whole color.
			color.R = (byte)(r * 255);
			color.G = (byte)(g * 255);
			color.B = (byte)(b * 255);
			// Update the portion of the screen used to draw. (The area in which
			// the image will be drawn).
			rect.X = (int)x;
			rect.Y = (int)y;
			rect.Width = (int)(width * scaleX);
			rect.Height = (int)(height * scaleY);
			
			// The origin is in texture pixels: the integer-halved centre (width 33 gives 16) moved
			// by the pivot. Rotation and scaling turn around this point, and it is the point
			// placed at x,y.
			origin.X = (width / 2) + pivotX;
			origin.Y = (height / 2) + pivotY;
			
			
			// Converts degrees to radians (π/180), since SpriteBatch takes radians.
			rotation = angle * 0.017453293f;

			SpriteEffects flip = SpriteEffects.None;
			if (mirrorX == -1) {
				flip |= SpriteEffects.FlipHorizontally;
			}
			if (mirrorY == -1) {
				flip |= SpriteEffects.FlipVertically;
			}
			
			SpriteBatch.Draw (image, rect, null, color * a, rotation, origin, flip, calcZ (z));
			
			// Blink draws the image a second time on top, red only (green and blue zeroed), at 80%
			// of the alpha.
			if (blink) {
				color.G = 0;
				color.B = 0;
				a *= 0.8f;
				SpriteBatch.Draw (image, rect, null, color * a, rotation, origin, flip, calcZ (z));
			}
		}
	

		public void draw(float x, float y, float z, int sourceX, int sourceY, 
							int sourceWidth, int sourceHeight, float r, float 
							g, float b, float a)
		{
			
			rect.X = (int)x;
			rect.Y = (int)y;
			rect.Width = sourceWidth;
			rect.Height = sourceHeight;
			color.A = 255;
			color.R = (byte)(r * 255);
			color.G = (byte)(g * 255);
			color.B = (byte)(b * 255);
			
			srect.X = sourceX;
			srect.Y = sourceY;
			srect.Width = sourceWidth;
			srect.Height = sourceHeight;
			origin.X = 0;
			origin.Y = 0;
			SpriteBatch.Draw (image, rect, srect, color * a, 0, origin, 
						SpriteEffects.None, calcZ(z));
		}
		
		/// <summary>
		/// Like the previous overload, but stretches the source region to a w by h destination.
		/// </summary>
		public void draw (float x, float y, float z, int w, int h, 
				int sourceX, int sourceY, int sourceWidth, int sourceHeight, 
				float r, float g, float b, float a)
		{


			rect.X = (int)x;
			rect.Y = (int)y;
			rect.Width = w;
			rect.Height = h;

			color.A = 255;
			color.R = (byte)(r * 255);
			color.G = (byte)(g * 255);
			color.B = (byte)(b * 255);
			
			srect.X = sourceX;
			srect.Y = sourceY;
			srect.Width = sourceWidth;
			srect.Height = sourceHeight;
			origin.X = 0;
			origin.Y = 0;
			SpriteBatch.Draw(image, rect, srect, color * a, 0, origin, 
						SpriteEffects.None, calcZ(z));
		}
	
		
		float calcZ(float z)
		{
			// Maps z from -20..20 into the 0..1 depth range. For example, z = 0 with a counter of
			// 0 gives 20 / 40 = 0.5.
			float val = (z + 20 + zOrderCounter) / 40;
			zOrderCounter += 0.0001f;
			return val;
		}
	
		public void update ()
		{
		}
	
		public int getWidth ()
		{
			return width;
		}
	
		public int getHeight ()
		{
			return height;
		}

	}
}

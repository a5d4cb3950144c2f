/*
 * Loads each font from the "fonts/" folder on its first request by name and returns the cached
 * Font after that. It holds at most MAX_FONTS distinct names, and the arrays do not grow.
 */
using System;
using com.alrania.engine.adapters;
		
namespace com.alrania.engine.font
{
    public class FontCollection {
        public const int MAX_FONTS = 5;
        private int index;
        private Image2DFactory image2dFactory;
        private Font[] fonts = new Font[MAX_FONTS];
        private String[] fontNames = new String[MAX_FONTS];
		
        public FontCollection(Image2DFactory image2dFactory) {
            this.image2dFactory = image2dFactory;
        }
		
        /// <summary>
        /// The name comparison is exact and case-sensitive.
        /// </summary>
        public Font getFont(String name) {
            int i;
            for(i = 0; i < index; i++) {
                if(name.Equals(fontNames[i])) {
                    return fonts[i];
                }
            }
            Image2D image = image2dFactory.create("fonts/" + name);
            fonts[index] = new Font(image, name);
            fontNames[index] = name;
            index++;
            return fonts[index - 1];
        }
    }
}

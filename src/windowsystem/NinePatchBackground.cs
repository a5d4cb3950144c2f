/*
 * Draws a resizable window background by cutting one image into a three-by-three grid of equal
 * cells. The four corner cells are drawn at their natural size in the rectangle's corners, while
 * the edge cells and the centre cell are stretched to fill the space between them. The constructor
 * fixes the cell size from the image, and draw lays out all nine pieces for any target rectangle.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.windowsystem
{
    public class NinePatchBackground : WindowBackground{
        Image2D image;
        public String filename;
        int squareWidth;
        int squareHeight;
        public float alpha;

        public NinePatchBackground(Image2D image, String filename, float alpha)
        {
            this.image = image;
            // Integer division: a 100x64 image gives 33x21 cells, so the leftover pixels on the
            // right and bottom edges of the image are never sampled.
            this.squareWidth = image.getWidth() / 3;
            this.squareHeight = image.getHeight() / 3;
            this.filename = filename;
            this.alpha = alpha;
        }

        /// <summary>
        /// The stretched pieces span w - 2*squareWidth by h - 2*squareHeight. For example, 33x21
        /// cells in a 200x100 rectangle leave a 134x58 middle, and a rectangle narrower or shorter
        /// than two cells makes that span negative.
        /// </summary>
        public void draw(int x, int y, int w, int h, float alpha)
        {
            //top left
            image.draw(x, y, 5.0f, 0, 0, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);

            //top right
            image.draw(x + (w - squareWidth), y, 5.0f, squareWidth * 2, 0, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);

            //bottom left
            image.draw(x, y + (h - squareHeight), 5.0f, 0, squareHeight * 2, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);

            //bottom right
            image.draw(x + (w - squareWidth), y + (h - squareHeight), 5.0f, squareWidth * 2, squareHeight * 2, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);

            //top
            image.draw(x + squareWidth, y, 5.0f, w - (2 * squareWidth), squareHeight, squareWidth, 0, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);

            //bottom
            image.draw(x + squareWidth, y + (h - squareHeight), 5.0f, w - (2 * squareWidth), squareHeight, squareWidth, squareHeight * 2, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);

            //left
            image.draw(x, y + squareHeight, 5.0f, squareWidth, h - (2*squareHeight), 0, squareHeight, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);

            //right
            image.draw(x + (w - squareWidth), y + squareHeight, 5.0f, squareWidth, h - (2 * squareHeight), squareWidth * 2, squareHeight, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);

            //middle
            image.draw(x + squareWidth, y + squareHeight, 5.0f, w - (2 * squareWidth), h - (2 * squareHeight), squareWidth, squareHeight, squareWidth, squareHeight, 1.0f, 1.0f, 1.0f, alpha);
        }
    }
}

/*
 * Stretches one image over a window's rectangle as its background. The constructor caches the
 * image's size. Each draw derives the x and y stretch factors from the requested rectangle and
 * multiplies the caller's alpha by the stored alpha.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.windowsystem
{
    public class ImageBackground : WindowBackground
    {
        public String filename;
        public int width;
        public int height;
        public Image2D image;
        public float sx;
        public float sy;
        public float alpha;

        public ImageBackground(Image2D image, String filename, float alpha)
        {
            this.image = image;
            this.width = image.getWidth();
            this.height = image.getHeight();
            this.filename = filename;
            this.alpha = alpha;
        }

        public void draw(int x, int y, int w, int h, float alpha)
        {
            // The float cast keeps the fraction: a 64-wide image drawn into a 160-wide rectangle
            // gives sx = 2.5.
            this.sx = (float)w / width;
            this.sy = (float)h / height;

            image.draw(x, y, -width / 2, -height / 2, 0.0f, 1, 1, alpha * this.alpha, sx, sy, 5.0f, 1.0f, 1.0f, 1.0f, false);
        }
    }
}

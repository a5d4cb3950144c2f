/*
 * Caches images by file name using a linear lookup. An unknown name is created from "images/" plus
 * the name and stored for later calls. A 251st distinct name overflows the 250-slot arrays and
 * throws. The null image is created once in the constructor.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject {

    public class ImageCollection {
        public const int MAX_NUM_IMAGES = 250;
        private string[] imageNames = new string[MAX_NUM_IMAGES];
        private Image2D[] images = new Image2D[MAX_NUM_IMAGES];
        private int numImages;
        private Image2DFactory imageFactory;
        private Image2D nullImage;

        public ImageCollection(Image2DFactory imageFactory) {
            this.imageFactory = imageFactory;
            nullImage = imageFactory.createNullImage();
        }

        public Image2D getImage(string imageFilename) {
            for (int i = 0; i < numImages; i++) {
                if (imageFilename.Equals(imageNames[i])) {
                    return images[i];
                }
            }
            // The count is advanced after the name is stored, so the new image sits at numImages -
            // 1.
            images[numImages] = imageFactory.create("images/" + imageFilename);
            imageNames[numImages++] = imageFilename;
            return images[numImages - 1];
        }

        public Image2D getNullImage() {
            return nullImage;
        }
    }

}

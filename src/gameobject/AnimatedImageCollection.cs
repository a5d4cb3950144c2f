/*
 * Caches AnimatedImage objects by file name, up to MAX_NUM_IMAGES distinct names, building both
 * still images and animations from the shared ImageCollection. getImage and getAnimation share one
 * name table, so whichever is called first for a name decides its kind: after getImage("x"),
 * getAnimation("x") returns the single still image.
 */
using System;
using com.alrania.engine.gameobject.animation;
		
namespace com.alrania.engine.gameobject
{
    public class AnimatedImageCollection {
        public const int MAX_NUM_IMAGES = 150;
        private ImageCollection imageCollection;
        private AnimatedImage nullImage;
        private int numImages;
        private String[] imageNames = new String[MAX_NUM_IMAGES];
        private AnimatedImage[] animatedImages = new AnimatedImage[MAX_NUM_IMAGES];
		
        public AnimatedImageCollection(ImageCollection imageCollection) {
            this.imageCollection = imageCollection;
            // A one-frame AnimatedImage around the image collection's null image, created once and
            // handed out by getNullImage.
            nullImage = new AnimatedImage(imageCollection.getNullImage());
        }
		
        public AnimatedImage getImage(String imageFilename) {
            int i;
            for(i = 0; i < numImages; i++) {
                if(imageFilename.Equals(imageNames[i])) {
                    return animatedImages[i];
                }
            }
            animatedImages[numImages] = new AnimatedImage(imageCollection.getImage(imageFilename));
            imageNames[numImages++] = imageFilename;
            return animatedImages[numImages - 1];
        }
		
        public AnimatedImage getAnimation(String imageFilename) {
            int i;
            for(i = 0; i < numImages; i++) {
                if(imageFilename.Equals(imageNames[i])) {
                    return animatedImages[i];
                }
            }
            // Reads the animation's properties file and loads its numbered frames through
            // imageCollection.
            animatedImages[numImages] = new AnimatedImage(imageFilename, imageCollection);
            imageNames[numImages++] = imageFilename;
            return animatedImages[numImages - 1];
        }
		
        public AnimatedImage getNullImage() {
            return nullImage;
        }
    }
}

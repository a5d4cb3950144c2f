/*
 * Holds the frames of one image or animation and picks which frame to draw from an elapsed time. A
 * single image or a copy is built directly. An animation reads a properties text file whose first
 * three rows give the loop type, the time per frame and the frame count, then loads numbered frame
 * images. draw() maps the time to a frame and skips drawing once a ONCE_REMOVE animation has
 * ended.
 */
using System;
using com.alrania.engine.adapters;
		
namespace com.alrania.engine.gameobject.animation
{
    public class AnimatedImage {
        public const int MAX_NUM_FRAMES = 20;
        private Image2D[] images;
        private int animationType;
        public const int NONE = 0;
        public const int LOOP = 1;
        public const int ONCE_STAND = 2;
        public const int ONCE_REMOVE = 3;
        public const int PING_PONG = 4;
        /// <summary>
        /// Time units per frame. getFrameForTime divides by this, so it must not be 0; a single
        /// image keeps 60 with type NONE.
        /// </summary>
        private int speed = 60;
		
        public AnimatedImage(Image2D image) {
            this.images = new Image2D[1];
            this.images[0] = image;
        }
		
        public AnimatedImage(AnimatedImage animatedImage) {
            copy(animatedImage);
        }
		
        public AnimatedImage(String filename, ImageCollection imageCollection) {
            String propertiesFilename = StaticHolder.Resources.getPropertyFilename("images/" + filename);
            String[][] properties = StaticHolder.Resources.loadTextDataFileAsString(propertiesFilename);
            String type = properties[0][0];
            // Any type other than these four names leaves animationType at NONE, which always
            // shows frame 0.
            if("LOOP".Equals(type))
                animationType = LOOP;
            if("ONCE_STAND".Equals(type))
                animationType = ONCE_STAND;
            if("ONCE_REMOVE".Equals(type))
                animationType = ONCE_REMOVE;
            if("PING_PONG".Equals(type))
                animationType = PING_PONG;
            this.speed = StaticHolder.Resources.parseIntFromString(properties[1][0]);
            int numFrames = StaticHolder.Resources.parseIntFromString(properties[2][0]);
            this.images = new Image2D[numFrames];
            String animationFilename = StaticHolder.Resources.getAnimationFilename(filename);
            for(int i=0; i<numFrames; i++) {
                // Frames are numbered from 0, appended to the base name before ".png".
                this.images[i] = imageCollection.getImage(animationFilename + i + ".png");
            }
        }
		
        public void copy(AnimatedImage copy) {
            // The array is new, but its Image2D entries are the same objects as the source's.
            images = new Image2D[copy.images.Length];
            animationType = copy.animationType;
            speed = copy.speed;
            for(int i = 0; i < copy.images.Length; i++) {
                images[i] = copy.images[i];
            }
        }
		
        public void draw(float x, float y, float pivotX, float pivotY, float rotation, int mirrorX, int mirrorY, float alpha,
                float scaleX, float scaleY, float z, int frameTime, float r, float g, float b, bool objectHitOverlayEffect) {
            int frame = getFrameForTime(frameTime);
            if(frame < 0)
                return;
            images[frame].draw(x, y, pivotX, pivotY, rotation, mirrorX, mirrorY, alpha, scaleX, scaleY, z, r, g, b, objectHitOverlayEffect);
        }
		
        private int getFrameForTime(int frameTime) {
            if(animationType == NONE) return 0;
            // With speed 60 and 4 frames, time 300 gives frame 5. LOOP shows 5 % 4 = 1. PING_PONG
            // is in its backward half because 5 % 8 = 5 is at least 4, so it shows 4 - 1 - 1 = 2.
            // ONCE_STAND holds frame 3, and ONCE_REMOVE returns -1.
            int frame = frameTime / speed;
            if(frame >= images.Length) {
                if(animationType == PING_PONG) {
                    if(frame % (images.Length * 2) >= images.Length) {
                        return images.Length - ((frame) % images.Length) - 1;
                    }
                    return frame % images.Length;
                }
                else if(animationType == LOOP) {
                    return frame % images.Length;
                }
                else if(animationType == ONCE_STAND) {
                    return images.Length - 1;
                }
                else if(animationType == ONCE_REMOVE) {
                    return -1;
                }
            }
            return frame;
        }
    }
}

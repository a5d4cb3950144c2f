/*
 * Loads a jointed model from a binary stream as a list of animations, each a list of keyframes
 * with a root joint tree, then rescales every joint depth so the model fits a narrow z band.
 * Drawing and updating use the animation chosen by the caller's AnimationRunnerVariables.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.script;
using com.alrania.engine.util;
		
namespace com.alrania.engine.gameobject.animation
{
    public class AnimatedObject {
        public const float MAX_Z_DEPTH = 0.02f;
        public Animation[] animations;
        /// <summary>
        /// One static empty joint shared by all models, created by the first model loaded and
        /// passed to each frame's joint loading and copying.
        /// </summary>
        public static Joint nullJoint;
		
        public AnimatedObject(Resources resources, String filename, AnimatedImageCollection imageCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection, SoundEffectCollection soundEffectCollection) {
            if(nullJoint == null) {
                nullJoint = new Joint();
            }
            // Layout: an int animation count followed by each animation's data; the stream is
            // closed once everything is read.
            Stream stream = resources.startStream(filename);
            int numAnimations = stream.readInt();
            this.animations = new Animation[numAnimations];
            for(int i=0; i<numAnimations; i++) {
                this.animations[i] = new Animation();
                animations[i].load(stream, imageCollection, gameObjectPropertiesCollection, soundEffectCollection);
            }
            stream.close();
            normalizeZ();
        }

        /// <summary>
        /// Shifts every z so the smallest becomes 0, then divides by 50 times the range, so all
        /// depths land between 0 and 0.02, the value of MAX_Z_DEPTH. For example, depths from -2 to
        /// 3 gain 2 to become 0 to 5 and are then divided by 250.
        /// </summary>
        private void normalizeZ() {
            float smallestZ = 99999.0f;
            float largestZ = -99999.0f;
            for(int i = 0; i < animations.Length; i++) {
                for(int j = 0; j < animations[i].frames.Length; j++) {
                    float lowCheck = animations[i].frames[j].rootJoint.getSmallestZ();
                    if(lowCheck < smallestZ) {
                        smallestZ = lowCheck;
                    }
                    float highCheck = animations[i].frames[j].rootJoint.getLargestZ();
                    if(highCheck > largestZ) {
                        largestZ = highCheck;
                    }
                }
            }
            float positiveTranslate = -smallestZ;
            float scale = largestZ - smallestZ;
            // When every depth is equal the range is 0; using 1 instead avoids a division by zero
            // and leaves all depths at 0.
            if(scale == 0.0f)
                scale = 1.0f;
            scale *= 50.0f;
            for(int i = 0; i < animations.Length; i++) {
                for(int j = 0; j < animations[i].frames.Length; j++) {
                    animations[i].frames[j].rootJoint.addToZ(positiveTranslate);
                    animations[i].frames[j].rootJoint.divZ(scale);
                }
            }
        }
		
        public void draw(float x, float y, float rotation, V2 scale, AnimationRunnerVariables animationRunnerVariables, V2 mirrored, FrameInterpolator frameInterpolator, 
                float r, float g, float b, float alpha, bool objectHitOverlayEffect, float z) {
            animations[animationRunnerVariables.animation].draw(x, y, rotation, animationRunnerVariables, mirrored, frameInterpolator, r, g, b, alpha, scale, objectHitOverlayEffect, z);
        }
		
        public bool update(AnimationRunnerVariables animationRunnerVariables) {
            return animations[animationRunnerVariables.animation].update(animationRunnerVariables);
        }
    }
}

/*
 * One animation of a jointed model: a type read from the stream and a list of keyframes. Drawing
 * and emitter checks blend the runner's current keyframe toward the next one, while
 * AnimationRunnerVariables.update advances the runner's frame and time.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.util;
		
namespace com.alrania.engine.gameobject.animation
{
    public class Animation {
        public AnimationFrame[] frames;
        private int type;
		
        public void load(Stream stream, AnimatedImageCollection imageCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection, SoundEffectCollection soundEffectCollection) {
            // The stream order is the type, then the frame count, then each frame's data.
            type = stream.readInt();
            int numFrames = stream.readInt();
            frames = new AnimationFrame[numFrames];
            for(int i=0; i<numFrames; i++) {
                frames[i] = new AnimationFrame();
                frames[i].load(stream, imageCollection, gameObjectPropertiesCollection, soundEffectCollection);
            }
        }

        public void checkEmitters(AnimationRunnerVariables animationRunnerVariables, int overrideType, float x, float y, float rotation, V2 mirrored, int totalTime, GameObjectManager gameObjectManager, GameObject createdBy, FrameInterpolator frameInterpolator) {
            // Emitters run between a frame and its successor, so the last frame of a multi-frame
            // animation never emits; a single frame emits from its own pose.
            if(frames.Length > 1 && animationRunnerVariables.frame < frames.Length - 1) {
                frames[animationRunnerVariables.frame].checkEmitters(frames[animationRunnerVariables.frame+1], overrideType, x, y, rotation, mirrored, totalTime, gameObjectManager, createdBy, frameInterpolator);
            }
            else if(frames.Length == 1) {
                frames[0].checkEmitters(null, overrideType, x, y, rotation, mirrored, totalTime, gameObjectManager, createdBy, frameInterpolator);
            }
        }
        public void draw(float x, float y, float rotation, AnimationRunnerVariables animationRunnerVariables, V2 mirrored, FrameInterpolator frameInterpolator, 
                float r, float g, float b, float alpha, V2 scale, bool objectHitOverlayEffect, float z) {
            // A multi-frame animation draws only while the runner is before the last keyframe,
            // blending toward its successor; with the runner on the last keyframe, nothing is
            // drawn. A single keyframe draws its own pose with no successor.
            if(frames.Length > 1) {
                if(animationRunnerVariables.frame < frames.Length - 1) {
                    frames[animationRunnerVariables.frame].draw(x, y, rotation, mirrored, frames[animationRunnerVariables.frame+1], animationRunnerVariables, frameInterpolator, r, g, b, alpha, scale, objectHitOverlayEffect, z);
                }
            }
            else {
                frames[animationRunnerVariables.frame].draw(x, y, rotation, mirrored, null, animationRunnerVariables, frameInterpolator, r, g, b, alpha, scale, objectHitOverlayEffect, z);
            }
        }
		
        /// <summary>
        /// Returns whatever the runner reports, given the frames and the type read at load.
        /// </summary>
        public bool update(AnimationRunnerVariables animationRunnerVariables) {
            return animationRunnerVariables.update(frames, type);
        }
    }
}

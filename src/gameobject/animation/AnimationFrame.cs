/*
 * One keyframe of a jointed animation: its start time, an optional sound, and a root joint tree
 * holding the stored pose. A second tree, viewJoint, is a working copy. Each draw or emitter check
 * first resets it from rootJoint, then blends it toward the next keyframe, mirrors it, and draws
 * from it or asks it to emit, so every blend starts from the stored pose.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.util;
		
namespace com.alrania.engine.gameobject.animation
{
    public class AnimationFrame {
		
        public int time;
        /// <summary>
        /// Stays null when the frame has no sound, in which case playSound does nothing.
        /// </summary>
        public SoundAdapter sound;
        public int soundTime;
        public Joint rootJoint;
        public Joint viewJoint;
		
        public void load(Stream stream, AnimatedImageCollection imageCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection, SoundEffectCollection soundeffectCollection) {
            // Stream order: start time, sound file name, sound time, then the joint tree. The
            // sound name is skipped when it is null, empty or the text "null".
            time = stream.readInt();
            String soundFilename = stream.readString();
            if(soundFilename != null && !"".Equals(soundFilename) && !"null".Equals(soundFilename)) {
                this.sound = soundeffectCollection.get("sounds/" + soundFilename);
            }
            soundTime = stream.readInt();
            rootJoint = new Joint();
            viewJoint = new Joint();
            rootJoint.load(stream, AnimatedObject.nullJoint, imageCollection, gameObjectPropertiesCollection);
            // viewJoint is built as a copy of the whole tree, so set can later find every child by
            // id.
            viewJoint.copy(rootJoint, AnimatedObject.nullJoint);
        }
		
        public void checkEmitters(AnimationFrame destinationFrame, int overrideType, float x, float y, float rotation, V2 mirrored, int totalTime, GameObjectManager gameObjectManager, GameObject createdBy, FrameInterpolator frameInterpolator) {
            // Elapsed time since this keyframe's start. With this frame at 100, the next at 250
            // and totalTime at 160, the joint is 60 of 150 units toward the next pose.
            int timeSinceFrame = totalTime - time;
            set(viewJoint, rootJoint);
            if(destinationFrame != null) {
                int pair_difference = destinationFrame.time - time;
                frameInterpolator.animateJoint(viewJoint, rootJoint, destinationFrame.rootJoint, timeSinceFrame, pair_difference);
            }
            // Any mirror factor other than exactly 1.0 applies the mirror.
            if(mirrored.x != 1.0f) {
                viewJoint.mirrorX();
            }
            if(mirrored.y != 1.0f) {
                viewJoint.mirrorY();
            }
            viewJoint.emitterCheck(overrideType, x, y, rotation, timeSinceFrame, gameObjectManager, createdBy);
            
        }
		
        public void draw(float x, float y, float rotation, V2 mirrored, AnimationFrame destinationFrame, AnimationRunnerVariables variables, FrameInterpolator frameInterpolator, 
                float r, float g, float b, float alpha, V2 scale, bool objectHitOverlayEffect, float z) {
            // With no next frame the keyframe's own pose is drawn, mirrored like a blended one.
            set(viewJoint, rootJoint);
            if(destinationFrame != null) {
                int pair_difference = destinationFrame.time - time;
                int time_since_prev = variables.time - time;
                frameInterpolator.animateJoint(viewJoint, rootJoint, destinationFrame.rootJoint, time_since_prev, pair_difference);
            }
            if(mirrored.x != 1.0f) {
                viewJoint.mirrorX();
            }
            if(mirrored.y != 1.0f) {
                viewJoint.mirrorY();
            }
            viewJoint.draw(x, y, rotation, variables.time - time, r, g, b, alpha, scale, objectHitOverlayEffect, z);
        }
		
        /// <summary>
        /// Copies the position, rotation, image mirror flags, pivot and pivot rotation, plus each
        /// emitter, then recurses into children matched by id. A child with no match in the view
        /// tree is skipped, and fields not copied here keep their previous values.
        /// </summary>
        public void set(Joint viewJoint, Joint thisFrameJoint) {
            viewJoint.position.x = thisFrameJoint.position.x;
            viewJoint.position.y = thisFrameJoint.position.y;
            viewJoint.rotation = thisFrameJoint.rotation;
            viewJoint.imageMirrorX = thisFrameJoint.imageMirrorX;
            viewJoint.imageMirrorY = thisFrameJoint.imageMirrorY;
            viewJoint.imagePivotX = thisFrameJoint.imagePivotX;
            viewJoint.imagePivotY = thisFrameJoint.imagePivotY;
            viewJoint.imagePivotRotation = thisFrameJoint.imagePivotRotation;
            for(int i=0; i<thisFrameJoint.emitters.Length; i++) {
                viewJoint.emitters[i].set(thisFrameJoint.emitters[i]);
            }
            for(int i=0; i<thisFrameJoint.children.Length; i++) {
                Joint childJoint = viewJoint.getById(thisFrameJoint.children[i].id);
                if(childJoint != null) {
                    set(childJoint, thisFrameJoint.children[i]);
                }
            }
        }
		
        public void playSound() {
            if(this.sound != null) {
                this.sound.play(50, false);
            }
        }
    }
}

/*
 * Blends a joint tree between two keyframes into a view tree. animateJoint takes a progress weight
 * from the curve named by the source keyframe's joint and applies it to each numeric property. It
 * then recurses into the source's children, finding the matching joints by id in the destination
 * and view trees.
 */
using com.alrania.engine.gameobject.animation.interpolations;

namespace com.alrania.engine.gameobject.animation
{
	public class FrameInterpolator {
		
		private InterpolationCollection interpolationCollection;
		
		public FrameInterpolator (InterpolationCollection interpolationCollection) {
			this.interpolationCollection = interpolationCollection;			
		}
		
		public void animateJoint (Joint viewJoint, Joint thisFrameJoint, Joint destinationFrameJoint, int timeIntoFrame, int totalFrameTime) {
			
			// The curve comes from the starting keyframe, so each segment follows the
			// interpolation set on its first keyframe.
			float multiplier = interpolationCollection.interpolation(thisFrameJoint.interpolation).getMultiplier(timeIntoFrame, totalFrameTime);

			// Each value is the start plus the difference times the weight, so rotation 10 to 50
			// at weight 0.25 gives 20. Weights above 1 from the overshoot curves carry values past
			// the destination. Angles are blended as plain numbers, with no wrap at 360.
			viewJoint.rotation = thisFrameJoint.rotation + ((destinationFrameJoint.rotation - thisFrameJoint.rotation) * multiplier);
			viewJoint.imagePivotRotation = thisFrameJoint.imagePivotRotation + ((destinationFrameJoint.imagePivotRotation - thisFrameJoint.imagePivotRotation) * multiplier);
			viewJoint.offsetRotation = thisFrameJoint.offsetRotation + ((destinationFrameJoint.offsetRotation - thisFrameJoint.offsetRotation) * multiplier);
			viewJoint.imagePivotX = thisFrameJoint.imagePivotX + ((destinationFrameJoint.imagePivotX - thisFrameJoint.imagePivotX) * multiplier);
			viewJoint.imagePivotY = thisFrameJoint.imagePivotY + ((destinationFrameJoint.imagePivotY - thisFrameJoint.imagePivotY) * multiplier);
			viewJoint.position.x = thisFrameJoint.position.x + ((destinationFrameJoint.position.x - thisFrameJoint.position.x) * multiplier);
			viewJoint.position.y = thisFrameJoint.position.y + ((destinationFrameJoint.position.y - thisFrameJoint.position.y) * multiplier);
			viewJoint.scaleX = thisFrameJoint.scaleX + ((destinationFrameJoint.scaleX - thisFrameJoint.scaleX) * multiplier);
			viewJoint.scaleY = thisFrameJoint.scaleY + ((destinationFrameJoint.scaleY - thisFrameJoint.scaleY) * multiplier);
			viewJoint.alpha = thisFrameJoint.alpha + ((destinationFrameJoint.alpha - thisFrameJoint.alpha) * multiplier);
			viewJoint.priority = thisFrameJoint.priority + ((destinationFrameJoint.priority - thisFrameJoint.priority) * multiplier);
			// Mirror flags switch at the keyframe instead of blending.
			viewJoint.imageMirrorX = thisFrameJoint.imageMirrorX;
			viewJoint.imageMirrorY = thisFrameJoint.imageMirrorY;

			for (int i = 0; i < thisFrameJoint.children.Length; i++) {		
				Joint destinationFrameChild = destinationFrameJoint.getById(thisFrameJoint.children[i].id);
				Joint viewChild = viewJoint.getById(thisFrameJoint.children[i].id);
				// A child missing from either tree is skipped, and its view joint keeps its old
				// values.
				if (viewChild != null && destinationFrameChild != null) {					
					animateJoint(viewChild, thisFrameJoint.children[i], destinationFrameChild, timeIntoFrame, totalFrameTime);
				}
			}
		}
	}
}

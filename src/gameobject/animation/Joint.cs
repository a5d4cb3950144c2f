/*
 * A node in a skeletal animation tree. load and copy build the tree recursively, with each child
 * pointing back to its mother. draw and emitterCheck walk the tree from the root, accumulating
 * position and rotation so each joint is placed relative to its parent. Mirroring, id lookup,
 * joint counting and the priority helpers also recurse over the whole subtree. The priority
 * helpers let a caller read, shift, scale or flatten the depth range of all joints.
 */
using System;

using com.alrania.engine.adapters;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject.animation {
	public class Joint
	{
	
		public string id;
		public AnimatedImage image;
		public float imagePivotX, imagePivotY, imagePivotRotation;
		public V2 position;
		public float rotation;
		public bool shouldRotateImageWithRotation;
		public Joint mother;
		public Joint [] children;		
		public Emitter [] emitters;
		/// <summary>
		/// Depth of this joint's image; draw adds the object's z to it.
		/// </summary>
		public float priority;
		public float offsetRotation;
		/// <summary>
		/// Image mirror signs, 1 or -1, flipped by mirrorX and mirrorY.
		/// </summary>
		public int imageMirrorX = 1;
		public int imageMirrorY = 1;
		public float scaleX, scaleY;
		public float alpha = 1;
		public bool selected;
		public bool jointSelected;
		/// <summary>
		/// Index into InterpolationCollection, used when blending from this keyframe.
		/// </summary>
		public int interpolation;
		private V2 tmpVector = new V2();
		
		/// <summary>
		/// Reads this joint, then its emitters, then each child's full subtree in turn. The stream
		/// must hold them in exactly that depth-first order.
		/// </summary>
		public void load (Stream istream, Joint mother, AnimatedImageCollection imageCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection) {
			
			this.mother = mother;

			id = istream.readString();
			string imageId = istream.readString();			
			// The image ids "-" and "null" both select the collection's null image.
			if (!"-".Equals(imageId) && !"null".Equals(imageId)) {
				if (StaticHolder.StringFunctions.contains(imageId, "_a0")) {//means it's an animated-image
					image = imageCollection.getAnimation(imageId);
				} else {
					image = imageCollection.getImage(imageId);
				}
			} else {
				image = imageCollection.getNullImage();
			}
			
			imagePivotX = istream.readFloat();
			imagePivotY = istream.readFloat();
			imagePivotRotation = istream.readFloat();			
			position = new V2();
			position.x = istream.readFloat();
			position.y = istream.readFloat();
			offsetRotation = istream.readFloat();
			scaleX = istream.readFloat();
			scaleY = istream.readFloat();
			shouldRotateImageWithRotation = istream.readInt() == 1;			
			rotation = istream.readFloat();			
			priority = istream.readFloat();			
			imageMirrorX = istream.readInt();
			imageMirrorY = istream.readInt();
			alpha = istream.readFloat();
			interpolation = istream.readInt();

			int emittersNum = istream.readInt();
			emitters = new Emitter[emittersNum];
			for (int i = 0; i < emittersNum; i++) {
				emitters[i] = new Emitter();
				emitters[i].load(istream, gameObjectPropertiesCollection);
			}
						
			int childrenLength = istream.readInt();
			children = new Joint[childrenLength];
			for (int i = 0; i < childrenLength; i++) {
				Joint child = new Joint();
				child.load(istream, this, imageCollection, gameObjectPropertiesCollection);
				children[i] = child;
			}
		}		
		
		/// <summary>
		/// The joint's offset is rotated by the accumulated rotation plus offsetRotation and added
		/// to the parent's point. Children inherit rotation plus accRotation, but not
		/// offsetRotation or imagePivotRotation. Alpha and scale are multiplied by the object's
		/// values.
		/// </summary>
		public void draw (float accX, float accY, float accRotation, int frameTime, float r, float g, float b, float galpha, V2 scale, bool objectHitOverlayEffect, float z) 
		{									
			tmpVector.x = position.x;
			tmpVector.y = position.y;
			tmpVector.rotate(accRotation + offsetRotation);
			
			// The image turns with the joint only when this flag is set; otherwise it keeps just
			// its pivot rotation.
			if (shouldRotateImageWithRotation) {
				image.draw(accX + tmpVector.x,  accY + tmpVector.y, imagePivotX, imagePivotY, rotation + accRotation + imagePivotRotation, imageMirrorX, imageMirrorY, galpha * alpha, scaleX * scale.x, scaleY * scale.y, priority + z, frameTime, r, g, b, objectHitOverlayEffect);			
			} else {
				image.draw(accX + tmpVector.x,  accY + tmpVector.y, imagePivotX, imagePivotY, imagePivotRotation, imageMirrorX, imageMirrorY, galpha * alpha, scaleX * scale.x, scaleY * scale.y, priority + z, frameTime, r, g, b, objectHitOverlayEffect);
			}
			
			for (int i = 0; i < children.Length; i++) {
				children[i].draw(accX + tmpVector.x, accY + tmpVector.y, rotation + accRotation, frameTime, r, g, b, galpha, scale, objectHitOverlayEffect, z);	
			}
		}
		
		/// <summary>
		/// Deep copy: images, emitters and children get new instances, though the emitters still
		/// share their template GameObject.
		/// </summary>
		public void copy (Joint copy, Joint mother) {
			this.mother = mother;
			
			id = copy.id;			
			image = new AnimatedImage(copy.image);			
			imagePivotX = copy.imagePivotX;
			imagePivotY = copy.imagePivotY;
			imagePivotRotation = copy.imagePivotRotation;
			position = new V2();
			position.x = copy.position.x;
			position.y = copy.position.y;
			offsetRotation = copy.offsetRotation;
			scaleX = copy.scaleX;
			scaleY = copy.scaleY;
			shouldRotateImageWithRotation = copy.shouldRotateImageWithRotation;			
			rotation = copy.rotation;			
			priority = copy.priority;
			imageMirrorX = copy.imageMirrorX;
			imageMirrorY = copy.imageMirrorY;
			alpha = copy.alpha;
			interpolation = copy.interpolation;
			   
			int emittersLength = copy.emitters.Length;			
			emitters = new Emitter[emittersLength];
			for (int i = 0; i < emittersLength; i++) {
				emitters[i] = new Emitter();
				emitters[i].copy(copy.emitters[i]);
			}
			     
			int childrenLength = copy.children.Length;
			children = new Joint[childrenLength];
			for (int i = 0; i < childrenLength; i++) {
				children[i] = new Joint();
				children[i].copy(copy.children[i], this);
			}
		}
		
		/// <summary>
		/// Pre-order depth-first search from this joint. The first match wins, and null means no
		/// joint in the subtree has that id.
		/// </summary>
		public Joint getById (string searchId) {
			if (id.Equals(searchId)) {
				return this;
			}
			for (int i = 0; i < children.Length; i++) {
				Joint found;
				if ((found = children[i].getById(searchId)) != null) {
	        			return found;
	        	}
			}
			return null;
		}		
		
		/// <summary>
		/// Mirroring twice flips every sign back and leaves the subtree as it was.
		/// </summary>
		public void mirrorX () {
			rotation = -rotation;
			position.x = -position.x;
			imagePivotX = -imagePivotX;
			imagePivotRotation = -imagePivotRotation;
			imageMirrorX = -imageMirrorX;
			for (int j = 0; j < emitters.Length; j++) {
				emitters[j].mirrorX();
			}
			for (int i = 0; i < children.Length; i++) {
				children[i].mirrorX();
			}			
		}
		
		public void mirrorY () {
			rotation = -rotation;			
			position.y = -position.y;			
			imagePivotY = -imagePivotY;
			imagePivotRotation = -imagePivotRotation;
			imageMirrorY = -imageMirrorY;
			for (int j = 0; j < emitters.Length; j++) {
				emitters[j].mirrorY();
			}
			for (int i = 0; i < children.Length; i++) {	
				children[i].mirrorY();
			}
		}

		/// <summary>
		/// Pre-order count added to numJoints. Pass 0 to get the subtree size; a root with two leaf
		/// children returns 3.
		/// </summary>
		public int getNumberOfJoints (int numJoints) {
			numJoints++;
			for (int i = 0; i < children.Length; i++) {				
				numJoints = children[i].getNumberOfJoints(numJoints);
			}		
			return numJoints;
		}
		
		/// <summary>
		/// Places emitters the same way draw places images, so spawns line up with the drawn joint.
		/// Emitters get the image's direction, including imagePivotRotation, while children inherit
		/// only rotation plus accRotation.
		/// </summary>
		public void emitterCheck (int overrideType, float accX, float accY, float accRotation, int time, GameObjectManager gameObjectManager, GameObject createdBy) {
			tmpVector.x = position.x;
			tmpVector.y = position.y;
			tmpVector.rotate(accRotation + offsetRotation);
			
			for (int j = 0; j < emitters.Length; j++) {
				emitters[j].check(overrideType, accX + tmpVector.x, accY + tmpVector.y, (rotation + accRotation + imagePivotRotation), time, gameObjectManager, createdBy);
			}

			tmpVector.x = position.x;
			tmpVector.y = position.y;
			tmpVector.rotate(accRotation + offsetRotation);
			for (int i = 0; i < children.Length; i++) {
				children[i].emitterCheck(overrideType, accX + tmpVector.x, accY + tmpVector.y, (rotation + accRotation), time, gameObjectManager, createdBy);
			}
		}

		public float getSmallestZ () {
			float smallest = priority;

			for (int i = 0; i < children.Length; i++) {
				float check = children[i].getSmallestZ();
				if (check < smallest)
					smallest = check;
			}
			return smallest;
		}

		/// <summary>
		/// Dividing by zero gives infinity or NaN in float arithmetic rather than an exception.
		/// </summary>
		public void divZ (float z) {
			priority /= z;
			for (int i = 0; i < children.Length; i++) {
				children[i].divZ(z);
			}
		}

		/// <summary>
		/// With a smallest priority of -2 and a largest of 6, addToZ(2) followed by divZ(8) maps
		/// every priority into the range 0 to 1.
		/// </summary>
		public void addToZ (float z) {
			priority += z;
			for (int i = 0; i < children.Length; i++) {
				children[i].addToZ(z);
			}
		}

		public void setZ (float z) {
			priority = z;

			for (int i = 0; i < children.Length; i++) {
				children[i].setZ(z);
			}
		}

		public float getLargestZ () {
			float largest = priority;

			for (int i = 0; i < children.Length; i++) {
				float check = children[i].getLargestZ();
				if (check > largest)
					largest = check;
			}
			return largest;
		}
	}
}

/*
 * Tests two game objects' rotated rectangular collision areas for overlap. Each area is a box
 * offset from its object's position and turned with the object's rotation. check expresses both
 * boxes in one object's frame, compares axis-aligned extents, then repeats in the other object's
 * frame. The boxes collide only when both comparisons overlap.
 */
using com.alrania.engine.gameobject;

namespace com.alrania.engine.util
{
	public class CollisionArea
	{
		public bool active;
		public V2 pos;
		public V2 size;
		
		public CollisionArea ()
		{
			pos = new V2();
			size = new V2();
		}
		
		/// <summary>
		/// Copies position and size values into this area's own vectors.
		/// </summary>
		public void init (CollisionArea collisionArea) {
			pos.init(collisionArea.pos);
			size.init(collisionArea.size);
		}
		
		/// <summary>
		/// Scratch corner sets shared by every CollisionArea, so each check call overwrites them.
		/// </summary>
		public static CollisionAreaPoints tmp1 = new CollisionAreaPoints();
		public static CollisionAreaPoints tmp2 = new CollisionAreaPoints();
		
		/// <summary>
		/// First pass: o0's box stays unrotated at o0's position. o1's box is rotated, placed in
		/// the world, moved relative to o0, turned by o0's negative rotation and moved back, which
		/// puts it in o0's frame.
		/// </summary>
		public bool check (GameObject o0, GameObject o1, CollisionArea ca1, V2 camera) {
			if (!active || !ca1.active) {
				return false;
			}
			
			tmp1.set(pos, size);
			tmp1.addPos(o0.position);
			
			tmp2.set(ca1.pos, ca1.size);
			tmp2.rotate(o1.rotation);
			tmp2.addPos(o1.position);
			tmp2.subPos(o0.position);
			tmp2.rotate(-o0.rotation);
			tmp2.addPos(o0.position);

			tmp1.createExtremes();
			tmp2.createExtremes();
			
			bool isCollision = tmp1.overlaps(tmp2);
			// An extent gap along o0's axes is enough to rule out contact, so the second pass is
			// skipped.
			if (!isCollision) {return false;}
			
			// Second pass mirrors the first in o1's frame. The two passes together test each box's
			// own two axes.
			tmp1.set(pos, size);
			tmp1.rotate(o0.rotation);
			tmp1.addPos(o0.position);
			
			tmp2.set(ca1.pos, ca1.size);
			tmp2.addPos(o1.position);
			tmp1.subPos(o1.position);
			tmp1.rotate(-o1.rotation);
			tmp1.addPos(o1.position);
			
			tmp1.createExtremes();
			tmp2.createExtremes();
			
			return tmp1.overlaps(tmp2);
		}

		public float getPosX()
		{
			return pos.x;
		}

		public float getPosY()
		{
			return pos.y;
		}
	}
}

/*
 * Stores the four corners of a rectangle and their extremes so that boxes can be translated,
 * rotated and tested for extent overlap. The usual order is set, then any addPos, subPos and
 * rotate calls, then createExtremes before overlaps.
 */
using com.alrania.engine.gameobject;

namespace com.alrania.engine.util
{
	public class CollisionAreaPoints
	{
		public V2 p0 = new V2();
		public V2 p1 = new V2();
		public V2 p2 = new V2();
		public V2 p3 = new V2();
		
		public float ey0;
		public float ey1;
		public float ex0;
		public float ex1;
		
		/// <summary>
		/// Corners of a box centred on pos. Example: pos (10,0) and size (4,2) give p0 (8,-1), p1
		/// (12,-1), p2 (8,1) and p3 (12,1).
		/// </summary>
		public void set(V2 pos, V2 size) {
			p0.x = pos.x - size.x / 2;
			p0.y = pos.y - size.y / 2;
			p1.x = pos.x + size.x / 2;
			p1.y = pos.y - size.y / 2;
			
			p2.x = pos.x - size.x / 2;
			p2.y = pos.y + size.y / 2;
			p3.x = pos.x + size.x / 2;
			p3.y = pos.y + size.y / 2;
		}
		
		public void addPos (V2 position) {
			p0.add(position);
			p1.add(position);
			p2.add(position);
			p3.add(position);
		}
		
		public void subPos (V2 position) {
			p0.sub(position);
			p1.sub(position);
			p2.sub(position);
			p3.sub(position);
		}
		
		/// <summary>
		/// Rotates every corner about the origin, so callers subtract a pivot first and add it back
		/// afterwards.
		/// </summary>
		public void rotate (float angle) {
			p0.rotate(angle);
			p1.rotate(angle);
			p2.rotate(angle);
			p3.rotate(angle);
		}
		
		/// <summary>
		/// Seeding with ±99999 means the extremes are only correct while every corner coordinate
		/// lies within that range.
		/// </summary>
		public void createExtremes() {
			ey0 = 99999f;
			ey1 = -99999f;
			
			ex0 = 99999f;
			ex1 = -99999f;
			
			ey0 = lower(p0.y, ey0);
			ey0 = lower(p1.y, ey0);
			ey0 = lower(p2.y, ey0);
			ey0 = lower(p3.y, ey0);
			
			ey1 = higher(p0.y, ey1);
			ey1 = higher(p1.y, ey1);
			ey1 = higher(p2.y, ey1);
			ey1 = higher(p3.y, ey1);
			
			ex0 = lower(p0.x, ex0);
			ex0 = lower(p1.x, ex0);
			ex0 = lower(p2.x, ex0);
			ex0 = lower(p3.x, ex0);
			
			ex1 = higher(p0.x, ex1);
			ex1 = higher(p1.x, ex1);
			ex1 = higher(p2.x, ex1);
			ex1 = higher(p3.x, ex1);
		}
		
		private float lower(float v0, float v1) {
			if (v0 < v1) {return v0;}
			return v1;
		}
		
		private float higher(float v0, float v1) {
			if (v0 > v1) {return v0;}
			return v1;
		}
		
		/// <summary>
		/// Uses strict comparisons, so boxes that merely touch count as overlapping. Example: ey1 5
		/// and ca.ey0 5 is not rejected.
		/// </summary>
		public bool overlaps(CollisionAreaPoints ca) {
			if (ey1 < ca.ey0) {return false;}
			if (ca.ey1 < ey0) {return false;}
			if (ex1 < ca.ex0) {return false;}
			if (ca.ex1 < ex0) {return false;}

			return true;
		}
		
		/// <summary>
		/// Extremes as text, in the order ey0, ey1, ex0, ex1.
		/// </summary>
		public string extstr () {
			return ey0 + " " + ey1 + " " + ex0 + " " + ex1; 
		}
	}
}

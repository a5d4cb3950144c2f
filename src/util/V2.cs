/*
 * Mutable 2D float vector whose operations change it in place. set stores the difference of two
 * vectors, and rotate turns it about the origin.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.util
{
	public class V2
	{
		public float x;
		public float y;
		
		/// <summary>
		/// Double scratch for rotate, so that both new coordinates are computed from the old x and
		/// y before either is written.
		/// </summary>
		private double vx;
		private double vy;
		
		public V2() {
		}
		
		public V2(int i, int j) {
			x = i;
			y = j;
		}

		public void init(V2 v2) {
			x = v2.x;
			y = v2.y;
		}

		public void rotate (float angle) {
			vx = x * StaticHolder.Math.cos(angle) - y * StaticHolder.Math.sin(angle);
			vy = y * StaticHolder.Math.cos(angle) + x * StaticHolder.Math.sin(angle);
			x = (float) vx;
			y = (float) vy;
		}

		public void add(V2 v) {
			x += v.x;
			y += v.y;
		}

		/// <summary>
		/// Componentwise scale: mirrored (-1,1) flips x only.
		/// </summary>
		public void mirror(V2 mirrored)
		{
			x *= mirrored.x;
			y *= mirrored.y;
		}

		/// <summary>
		/// Stores v1 minus v2, for example (5,2) and (1,1) give (4,1).
		/// </summary>
		public void set(V2 v1, V2 v2) {
			x = v1.x - v2.x;
			y = v1.y - v2.y;
		}

		public float getAngle()
		{
			return StaticHolder.Math.atan2(x, y);
		}

		public float size()
		{
			return StaticHolder.Math.squareRootOf(x*x + y*y);
		}

		public void sub(V2 v)
		{
			x -= v.x;
			y -= v.y;
		}
	}
}

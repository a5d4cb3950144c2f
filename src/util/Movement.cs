/*
 * Stores a heading angle and a speed and advances a position by one step along them.
 */
namespace com.alrania.engine.util
{
	public class Movement
	{
		private V2 tmpV = new V2();
		
		public float angle;
		public float speed;
		
		public Movement ()
		{
		}
		
		public void init (Movement movement) {
			angle = movement.angle;
			speed = movement.speed;
		}
	
		public void move (V2 position) {
			// The step starts as (-speed, 0) and is rotated by angle, so at angle 0 and speed 3
			// the position moves by -3 in x.
			tmpV.x = -speed;
			tmpV.y = 0;
			tmpV.rotate(angle);
			
			position.add(tmpV);
		}
	}
}

/*
 * Loads one game object definition from the stream "gameobjects/" plus its name and keeps it in
 * public fields. Values are read in a fixed order that must match the file layout: a skipped
 * string, an image name, thirteen ints, two float pairs, two script names, an impact action and a
 * counted list of collision areas. Scripts are looked up by name in the script collection. The
 * image name is registered with the animated object collection only after all reads are done.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {

    public class GameObjectProperties {
        public AnimatedObject animatedObject;
        public int type;

        public Script defaultScript;
        public Script deadScript;

        public bool gravity;
        public int impactAction;
        public bool elevator;
        public bool autoClip;
        public bool bkgCollisionActive;
        public int energy;
        public int score;
        public int collidesWith;

        public int spriteCollisionType;
        public V2 spriteCollisionPos;
        public V2 spriteCollisionSize;

        public int idleAnimation;
        public int jumpAnimation;
        public int fallAnimation;
        public int deadAnimation;

        public CollisionArea[] collisionAreas;
        public string name;

        /// <summary>
        /// Both vectors are created here because load writes into their x and y fields rather than
        /// replacing them.
        /// </summary>
        public GameObjectProperties() {
            spriteCollisionPos = new V2();
            spriteCollisionSize = new V2();
        }

        public void load(Resources resources, string goName, AnimatedObjectCollection animatedObjectCollection, AnimatedImageCollection imageCollection, ScriptCollection scriptCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection) {
            Stream s = resources.startStream("gameobjects/" + goName);
            name = goName;
            // This first string is read and thrown away, but it must still be consumed so that
            // every later read stays aligned.
            s.readString();
            // The image name is kept until the end of the load. Type is stored one lower than the
            // file value, so 1 in the file becomes 0. Each flag is true only when its int is
            // exactly 1.
            string image = s.readString();

            //	1	Type	int
            type = s.readInt() - 1;

            //	2	Gravity	int
            gravity = s.readInt() == 1;

            //	3	jumpAnimation	int
            jumpAnimation = s.readInt();

            //	4	fallAnimation	int
            fallAnimation = s.readInt();

            //	5	idleAnimation	int
            idleAnimation = s.readInt();

            //	6	deadAnimation	int
            deadAnimation = s.readInt();

            //	7	elevator	int
            elevator = s.readInt() == 1;

            //	8	autoClip	int
            autoClip = s.readInt() == 1;

            //	9	bkgCollisionActive	int
            bkgCollisionActive = (s.readInt() == 1);

            //	10	energy	int
            energy = s.readInt();

            //	11	score	int
            score = s.readInt();

            //	12	spriteCollisionType	int
            spriteCollisionType = s.readInt();

            //  13  collidesWith    int
            collidesWith = s.readInt();

            //	14	spriteCollisionPos	Vec2<float>
            spriteCollisionPos.x = s.readFloat();
            spriteCollisionPos.y = s.readFloat();

            //	15	spriteCollisionSize	Vec2<float>
            spriteCollisionSize.x = s.readFloat();
            spriteCollisionSize.y = s.readFloat();

            //	17	defaultScript	string
            defaultScript = scriptCollection.get(s.readString());

            //	18	deadScript	string
            deadScript = scriptCollection.get(s.readString());

            // 19 impact action int
            impactAction = s.readInt();

            //	20	number of collision areas	int	
            int numCollisionAreas = s.readInt();
            // A count of zero gives an empty array. A negative count makes the array allocation
            // throw.
            collisionAreas = new CollisionArea[numCollisionAreas];

            //	21	entire below data structure is repeated to form this array	
            for (int i = 0; i < numCollisionAreas; i++) {
                // Each area takes five values in order: an active flag (true only for 1), x, y,
                // width and height.
                collisionAreas[i] = new CollisionArea();
                //	1	active	int
                collisionAreas[i].active = s.readInt() == 1;
                //	2	x	float
                collisionAreas[i].pos.x = s.readFloat();
                //	3	y	float
                collisionAreas[i].pos.y = s.readFloat();
                //	4	width	float
                collisionAreas[i].size.x = s.readFloat();
                //	5	height	float
                collisionAreas[i].size.y = s.readFloat();
            }

            // Done after the last stream read, so this call does not disturb the read order.
            animatedObject = animatedObjectCollection.add(image);

            s.close();
        }
    }

}

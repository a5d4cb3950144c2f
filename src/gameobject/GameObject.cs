/*
 * Holds the state of one game object and reuses instances. create allocates the sub-objects once,
 * setProperties fills a template from loaded properties, and init copies a template and a script
 * into a live instance, resetting per-spawn flags. clear deactivates the object and zeroes its
 * motion so it can be initialised again. draw hands position, colour, mirroring and the one-shot
 * hit flag to the animated object.
 */
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {
	public class GameObject {		
		
		/// <summary>
		/// Start value of autoClipCounter, reset on every init.
		/// </summary>
		private const int TIME_BEFORE_CLIPPING_GETS_ACTIVE = 120;
		/// <summary>
		/// Fixed length of the children array allocated in create.
		/// </summary>
		private const int MAX_CHILDREN = 10;
		/// <summary>
		/// The hero's animation when it is added: the idle stand.
		/// </summary>
		public const int ANIMATION_MAIN_CHARACTER = 4;
		
		public int objectType;
		public bool active;
		public V2 position;			
		public float z;
		public V2 size;
		public V2 scale;
		public float rotation;
		public Movement movement;
		public int energy;
		public int score;
		public bool collisionActive;
		public int collisionWith;
		public CollisionArea [] collisionAreas;
		public V2 mirrored;
		public bool autoClip;
		public float autoClipPadding;		
		public GravityRunner gravityRunner;
		public GameObject parent;
		public GameObject [] children;		
		public RelativeType relative;
		public Aim aim;		
		public ScriptHolder scriptHolder;
		public AnimatedObject animatedObject;
		public AnimationRunnerVariables animationRunnerVariables;
		public int autoClipCounter;
		public bool dead;
		/// <summary>
		/// Passed to drawing as the hit overlay flag and reset to false by draw, so it lasts only
		/// until the next draw.
		/// </summary>
		public bool hit;
		public GameObject lastHitBy;
		public int deadAnimation;
		public Script deadScript;		
		public string propertiesName;
		public float alpha;
		public float r;
		public float g;
		public float b;
		public bool collisionStandable;
		public bool standingOnElevator;
		public GameObject elevatorObject;
		public int extraInteger;
		
		/// <summary>
		/// Scratch vector returned by getCollisionPosition and reused on each call.
		/// </summary>
		private V2 tmpColPos = new V2();
		
		public GameObject () {
			scriptHolder = new ScriptHolder();
			create();
		}	
		
		/// <summary>
		/// Uses the given ScriptHolder instead of allocating one, so the holder is shared with the
		/// caller.
		/// </summary>
		public GameObject (ScriptHolder scriptHolder) {
			this.scriptHolder = scriptHolder;
			create();
		}	
	
		/// <summary>
		/// Every vector and helper is allocated here once. init and clear later write into them
		/// rather than replace them, so references to them stay valid.
		/// </summary>
		public void create () {
			mirrored = new V2();
			mirrored.x = 1;
			mirrored.y = 1;
			position = new V2 ();
			size = new V2 ();
			scale = new V2 (1, 1);
			movement = new Movement ();
			relative = new RelativeType ();
			aim = new Aim ();
			gravityRunner = new GravityRunner();
			children = new GameObject[MAX_CHILDREN];
			animationRunnerVariables = new AnimationRunnerVariables();
		}
		
		public void setProperties (GameObjectProperties properties) {	
			objectType = properties.type;
			autoClip = properties.autoClip;		
			propertiesName = properties.name;
			energy = properties.energy;
			score = properties.score;
			collisionWith = properties.collidesWith;
			// Collision is switched on only for sprite collision type 3.
			collisionActive = properties.spriteCollisionType == 3;
			collisionAreas = properties.collisionAreas;
			collisionStandable = properties.elevator;
			gravityRunner.active = properties.gravity;
			gravityRunner.fallAnimation = properties.fallAnimation;
			gravityRunner.idleAnimation = properties.idleAnimation;
			gravityRunner.jumpAnimation = properties.jumpAnimation;
			deadAnimation = properties.deadAnimation;
			deadScript = properties.deadScript;
			animatedObject = properties.animatedObject;
			gravityRunner.impactAction = properties.impactAction;
		}
		
		/// <summary>
		/// Vectors are copied by value through their init methods, while collisionAreas,
		/// animatedObject and deadScript stay shared references with the template. hit and dead
		/// reset to false, and colour and alpha reset to 1. The animation state is cleared and then
		/// given the template's animation index, so frame and time restart.
		/// </summary>
		public void init (GameObject obj, Script script) {
			active = true;
			dead = false;
			hit = false;
			objectType = obj.objectType;
			propertiesName = obj.propertiesName;
			energy = obj.energy;
			score = obj.score;
			autoClipCounter = TIME_BEFORE_CLIPPING_GETS_ACTIVE;
			autoClip = obj.autoClip;
			autoClipPadding = obj.autoClipPadding;
			mirrored.x = obj.mirrored.x;
			mirrored.y = obj.mirrored.y;
			position.init (obj.position);
			z = obj.z;
			size.init (obj.size);
			scale.init (obj.scale);
			animatedObject = obj.animatedObject;			
            rotation = obj.rotation;
			movement.init (obj.movement);
			relative.init (obj.relative);
			aim.init (obj.aim);						
			scriptHolder.init (script);
			animationRunnerVariables.clear();
			animationRunnerVariables.animation = obj.animationRunnerVariables.animation;
			collisionActive = obj.collisionActive;
			collisionAreas = obj.collisionAreas;
			collisionWith = obj.collisionWith;
			collisionStandable = obj.collisionStandable;
			deadAnimation = obj.deadAnimation;
			deadScript = obj.deadScript;
			gravityRunner.init (obj.gravityRunner, this);
			standingOnElevator = false;
			extraInteger = obj.extraInteger;	
			r = 1;
			g = 1;
			b = 1;
			alpha = 1;
		}
	
		/// <summary>
		/// Only motion, placement, aim, mirroring and gravity are reset. Other fields keep their
		/// values until the next init overwrites them.
		/// </summary>
		public void clear () {
			active = false;
			rotation = 0;
			movement.angle = 0;															
			movement.speed = 0;		
			position.x = 0;			
			position.y = 0;
			z = 0;			
			aim.active = false;	
			aim.speed = 0;			
			mirrored.x = 1;
			mirrored.y = 1;
			gravityRunner.active = false;			
		}

		public void setAnimatedObject (AnimatedObject animatedObject) {
			this.animatedObject = animatedObject;				
		}
		
		public void draw (FrameInterpolator frameInterpolator, V2 cameraPosition, float z) {
		    // WORLD objects are shifted by the camera position. Any other relative type is drawn
		    // at its raw position.
		    if (relative.value == RelativeType.WORLD) {
			 	animatedObject.draw(position.x - cameraPosition.x, position.y - cameraPosition.y, rotation, scale, animationRunnerVariables, mirrored, frameInterpolator, r, g, b, alpha, hit, z + this.z);		
			} else {
				animatedObject.draw(position.x, position.y, rotation, scale, animationRunnerVariables, mirrored, frameInterpolator, r, g, b, alpha, hit, z + this.z);		
			}
			hit = false;
		}
		
		public void setPositionAndDirection (GameObject gameObject) {
			position.x = gameObject.position.x;
			position.y = gameObject.position.y;
			movement.angle = gameObject.movement.angle;
			movement.speed = gameObject.movement.speed;
		}
		
		public void setAim (int targetType, int type, float speed, RunningGameObjectCollection targetGameObjects, int objectNumber) {
			aim.init (targetType, type, speed, targetGameObjects, objectNumber);
		}
		
		/// <summary>
		/// Indexes collisionAreas by the current animation, so there must be an entry for every
		/// animation index. Returns null when that area is inactive; otherwise it adds the area's
		/// position to the object's, so (4, -2) at (100, 50) gives (104, 48). The vector is reused,
		/// so callers must copy it before calling again.
		/// </summary>
		public V2 getCollisionPosition () {
			if (!collisionAreas[animationRunnerVariables.animation].active)
				return null;
			
			tmpColPos.x = collisionAreas[animationRunnerVariables.animation].getPosX() + position.x;
			tmpColPos.y = collisionAreas[animationRunnerVariables.animation].getPosY() + position.y;
			return tmpColPos;
		}
	}
}

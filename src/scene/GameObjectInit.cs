/*
 * Holds the spawn description of one object placed in a scene: its resolved properties and script,
 * start position, mirroring, motion values, and the settings that decide when it spawns.
 * Scene.load fills every field, and activated marks an entry already spawned so Scene.update does
 * not spawn it again until Scene.reset.
 */
using System;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.engine.scene
{
    public class GameObjectInit
    {
        public const int CAMERA_POS = 0;
        public const int TIME = 1;
        public const int EVENT = 2;
        public const int EVENT_TO_CAMERA_POS = 3;

        /// <summary>
        /// Bit flags combined with OR in activationCameraSide; the default below sets all four,
        /// value 15.
        /// </summary>
        public const int LEFT = 1; //0x1
        public const int RIGHT = 2;
        public const int UP = 4;
        public const int DOWN = 8;

        public bool activated;

        public GameObjectProperties gameObjectProperties;
        public Script script;

        public V2 startPosition = new V2();
        public String gameObjectFilename;
        public String scriptFilename;
        public bool mirroredX;
        public bool mirroredY;
        public int animation;
        public bool relativeToScreen;

        public float direction;
        public float speed;
        public float rotation;


        public int activationType;
        public int activationTime;
        public int extraInteger;

        public float activationPadding = 32;
        public int activationCameraSide = LEFT | RIGHT | UP | DOWN;

    }
}

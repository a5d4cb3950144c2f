/*
 * Loads a scene file into camera settings, a background map and tileset, layer properties and a
 * list of object spawn entries, then spawns those objects as the camera comes near them. load must
 * run first, because update, reset and getMap rely on the entries and the map index it sets. Each
 * update tests every entry not yet spawned against a margin around the camera and hands each one
 * that qualifies to the GameObjectManager. One GameObject field serves as the template for every
 * spawn. reset clears the spawned flags so the whole list can spawn again.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.script;
using com.alrania.engine.script.util;
using com.alrania.engine.util;

namespace com.alrania.engine.scene
{
    public class Scene
    {
        private BackgroundMapCollection background;
        private GameObjectInit[] gameObjectInits;
        private AdapterCollection adapterCollection;
        private AnimatedObjectCollection animatedObjects;
        private GameObjectPropertiesCollection gameObjectPropertiesCollection;
        private ScriptCollection scriptCollection;
        /// <summary>
        /// Read from the scene file and added to each entry's padding, both for the activation
        /// margin and for the spawned object's autoClipPadding.
        /// </summary>
        private int cameraMaxSpeed;
        public GlobalEvents globalEvents;
        private int mapIndex;
        private int tileSetIndex;

        /// <summary>
        /// Single instance, overwritten and passed to manager.addObject on every spawn.
        /// </summary>
        private GameObject go = new GameObject();
        private V2 cameraPos = new V2();
        private V2 cameraSize = new V2();
        /// <summary>
        /// Scratch rectangle for isTimeToActivate, recomputed for each entry tested.
        /// </summary>
        private V2 tmpCameraPos = new V2();
        private V2 tmpCameraSize = new V2();

        public Scene(AdapterCollection adapterCollection, BackgroundMapCollection background, AnimatedObjectCollection animatedObjects, GameObjectPropertiesCollection gameObjectPropertiesCollection, ScriptCollection scriptCollection, GlobalEvents globalEvents)
        {
            this.adapterCollection = adapterCollection;
            this.background = background;
            this.animatedObjects = animatedObjects;
            this.gameObjectPropertiesCollection = gameObjectPropertiesCollection;
            this.scriptCollection = scriptCollection;
            this.globalEvents = globalEvents;
        }


        public void load(String filename)
        {
            // The read order below is the file format: fields follow one another with no tags, so
            // no read can be reordered or skipped without misreading everything after it.
            Stream ins = adapterCollection.getResources().startStream(filename);

            String mapName = ins.readString();
            String tileSetName = ins.readString();

            cameraPos.x = ins.readInt();
            cameraPos.y = ins.readInt();
            cameraSize.x = ins.readInt();
            cameraSize.y = ins.readInt();
            // A string stored between camera size and camera max speed is read and discarded to
            // keep the stream aligned.
            ins.readString();
            cameraMaxSpeed = ins.readInt();
            // Both names get a maps/ prefix; the returned indexes are kept for getMap and
            // getTileSetIndex.
            mapIndex = background.addMap("maps/" + mapName);
            tileSetIndex = background.addTileset("maps/" + tileSetName);

            int numLayers = ins.readInt();
            LayerProperties[] layerProperties = new LayerProperties[numLayers];
            background.getMap(mapIndex).setlayerProperties(layerProperties);
            for (int i = 0; i < numLayers; i++)
            {
                layerProperties[i] = new LayerProperties();
                layerProperties[i].z = ins.readFloat();
                layerProperties[i].positionMultiplicator = ins.readFloat();
            }

            int numObjects = ins.readInt();
            gameObjectInits = new GameObjectInit[numObjects];
            for (int i = 0; i < numObjects; i++)
            {
                int type = ins.readInt();

                GameObjectProperties properties;
                GameObjectInit init = new GameObjectInit();
                String propertiesName = ins.readString();
                // Type 1 builds non-interactive properties around an animation; other types load a
                // shared properties file.
                if (type == 1)
                {
                    properties = new GameObjectProperties();
                    properties.type = GameObjectManager.NON_INTERACTIVE;
                    properties.animatedObject = animatedObjects.add(propertiesName);
                }
                else
                {
                    properties = gameObjectPropertiesCollection.add(propertiesName);
                    // Only entries loaded from a properties file record gameObjectFilename; type 1
                    // entries leave it null.
                    init.gameObjectFilename = propertiesName;
                }
                properties.name = propertiesName;
                init.gameObjectProperties = properties;
                // Flags are stored as ints, and only 1 counts as true, so any other value, 2 for
                // example, reads as false.
                init.mirroredX = ins.readInt() == 1;
                init.mirroredY = ins.readInt() == 1;
                init.scriptFilename = ins.readString();
                // Scripts come from the shared ScriptCollection, so entries naming the same file
                // share one Script, and placeholder names get its empty null script.
                init.script = scriptCollection.get(init.scriptFilename);
                init.startPosition.x = ins.readFloat();
                init.startPosition.y = ins.readFloat();
                init.activationType = ins.readInt();
                init.activationTime = ins.readInt();
                init.activationPadding = ins.readFloat();
                init.activationCameraSide = ins.readInt();
                init.direction = ins.readFloat();
                init.speed = ins.readFloat();
                init.rotation = ins.readFloat();
                init.animation = ins.readInt();
                init.relativeToScreen = ins.readInt() == 1;
                init.extraInteger = ins.readInt();
                gameObjectInits[i] = init;
            }

            ins.close();
        }

        public void setCameraPos(float x, float y)
        {
            cameraPos.x = x;
            cameraPos.y = y;
        }

        public void update(GameObjectManager manager, int time)
        {
            for (int i = 0; i < gameObjectInits.Length; i++)
            {
                // An entry spawns at most once and stays activated until reset clears it.
                if (!gameObjectInits[i].activated)
                {
                    if (isTimeToActivate(time, gameObjectInits[i]))
                    {
                        gameObjectInits[i].activated = true;
                        addGameObjectToWorld(gameObjectInits[i], manager);
                    }
                }
            }
        }

        private bool isTimeToActivate(int time, GameObjectInit goi)
        {
            // The margin is activationPadding plus cameraMaxSpeed on every side. Example: camera x
            // 100, width 320, activationPadding 32, cameraMaxSpeed 4 gives padding 36 and an x
            // range of 64 to 456, both exclusive.
            float padding = goi.activationPadding + cameraMaxSpeed;
            tmpCameraPos.x = cameraPos.x - padding;
            tmpCameraPos.y = cameraPos.y - padding;
            tmpCameraSize.x = cameraSize.x + padding * 2;
            tmpCameraSize.y = cameraSize.y + padding * 2;

            // Comparisons are strict, so a start exactly on the expanded edge, x 64 in the
            // example, counts as outside and does not spawn.
            if (goi.startPosition.x > tmpCameraPos.x && goi.startPosition.x < tmpCameraPos.x + tmpCameraSize.x && goi.startPosition.y > tmpCameraPos.y && goi.startPosition.y < tmpCameraPos.y + tmpCameraSize.y)
            {
                // Inside camera space
                if ((goi.activationCameraSide & GameObjectInit.LEFT) != 0 && goi.startPosition.x + goi.activationPadding <= cameraPos.x) return true;
                // Each enabled side spawns only when the start lies beyond that camera edge by at
                // least activationPadding, leaving a band cameraMaxSpeed wide; in the example the
                // left band is x above 64 up to 68. A start inside the visible camera rectangle
                // passes no test and gives false. A camera moving toward the entry in steps no
                // larger than cameraMaxSpeed lands in the band at least once.
                if ((goi.activationCameraSide & GameObjectInit.RIGHT) != 0 && goi.startPosition.x - goi.activationPadding >= cameraPos.x + cameraSize.x) return true;
                if ((goi.activationCameraSide & GameObjectInit.UP) != 0 && goi.startPosition.y + goi.activationPadding <= cameraPos.y) return true;
                if ((goi.activationCameraSide & GameObjectInit.DOWN) != 0 && goi.startPosition.y - goi.activationPadding >= cameraPos.y + cameraSize.y) return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the entry and its properties onto the shared go template; each field set here is
        /// overwritten on every call, so none of these keeps a value from the previous spawn.
        /// </summary>
        private void addGameObjectToWorld(GameObjectInit gameObjectInit, GameObjectManager manager)
        {
            int type = gameObjectInit.gameObjectProperties.type;
            go.relative.value = RelativeType.WORLD;
            go.position.x = gameObjectInit.startPosition.x;
            go.position.y = gameObjectInit.startPosition.y;

            // Screen-relative entries become offsets from the camera at spawn time: start (500,
            // 120) with camera (400, 0) gives position (100, 120).
            if (gameObjectInit.relativeToScreen)
            {
                go.relative.value = RelativeType.SCREEN;
                go.position.x = gameObjectInit.startPosition.x - cameraPos.x;
                go.position.y = gameObjectInit.startPosition.y - cameraPos.y;
            }

            go.gravityRunner.active = gameObjectInit.gameObjectProperties.gravity;
            go.gravityRunner.fallAnimation = gameObjectInit.gameObjectProperties.fallAnimation;
            go.gravityRunner.idleAnimation = gameObjectInit.gameObjectProperties.idleAnimation;
            go.gravityRunner.jumpAnimation = gameObjectInit.gameObjectProperties.jumpAnimation;
            go.gravityRunner.impactAction = gameObjectInit.gameObjectProperties.impactAction;
            go.deadAnimation = gameObjectInit.gameObjectProperties.deadAnimation;
            go.deadScript = gameObjectInit.gameObjectProperties.deadScript;

            go.setAnimatedObject(gameObjectInit.gameObjectProperties.animatedObject);
            go.propertiesName = gameObjectInit.gameObjectProperties.name;
            go.objectType = gameObjectInit.gameObjectProperties.type;
            // Mirroring becomes a sign factor: -1 when mirrored, 1 otherwise.
            go.mirrored.x = gameObjectInit.mirroredX ? -1 : 1;
            go.mirrored.y = gameObjectInit.mirroredY ? -1 : 1;
            go.energy = gameObjectInit.gameObjectProperties.energy;
            go.score = gameObjectInit.gameObjectProperties.score;
            // Collision is switched on only when spriteCollisionType is exactly 3.
            go.collisionActive = gameObjectInit.gameObjectProperties.spriteCollisionType == 3;
            go.collisionAreas = gameObjectInit.gameObjectProperties.collisionAreas;
            go.collisionWith = gameObjectInit.gameObjectProperties.collidesWith;
            go.collisionStandable = gameObjectInit.gameObjectProperties.elevator;

            go.movement.speed = gameObjectInit.speed;
            go.movement.angle = gameObjectInit.direction;
            go.rotation = gameObjectInit.rotation;
            // Scale is forced back to 1 on each spawn because go is reused.
            go.scale.x = 1;
            go.scale.y = 1;

            go.autoClip = gameObjectInit.gameObjectProperties.autoClip;
            // The same margin as activation, padding plus cameraMaxSpeed, so the clip distance
            // equals the spawn distance.
            go.autoClipPadding = gameObjectInit.activationPadding + cameraMaxSpeed;

            go.extraInteger = gameObjectInit.extraInteger;
            // The type comes from the properties, so a type 1 entry is added as NON_INTERACTIVE.
            manager.addObject(type, go, gameObjectInit.script);
        }

        /// <summary>
        /// Returns the scene's own V2 rather than a copy, so a caller that changes its fields moves
        /// the scene's camera.
        /// </summary>
        public V2 getCameraPosition()
        {
            return cameraPos;
        }
        public V2 getCameraSize()
        {
            return cameraSize;
        }

        /// <summary>
        /// Clears every spawned flag so each entry can spawn again on later updates, then resets
        /// the shared global events.
        /// </summary>
        public void reset()
        {
            for (int i = 0; i < gameObjectInits.Length; i++)
            {
                gameObjectInits[i].activated = false;
            }
            globalEvents.reset();
        }
        /// <summary>
        /// Uses the map index recorded by load.
        /// </summary>
        public Map getMap()
        {
            return background.getMap(mapIndex);
        }

        public int getTileSetIndex()
        {
            return tileSetIndex;
        }
    }
}

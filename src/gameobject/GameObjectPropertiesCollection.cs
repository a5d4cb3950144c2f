/*
 * Caches loaded game object definitions by name in two parallel arrays of 50 slots. add returns
 * the cached entry for a known name, or loads and stores a new one. get only looks up, and returns
 * null for an unknown name. Both scan the filled part linearly.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.script;

namespace com.alrania.engine.gameobject {

    public class GameObjectPropertiesCollection {

        public const int MAX_NUM_GAME_OBJECTS = 50;
        private GameObjectProperties[] gameObjectProperties;
        private string[] gameObjectPropertiesFileNames;
        /// <summary>
        /// Number of filled slots, which is also the next free index.
        /// </summary>
        private int index;
        private Resources resources;
        private AnimatedObjectCollection animatedObjectCollection;
        private AnimatedImageCollection animatedImageCollection;
        private ScriptCollection scriptCollection;

        public GameObjectPropertiesCollection(Resources resources, AnimatedObjectCollection animatedObjectCollection, AnimatedImageCollection animatedImageCollection, ScriptCollection scriptCollection) {
            this.resources = resources;
            gameObjectProperties = new GameObjectProperties[MAX_NUM_GAME_OBJECTS];
            gameObjectPropertiesFileNames = new string[MAX_NUM_GAME_OBJECTS];
            this.animatedObjectCollection = animatedObjectCollection;
            this.animatedImageCollection = animatedImageCollection;
            this.scriptCollection = scriptCollection;
        }

        /// <summary>
        /// A 51st distinct name makes the write at index 50 throw IndexOutOfRangeException.
        /// </summary>
        public GameObjectProperties add(string goName) {
            for (int i = 0; i < index; i++) {
                if (goName.Equals(gameObjectPropertiesFileNames[i])) {
                    return gameObjectProperties[i];
                }
            }
            // index is advanced before load runs. If load throws, the slot stays counted with a
            // null name, which lookups never match because Equals against null is false.
            int ind = index;
            index++;
            gameObjectProperties[ind] = new GameObjectProperties();
            gameObjectProperties[ind].load(resources, goName, animatedObjectCollection, animatedImageCollection, scriptCollection, this);
            gameObjectPropertiesFileNames[ind] = goName;
            return gameObjectProperties[ind];
        }

        public GameObjectProperties get(string goName) {
            for (int i = 0; i < index; i++) {
                if (goName.Equals(gameObjectPropertiesFileNames[i])) {
                    return gameObjectProperties[i];
                }
            }
            return null;
        }
    }

}

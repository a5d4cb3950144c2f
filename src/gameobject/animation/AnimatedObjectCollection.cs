/*
 * Loads each animated model from the "objects/" folder once per file name and returns the cached
 * AnimatedObject after that, up to MAX_NO_ANIMATED_OBJECTS distinct names.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
		
namespace com.alrania.engine.gameobject.animation
{
    public class AnimatedObjectCollection {
        public const int MAX_NO_ANIMATED_OBJECTS = 50;
        private String[] names;
        private AnimatedObject[] animatedObjects;
        private int index;
        private AnimatedImageCollection imageCollection;
        private Resources resources;
        private GameObjectPropertiesCollection gameObjectPropertiesCollection;
        private SoundEffectCollection soundEffectCollection;
		
        public AnimatedObjectCollection(Resources resources, AnimatedImageCollection imageCollection, SoundEffectCollection soundEffectCollection) {
            this.soundEffectCollection = soundEffectCollection;
            this.imageCollection = imageCollection;
            this.resources = resources;
            animatedObjects = new AnimatedObject[MAX_NO_ANIMATED_OBJECTS];
            names = new String[MAX_NO_ANIMATED_OBJECTS];
        }
		

        /// <summary>
        /// setGameObjectPropertiesCollection must have been called before the first add, because
        /// the stored collection is passed into every model as it loads; otherwise the models
        /// receive null.
        /// </summary>
        public AnimatedObject add(String modelFilename) {
            for(int i = 0; i < index; i++) {
                if(modelFilename.Equals(names[i])) {
                    return animatedObjects[i];
                }
            }
            int ind = index;
            index++;
            animatedObjects[ind] = new AnimatedObject(resources, "objects/" + modelFilename, imageCollection, gameObjectPropertiesCollection, soundEffectCollection);
            names[ind] = modelFilename;
            return animatedObjects[ind];
        }
		
        /// <summary>
        /// The properties collection is itself built from this collection, so it arrives through
        /// this setter rather than the constructor.
        /// </summary>
        public void setGameObjectPropertiesCollection(GameObjectPropertiesCollection gameObjectPropertiesCollection) {
            this.gameObjectPropertiesCollection = gameObjectPropertiesCollection;
        }
    }
}

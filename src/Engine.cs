/*
 * Builds every engine collection once, then runs one game frame per update() call followed by
 * draw(), passing control back and forth with an EngineCallback supplied by the game. The callback
 * decides each frame whether the world moves, supplies the camera position, drives both player
 * characters and can end the game. Beneath it, the current Scene, the GameObjectManager, the
 * window layer and the TransitionManager are stepped in a fixed order. Scenes are loaded by file
 * name and kept, so returning to one reuses its loaded state unless a reset is asked for.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.background;
using com.alrania.engine.font;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.animation.interpolations;
using com.alrania.engine.script;
using com.alrania.engine.scene;
using com.alrania.engine.script.util;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
		
namespace com.alrania.engine
{
    /// <summary>
    /// Owns every collection the game uses and drives one frame through update() and then draw().
    /// Scenes are cached by file name in arrays of MAX_NUMBER_OF_SCENES slots, doubled when full.
    /// </summary>
    public class Engine {
        private const int MAX_NUMBER_OF_WINDOWS = 40;
        private const int MAX_NUMBER_OF_SCENES = 10;
        public BackgroundMapCollection background;
        private AdapterCollection adapterCollection;
        public GameObjectManager gameObjectManager;
        public AnimatedObjectCollection animatedObjects;
        private GameObjectPropertiesCollection gameObjectPropertiesCollection;
        public InterpolationCollection interpolationCollection;
        public ImageCollection imageCollection;
        public WindowCollection windowCollection;
        private ScriptCollection scriptCollection;
        public SoundEffectCollection soundEffectCollection;
        public WindowLoaderBinary windowLoader;
        public MusicCollection musicCollection;
        public TransitionManager transitionManager;
        private EngineCallback engineCallback;
        /// <summary>
        /// sceneIndex counts the filled scene slots. currentScene indexes the scene being shown and
        /// starts at 0, so update() and draw() need a scene loaded through loadAndShowScene first.
        /// </summary>
        private int sceneIndex;
        private int currentScene;
        private int sceneTime;
        private Scene[] scenes = new Scene[MAX_NUMBER_OF_SCENES];
        private String[] sceneNames = new String[MAX_NUMBER_OF_SCENES];
        private FontCollection fontCollection;
        private AnimatedImageCollection animatedImageCollection;
        /// <summary>
        /// There is one input helper per player, and inputHelpers holds the same two objects so
        /// that callbacks can index them by player number.
        /// </summary>
        public WindowInputHelper windowInputHelper0;
        public WindowInputHelper windowInputHelper1;
        private GlobalEvents globalEvents;
        public WindowInputHelper[] inputHelpers;
		
        public Engine(AdapterCollection adapterCollection, EngineCallback engineCallback) {
            this.engineCallback = engineCallback;
            this.adapterCollection = adapterCollection;
            // The new StaticHolder is discarded, but it is built before any collection because
            // Font and AnimatedImage read StaticHolder's static members instead of taking the
            // adapters as arguments.
            new StaticHolder(adapterCollection);
            this.transitionManager = new TransitionManager();
            this.windowLoader = new WindowLoaderBinary();
            this.windowInputHelper0 = new WindowInputHelper(adapterCollection.getInput(0));
            this.windowInputHelper1 = new WindowInputHelper(adapterCollection.getInput(1));
            this.windowCollection = new WindowCollection(MAX_NUMBER_OF_WINDOWS, windowInputHelper0, windowInputHelper1);
            this.inputHelpers = new WindowInputHelper[2];
            this.inputHelpers[0] = windowInputHelper0;
            this.inputHelpers[1] = windowInputHelper1;
            this.fontCollection = new FontCollection(adapterCollection.getImage2DFactory());
            this.interpolationCollection = new InterpolationCollection();
            this.soundEffectCollection = new SoundEffectCollection(50, adapterCollection.getResources());
            this.musicCollection = new MusicCollection(MAX_NUMBER_OF_SCENES, adapterCollection.getResources());
            this.scriptCollection = new ScriptCollection(adapterCollection, soundEffectCollection, windowCollection);
            this.imageCollection = new ImageCollection(adapterCollection.getImage2DFactory());
            this.animatedImageCollection = new AnimatedImageCollection(imageCollection);
            this.background = new BackgroundMapCollection(engineCallback, adapterCollection, 11, 6);
            this.animatedObjects = new AnimatedObjectCollection(adapterCollection.getResources(), animatedImageCollection, soundEffectCollection);
            // These two collections refer to each other: the properties collection is built from
            // animatedObjects and then handed back through a setter. That has to happen before the
            // first AnimatedObjectCollection.add, which passes it into each AnimatedObject.
            gameObjectPropertiesCollection = new GameObjectPropertiesCollection(adapterCollection.getResources(), animatedObjects, animatedImageCollection, scriptCollection);
            animatedObjects.setGameObjectPropertiesCollection(gameObjectPropertiesCollection);
            this.globalEvents = new GlobalEvents();
            this.gameObjectManager = new GameObjectManager(globalEvents, engineCallback, interpolationCollection, this);
            // The game callbacks run last, so the game sees every collection already built.
            this.engineCallback.createWindows(windowCollection, this);
            this.engineCallback.engineInitialized(this, adapterCollection, gameObjectPropertiesCollection);
        }
		
        /// <summary>
        /// Returns true only on the frame the callback asks to quit, after music has been closed.
        /// Input is polled first so that every later step sees this frame's state.
        /// </summary>
        public bool update() {
            windowInputHelper0.update();
            windowInputHelper1.update();
            bool updateObjects = true;
            // While a transition plays, the game's frame logic is skipped and the world keeps
            // updating. Otherwise a false from frameUpdate freezes the whole frame, the transition
            // included.
            if (!transitionManager.isInTransit()) {
                updateObjects = engineCallback.frameUpdate(this, inputHelpers);
            }
            if (updateObjects) {
                // The camera is set from the callback's background position before the scene
                // updates, so the scene works against this frame's view.
                scenes[currentScene].setCameraPos(engineCallback.getBackgroundPosition().x, engineCallback.getBackgroundPosition().y);
                background.update();
                scenes[currentScene].update(gameObjectManager, sceneTime);
                // An open window pauses the players and game objects but still lets windows and
                // transitions update.
                if (!windowCollection.isWindowShown()) {
                    if (!transitionManager.isInTransit()) {
                        engineCallback.mainCharacterUpdate(0, inputHelpers[0], this);
                        engineCallback.mainCharacterUpdate(1, inputHelpers[1], this);
                    }
                    gameObjectManager.update(engineCallback.getBackgroundPosition(), scenes[currentScene].getCameraSize(), scenes[currentScene].getMap());
                }
                // Windows are held still for the length of a transition.
                if (!transitionManager.isInTransit()) {
                    windowCollection.update();
                }
                transitionManager.update(this);
            }
            if (engineCallback.shouldQuit()) {
                quit();
                return true;
            }
            return false;
        }
		
        /// <summary>
        /// Layers are drawn back to front: background tiles, game objects, the game's own drawing,
        /// windows, the press-start screen, and finally the transition on top. The background uses
        /// the scene's camera position, while game objects use the callback's background position.
        /// </summary>
        public void draw() {
            V2 cameraPosition = engineCallback.getBackgroundPosition();
            this.background.draw(scenes[currentScene].getMap(), scenes[currentScene].getTileSetIndex(), scenes[currentScene].getCameraPosition());
            gameObjectManager.draw(cameraPosition);
            engineCallback.draw(this);
            this.windowCollection.draw();
            engineCallback.drawPressStartScreen(this);
            transitionManager.draw();
        }
		
        /// <summary>
        /// A name already loaded is reused and only reset if asked; a new name takes the next slot.
        /// </summary>
        public int loadAndShowScene(String filename, bool reset) {
            // A linear scan by exact name; names are stored without the "scenes/" prefix that load
            // adds.
            for (int i = 0; i < sceneIndex; i++) {
                if (filename.Equals(sceneNames[i])) {
                    this.currentScene = i;
                    if (reset)
                        resetCurrentScene();
                    return i;
                }
            }
            // With doubling, the eleventh new scene grows both arrays from 10 to 20 slots. Names
            // and scenes must stay the same length because they share indexes.
            if (sceneIndex == scenes.Length) {
                Array.Resize(ref scenes, sceneIndex * 2);
                Array.Resize(ref sceneNames, sceneIndex * 2);
            }
            scenes[sceneIndex] = new Scene(adapterCollection, background, animatedObjects, gameObjectPropertiesCollection, scriptCollection, globalEvents);
            scenes[sceneIndex].load("scenes/" + filename);
            sceneNames[sceneIndex] = filename;
            currentScene = sceneIndex;
            sceneIndex++;
            if (reset)
                resetCurrentScene();
            return this.currentScene;
        }
		
        private void resetCurrentScene() {
            scenes[currentScene].reset();
        }
		
		
        public FontCollection getFontCollection() {
            return this.fontCollection;
        }
        public Scene getScene() {
            return scenes[currentScene];
        }
        /// <summary>
        /// Closes every music track; update() calls this itself before returning true.
        /// </summary>
        public void quit() {
            this.musicCollection.closeAll();
        }
        public ScriptCollection getScriptCollection() {
            return this.scriptCollection;
        }
    }
}

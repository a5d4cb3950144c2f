/*
 * Supplies a game's side of the engine by implementing the engine, window-action and transition
 * callbacks in one class. As written, every event handler has an empty body and every query
 * returns a fixed answer. getBackgroundPosition and emitterWillCreate return null, while
 * emitterCreated, collisionOccurred, frameUpdate and shouldQuit return false. The constructor only
 * records the press-start text and the press-start flag.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.background;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.scene;
using com.alrania.engine.script;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using Microsoft.Xna.Framework;

namespace com.alrania.engine.games.shmup1
{
    public class DinoShmup : EngineCallback, WindowActionListener, TransitionListener
    {
        private String pressStartText;
        private bool usePressStartScreen;

        /// <summary>
        /// Both arguments are stored as given, with no check on a null text.
        /// </summary>
        public DinoShmup(String pressStartText, bool usePressStartScreen)
        {
            this.pressStartText = pressStartText;
            this.usePressStartScreen = usePressStartScreen;
        }
        public void transitionInDone(Transition transition, Engine engine)
        {

        }
        public void gotFocused(WindowComponent component)
        {

        }

        public void gotPressed(WindowButton component, int button, int controllerIndex)
        {

        }

        public void actionFired(String action, String parameter, int controllerIndex)
        {

        }

        public void createWindows(WindowCollection windowCollection, Engine engine)
        {
            // Nothing

        }

        public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
        {
        }

        public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine)
        {
        }

        public V2 getBackgroundPosition()
        {
            // Always null; the class keeps no background position of its own.
            return null;
        }

        public bool emitterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
        {
            // Always false, whatever object type, script or creator is passed in.
            return false;
        }

        public GameObject emitterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy)
        {
            // Always null for every gameObject and creator.
            return null;
        }

        public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine)
        {
        }


        public bool collisionOccurred(GameObject gameObject1, GameObject gameObject2, Engine engine)
        {
            // Always false for any pair of colliding objects.
            return false;
        }

        public void objectDead(GameObject go, Engine e)
        {
        }

        public bool frameUpdate(Engine engine, WindowInputHelper[] InputAdapters)
        {
            // Always false, whatever input adapters arrive for the frame.
            return false;
        }

        public void draw(Engine engine)
        {
        }

        public void drawPressStartScreen(Engine engine)
        {
        }

        public bool shouldQuit()
        {
            // Always false.
            return false;
        }

        public void willDrawLayer(int layerIndex, int[] pos)
        {
        }
    }
}

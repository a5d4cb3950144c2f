/*
 * An ordered group of buttons through which focus moves; the group also acts as those buttons'
 * listener. When a member reports a press, the group moves focus to the next or previous member
 * for its forward and backward buttons. On OK it either switches window or passes the button's
 * action and parameter to the outer action listener. Each of these plays the group's change or
 * select sound. Members are added in order, and focus is placed by index, wrapped or clamped at
 * the ends.
 */
using System;
using com.alrania.engine.audio;
using com.alrania.engine.adapters;

namespace com.alrania.engine.windowsystem
{
    public class WindowsFocusGroup : WindowActionListener
    { //aka TabGroup

        private WindowComponent[] components;
        /// <summary>
        /// Number of members added so far; add throws once it passes capacity.
        /// </summary>
        private int index;
        public String changeSoundName;
        public String selectSoundName;
        public int forwardButton;
        public int backwardButton;
        public bool wrap;
        public int capacity;
        SoundAdapter changeSound;
        SoundAdapter selectSound;

        WindowActionListener actionListener;
        WindowCollection windowCollection;

        public WindowsFocusGroup(int capacity, int forwardButton, int backwardButton, bool wrap, WindowActionListener actionListener, WindowCollection windowCollection, String changeSoundName, String selectSoundName, SoundEffectCollection soundEffectCollection)
        {
            this.changeSoundName = changeSoundName;
            this.selectSoundName = selectSoundName;
            this.changeSound = soundEffectCollection.get(changeSoundName);
            this.selectSound = soundEffectCollection.get(selectSoundName);
            this.components = new WindowComponent[capacity];
            this.forwardButton = forwardButton;
            this.backwardButton = backwardButton;
            this.wrap = wrap;
            this.capacity = capacity;
            this.actionListener = actionListener;
            this.windowCollection = windowCollection;
        }

        public void gotFocused(WindowComponent component)
        {
        }

        public void gotPressed(WindowButton component, int button, int controllerIndex)
        {


            // Finds the pressed button's slot by a linear search, and a button that is not in the
            // group is ignored.
            for (int i = 0; i < capacity; i++)
            {
                if (component.Equals(components[i]))
                {
                    // Forward and backward are checked before OK, so a group whose forward button
                    // equals OK (4) moves focus instead of selecting.
                    if (button == forwardButton)
                    {
                        changeSound.play(50, false);
                        setFocus(i + 1);
                    }
                    else if (button == backwardButton)
                    {
                        changeSound.play(50, false);
                        setFocus(i - 1);
                    }
                    else if (button == WindowInputHelper.OK)
                    {
                        selectSound.play(50, false);
                        // The action name WINDOW is handled here: its parameter names the window
                        // to show, without clearing. Any other action goes to the outer listener
                        // together with the index of the controller that pressed the button.
                        if ("WINDOW".Equals(component.action))
                        {
                            windowCollection.showWindow(component.parameter, false);
                        }
                        else
                        {
                            actionListener.actionFired(component.action, component.parameter, controllerIndex);
                        }
                    }
                    // A press that matches none of forward, backward or OK has no effect, although
                    // the button has still reported an action to its caller.
                    return;
                }
            }
        }

        /// <summary>
        /// Unfocuses every slot up to capacity, so all of those slots must hold components, then
        /// focuses the one at the adjusted index. With capacity 4, index 4 becomes 0 when wrapping
        /// or 3 when clamping, and index -1 becomes 3 or 0.
        /// </summary>
        public void setFocus(int componentIndex)
        {
            for (int i = 0; i < capacity; i++)
            {
                components[i].setFocus(false);
            }

            if (wrap)
            {
                if (componentIndex >= capacity)
                {
                    componentIndex = 0;
                }
                else if (componentIndex < 0)
                {
                    componentIndex = capacity - 1;
                }
            }
            else
            {
                if (componentIndex >= capacity)
                {
                    componentIndex = capacity - 1;
                }
                else if (componentIndex < 0)
                {
                    componentIndex = 0;
                }
            }
            components[componentIndex].setFocus(true);
        }

        public void add(WindowComponent windowComponent)
        {
            // Members keep insertion order, which defines what forward and backward mean.
            components[index] = windowComponent;
            index++;
        }


        public void actionFired(String action, String parameter, int controllerIndex)
        {
          //do nothing.
        }
    }
}

/*
 * Holds a level's top-level windows under lookup names and drives them each frame. showWindow
 * starts a fade-out on every window, then resets and shows each one registered under the requested
 * name. update runs each window's update and input check in array order and stops after the first
 * window that consumes input. draw draws every window at the origin with full alpha, and hidden
 * windows skip themselves.
 */
using System;

namespace com.alrania.engine.windowsystem
{
    /**
    * this aggregates all of the windows we need in a level. We can then toggle between the windows.
    */
    public class WindowCollection
    {

        public WindowComponent[] windows;
        public String[] windowNames;
        /// <summary>
        /// Number of windows added so far, which is also the next free slot; entries beyond it are
        /// null.
        /// </summary>
        public int index;
        private int capacity;
        private WindowInputHelper input0;
        private WindowInputHelper input1;

        public WindowCollection(int capacity, WindowInputHelper input0, WindowInputHelper input1)
        {
            this.windows = new WindowComponent[capacity];
            this.windowNames = new String[capacity];
            this.capacity = capacity;
            this.input0 = input0;
            this.input1 = input1;
        }

        public void clear()
        {
            for (int i = 0; i < index; i++)
            {
                windows[i].reset();
            }
        }

        /// <summary>
        /// Hiding starts each window's fade-out rather than removing it at once. With shouldClear,
        /// every window's alpha is set to 0, which cuts those fade-outs short so each one is hidden
        /// on its next update.
        /// </summary>
        public void showWindow(String windowName, bool shouldClear)
        {
            for (int i = 0; i < index; i++)
            {
                windows[i].setVisible(false);
            }
            if (shouldClear)
            {
                clear();
            }
            for (int i = 0; i < index; i++)
            {
                if (windowName.Equals(windowNames[i]))
                {
                    windows[i].reset();
                    windows[i].setVisible(true);
                }
            }
        }

        //the name here is arbitrary, it is just so that the window can be referenced by other windows.
        //it not the same as the name in the window.
        public void add(String name, WindowComponent window)
        {
            // A duplicate name is ignored and the first window is kept. Adding beyond capacity
            // throws IndexOutOfRangeException from the array store.
            for (int i = 0; i < index; i++)
            {
                if (name.Equals(windowNames[i]))
                {
                    return;
                }
            }
            windows[index] = window;
            windowNames[index] = name;
            index++;
        }

        public void draw()
        {
            for (int i = 0; i < index; i++)
            {
                windows[i].draw(0, 0, 1);
            }
        }

        public void update()
        {
            for (int i = 0; i < index; i++)
            {
                windows[i].update();
                // In a frame where an earlier window consumes input, the later windows are not
                // updated at all, so their fades and animations pause for that frame.
                if (windows[i].checkForInputAction(input0, input1))
                {
                    return;
                }
            }
        }
        
        /// <summary>
        /// A window counts as shown throughout its fade-out, until its update clears visible.
        /// </summary>
        public bool isWindowShown()
        {
            for (int i = 0; i < index; i++)
            {
                if (windows[i].isVisible())
                {
                    return true;
                }
            }
            return false;
        }

    }
}

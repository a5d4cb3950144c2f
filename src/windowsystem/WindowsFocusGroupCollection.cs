/*
 * Keeps the focus groups by name, each one created with the shared outer action listener and
 * window collection. The loader first adds the groups, then adds buttons to them by name and uses
 * each group as the listener for its buttons. focusFirst puts focus on the first member of every
 * group.
 */
using System;
using com.alrania.engine.audio;

namespace com.alrania.engine.windowsystem
{
    public class WindowsFocusGroupCollection
    {
        public WindowsFocusGroup[] groups;
        public String[] groupNames;
        public int index;
        WindowActionListener actionListener;
        WindowCollection windowCollection;

        public WindowsFocusGroupCollection(int capacity, WindowActionListener actionListener, WindowCollection windowCollection)
        {
            this.groups = new WindowsFocusGroup[capacity];
            this.groupNames = new String[capacity];
            this.actionListener = actionListener;
            this.windowCollection = windowCollection;
        }

        public void add(String groupName, int capacity, int forwardButton, int backwardButton, bool wrap, String changeSound, String selectSound, SoundEffectCollection soundEffectCollection)
        {
            // A repeated group name keeps the first group, and the new settings are discarded.
            for (int i = 0; i < index; i++)
            {
                if (groupName.Equals(groupNames[i]))
                { //group exists
                    return;
                }
            }
            groups[index] = new WindowsFocusGroup(capacity, forwardButton, backwardButton, wrap, actionListener, windowCollection, changeSound, selectSound, soundEffectCollection);
            groupNames[index] = groupName;
            index++;
        }

        public void addToGroup(String groupName, WindowComponent windowComponent)
        {
            // An unknown group name drops the component silently, so no group ever focuses it.
            for (int i = 0; i < index; i++)
            {
                if (groupName.Equals(groupNames[i]))
                {
                    groups[i].add(windowComponent);
                    return;
                }
            }
        }

        public void focusFirst()
        {
            // Each group focuses its slot 0, so one button in every group shows as focused at the
            // same time.
            for (int i = 0; i < index; i++)
            {
                groups[i].setFocus(0);
            }
        }

        public WindowActionListener getListenerForGroup(String groupName)
        {
            for (int i = 0; i < index; i++)
            {
                if (groupName.Equals(groupNames[i]))
                {
                    return groups[i];
                }
            }
            return null;
        }

        public void clear()
        {
            // Only the count is reset. The arrays keep their old entries, which later adds
            // overwrite slot by slot and which the searches no longer see.
            index = 0;
        }
    }
}

/*
 * Builds focus groups and windows from a binary layout resource. load reads the focus groups
 * first, so the buttons read later can be attached to a group's listener. It then reads each
 * window with its background and child components and registers it in the window collection. The
 * stream holds no markers or lengths, so every field must be read in exactly the order it was
 * written. Each child starts with a type code that selects one of three reader methods, and
 * backgrounds, fonts and animated objects are obtained through the collections passed in.
 */
using System;
using com.alrania.engine.gameobject;
using com.alrania.engine.font;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.animation.interpolations;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;

namespace com.alrania.engine.windowsystem
{
    public class WindowLoaderBinary
    {
        public void load(String filename, WindowsFocusGroupCollection wfgc, WindowCollection wc, ImageCollection imageCollection, FontCollection fontCollection, AnimatedObjectCollection objectCollection, InterpolationCollection interpolationCollection, BackgroundCollection backgroundCollection, SoundEffectCollection soundEffectCollection)
        {
           
            Stream stream;
            stream = StaticHolder.Resources.startStream(filename); 
            // Layout: the group count, then for each group its name, capacity, wrap flag, forward
            // button, backward button, change sound and select sound.
            int num = stream.readInt();
            for (int i = 0; i < num; i++)
            {
                String name = stream.readString();
                int capacity = stream.readInt();
                // Flags are stored as ints and only exactly 1 counts as true, so 2 reads as false.
                bool wrap = stream.readInt() == 1;
                int forwardButton = stream.readInt();
                int backwardButton = stream.readInt();
                String changeSound = stream.readString();
                String selectSound = stream.readString();
                // A group whose name already exists is skipped by add, but its fields have still
                // been consumed, so the stream stays aligned.
                wfgc.add(name, capacity, forwardButton, backwardButton, wrap, changeSound, selectSound, soundEffectCollection);
            }
            // For each window: name, x, y, width, height, background image name, background alpha,
            // child count, then the children themselves.
            int windowNum = stream.readInt();
            for (int i = 0; i < windowNum; i++)
            {
                

                WindowBackground background;
                String name = stream.readString();
                int x = stream.readInt();
                int y = stream.readInt();
                int width = stream.readInt();
                int height = stream.readInt();
                String imageName = stream.readString();
                float alpha = stream.readFloat();
                if ("".Equals(imageName))
                {
                    background = null;
                }
                else
                {
                    background = backgroundCollection.get(imageName, imageCollection, alpha);
                }

                // A count of 0 leaves children null, which Window checks for before each of its
                // loops.
                int childrenNum = stream.readInt();
                WindowComponent[] children = null;


                if (childrenNum != 0)
                {
                    children = new WindowComponent[childrenNum];
                    for (int j = 0; j < childrenNum; j++)
                    {
                        // Each reader stores its component in children[j]. An unknown type code
                        // stores nothing, leaves the slot null and reads nothing more for that
                        // child.
                        readWindowComponent(stream, children, j, fontCollection, wfgc, imageCollection, objectCollection, interpolationCollection, backgroundCollection);
                    }
                }

                // A new window starts with visible false, so nothing appears until showWindow
                // names it.
                Window window = new Window(x, y, children);
                window.setBackground(background);
                window.setSize(width, height);
                // A duplicate window name is ignored by WindowCollection.add, which leaves this
                // window unregistered.
                wc.add(name, window);

            }
        }

        private void readWindowComponent(Stream s, WindowComponent[] windowComponent, int index, FontCollection fontCollection, WindowsFocusGroupCollection wfgc, ImageCollection imageCollection, AnimatedObjectCollection objectCollection, InterpolationCollection interpolationCollection, BackgroundCollection backgroundCollection)
        {
            
            // Type codes: 0 is a button, 1 a text and 2 an animation.
            int type = s.readInt();
            if (type == 0)
            {
                readWindowButton(s, windowComponent, index, fontCollection, wfgc, imageCollection, backgroundCollection);

            }

            if (type == 1)
            {
                readWindowText(s, windowComponent, index, fontCollection, wfgc, imageCollection, backgroundCollection);
            }

            if (type == 2)
            {
                readWindowAnimation(s, windowComponent, index, fontCollection, wfgc, imageCollection, interpolationCollection, objectCollection);
            }
        }

        private void readWindowAnimation(Stream s, WindowComponent[] windowComponent, int index, FontCollection fontCollection, WindowsFocusGroupCollection wfgc, ImageCollection imageCollection, InterpolationCollection interpolationCollection, AnimatedObjectCollection objectCollection)
        {
            // Animation record: object name, x, y, width, height, delay, animation number. Width
            // and height are read to keep the stream aligned, but WindowAnimation.setSize ignores
            // them.
            String name = s.readString();
            int x = s.readInt();
            int y = s.readInt();
            int width = s.readInt();
            int height = s.readInt();
            int delay = s.readInt();
            int animationNumber = s.readInt();

            AnimatedObject ao = objectCollection.add(name);
            windowComponent[index] = new WindowAnimation(ao, interpolationCollection, name, delay, animationNumber);
            windowComponent[index].setPosition(x, y);
            windowComponent[index].setSize(width, height);

        }

        private void readWindowText(Stream s, WindowComponent[] windowComponent, int index, FontCollection fontCollection, WindowsFocusGroupCollection wfgc, ImageCollection imageCollection, BackgroundCollection backgroundCollection)
        {
            // Text record: text, x, y, width, height, centred-x flag, centred-y flag, font name,
            // background image name, option bits. The first string is the text that is displayed.
            String name = s.readString();
            int x = s.readInt();
            int y = s.readInt();
            int width = s.readInt();
            int height = s.readInt();

            bool centeredX = s.readInt() == 1;
            bool centeredY = s.readInt() == 1;
            String fontName = s.readString();
            String imageName = s.readString();
            WindowBackground background;
            if ("".Equals(imageName))
            {
                background = null;
            }
            else
            {
                // Text and button backgrounds always use alpha 1.0; only window backgrounds carry
                // a stored alpha.
                background = backgroundCollection.get(imageName, imageCollection, 1.0f);
            }


            int miscOptions = s.readInt();

            // Bit 0 of the options selects bold and the other bits are unused: 3 gives bold, 2
            // does not.
            bool bold = (miscOptions & 1) == 1;

            windowComponent[index] = new WindowText(name, fontCollection.getFont(fontName), bold);
            windowComponent[index].setBackground(background);
            windowComponent[index].setPosition(x, y);
            windowComponent[index].setSize(width, height);
            windowComponent[index].setCenteredX(centeredX);
            windowComponent[index].setCenteredY(centeredY);
        }

        private void readWindowButton(Stream s, WindowComponent[] windowComponent, int index, FontCollection fontCollection, WindowsFocusGroupCollection wfgc, ImageCollection imageCollection, BackgroundCollection backgroundCollection)
        {
            // Button record: label, group name, x, y, width, height, font name, background image
            // name, centred-x flag, centred-y flag, action, parameter. The centring flags come
            // after the image name here but before the font name in text records.
            String name = s.readString();
            String groupName = s.readString();
            int x = s.readInt();
            int y = s.readInt();
            int width = s.readInt();
            int height = s.readInt();
            String fontName = s.readString();
            String imageName = s.readString();
            WindowBackground background;
            if ("".Equals(imageName))
            {
                background = null;
            }
            else
            {
                background = backgroundCollection.get(imageName, imageCollection, 1.0f);
               
            }
            bool centeredX = s.readInt() == 1;
            bool centeredY = s.readInt() == 1;
            String action = s.readString();
            String parameter = s.readString();
            // The listener is the focus group with this name, or null if no such group was read.
            windowComponent[index] = new WindowButton(name, wfgc.getListenerForGroup(groupName), fontCollection.getFont(fontName), action, parameter);
            windowComponent[index].setBackground(background);
            windowComponent[index].setPosition(x, y);
            // Replaces the label-measured size set by the constructor.
            windowComponent[index].setSize(width, height);
            windowComponent[index].setCenteredX(centeredX);
            windowComponent[index].setCenteredY(centeredY);
            // Buttons join their group in file order, which becomes the order in which forward and
            // backward move focus. The group's stored capacity should equal its number of buttons,
            // because WindowsFocusGroup.setFocus walks every slot up to capacity.
            wfgc.addToGroup(groupName, windowComponent[index]);
        }
    }
}

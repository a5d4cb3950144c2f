/*
 * Command for show_window rows: shows the window named by the property's text, passing true, and
 * returns false. Its prepare is empty, so unlike play_sound the name is not touched while parsing.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;
using com.alrania.engine.windowsystem;

namespace com.alrania.engine.script.commands
{
    public class ShowWindow : ScriptCommand
    {
        private WindowCollection windowCollection;

        public ShowWindow(WindowCollection windowCollection)
        {
            this.windowCollection = windowCollection;
        }

        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            windowCollection.showWindow(property.getText(),true);
            return false;
        }

        public void prepare(Property property, ValueInterface value) {}
    }
}

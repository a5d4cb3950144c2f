/*
 * Loads scripts by file name and caches them, so each file is read and parsed once and later
 * requests return the same Script. The names null, -select script- and -script- all map to one
 * shared empty Script, whose run returns true at any counter. Every script is parsed with the one
 * CommandMapper built in the constructor.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.windowsystem;
using com.alrania.engine.audio;
using com.alrania.engine.script.parser;

namespace com.alrania.engine.script
{
    public class ScriptCollection
    {
        private const int MAX_SCRIPTS = 100;
        private ScriptParser scriptParser;
        private AdapterCollection adapterCollection;
        private int index;
        private CommandMapper mapper;
        private Script[] scripts = new Script[MAX_SCRIPTS];
        private String[] scriptNames = new String[MAX_SCRIPTS];
        private Script nullScript = new Script();
        public ScriptCollection(AdapterCollection adapterCollection,SoundEffectCollection sounds,WindowCollection windowCollection)
        {
            scriptParser = new ScriptParser();
            this.adapterCollection = adapterCollection;
            mapper = new CommandMapper(adapterCollection.getResources(),sounds,windowCollection);
        }

        public Script get(String filename)
        {
            if ("null".Equals(filename) || "-select script-".Equals(filename) || "-script-".Equals(filename)) return nullScript;
            for (int i = 0; i < index; i++)
            {
                // Lookup is a linear, case-sensitive comparison against the names loaded so far.
                if (filename.Equals(scriptNames[i])) return scripts[i];
            }
            Script script = new Script();
            // Files are looked up under a scripts/ prefix.
            String[] scriptString = adapterCollection.getResources().loadScript("scripts/" + filename);
            scriptParser.parse(mapper, scriptString, script);
            // Slots fill in load order; the 101st distinct name throws an IndexOutOfRangeException
            // here.
            scripts[index] = script;
            scriptNames[index] = filename;

            index++;
            return script;
        }


    }
}

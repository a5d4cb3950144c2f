/*
 * Copies the math, resources and string adapters into static fields for global access. They stay
 * null until an instance is built, and each new instance overwrites them.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.adapters
{
	public class StaticHolder
	{
		public   static Math Math;
		public static Resources Resources;
		public static StringFunctionAdapter StringFunctions;

		public StaticHolder (AdapterCollection adapterCollection)
		{
			Math = adapterCollection.getMath ();
			Resources = adapterCollection.getResources();
			StringFunctions = adapterCollection.getStringFunctions();
		}

	}
}

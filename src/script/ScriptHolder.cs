/*
 * Runs a Script one command at a time for a single game object. Between calls it keeps the program
 * counter, a stack of open loop blocks and five float variables. The holder is passed into
 * script.run, and blockStart, blockEnd and skipNextBlock change the counter and nesting that
 * runOnce then follows. init must give it a script before runOnce is called.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;
using com.alrania.engine.util;

namespace com.alrania.engine.script
{
	public class ScriptHolder
	{
		/// <summary>
		/// Depth of the two block stacks: blockStart writes at index currentNesting, so at most ten
		/// blocks can be open at once.
		/// </summary>
		public const int MAX_BLOCK_NESTING = 10;
		/// <summary>
		/// Static and replaced by every constructor call; runOnce hands it to skipped commands, so
		/// runner state they touch lands in a separate GlobalEvents.
		/// </summary>
		public static ScriptRunner emptyScriptRunner;
		/// <summary>
		/// GameObject bound to this holder that runOnce passes to skipped commands in place of the
		/// real object.
		/// </summary>
		public GameObject empty;
		
		public Script script;
		public int programCounter;

		/// <summary>
		/// Parallel stacks indexed by nesting level: the counter of the first command inside each
		/// open block, and how many passes that block still has.
		/// </summary>
		public int[] blockStartsPC = new int[MAX_BLOCK_NESTING];
		public int[] blockStartsTimer = new int[MAX_BLOCK_NESTING];
		private int currentNesting = 0;
		/// <summary>
		/// -1 means no skip is pending; otherwise it is the nesting level at which skipping stops.
		/// </summary>
		private int backToCurrentNesting = -1;
		
		/// <summary>
		/// Pass count for the next block opened; blockStart copies it onto the timer stack.
		/// </summary>
		public int lastLoopTimeInit;
		
		/// <summary>
		/// Script variables read and written through the VAR_0 to VAR_4 properties.
		/// </summary>
		public float variable0 = 0;
		public float variable1 = 0;
		public float variable2 = 0;
		public float variable3 = 0;
		public float variable4 = 0;
		
		public ScriptHolder() {
			emptyScriptRunner = new ScriptRunner(new GlobalEvents());
			empty = new GameObject(this);
		}
		
		/// <summary>
		/// Clears the variables as well as the counter and nesting, unlike reset, which leaves the
		/// variables alone.
		/// </summary>
		public void init(Script script) {
			this.script = script;
			programCounter = 0;
			variable0 = 0;
			variable1 = 0;
			variable2 = 0;
			variable3 = 0;
			variable4 = 0;
			reset();
		}
		
		public void runOnce(ScriptRunner scriptRunner, GameObject gameObject)
		{
			// A false result moves on to the next command within this same call; true ends the
			// call.
			while (!script.run(programCounter, scriptRunner, gameObject, this))
				{
					programCounter ++;
					
					// skipNextBlock was called by the command just run, so the following block is
					// stepped over rather than executed.
					if (backToCurrentNesting >= 0) {
						// The first skipped command runs with the real runner but the empty
						// object, so it can open the block and raise currentNesting.
						script.run(programCounter, scriptRunner, empty, this);
					
						// Later commands run against the shared empty runner until nesting falls
						// back to the recorded level, which happens when blockEnd closes the
						// skipped block.
						while (currentNesting != backToCurrentNesting) {
							programCounter ++;
							script.run(programCounter, emptyScriptRunner, empty, this);
						}
					
						// Steps past the closing command so that execution resumes after the
						// block.
						programCounter ++;
						backToCurrentNesting = -1;
					}
				}
				
			// Steps past the command that ended the call, so the next call starts at the one after
			// it.
			programCounter ++;
		}
		
		/// <summary>
		/// Example: with lastLoopTimeInit 3 and programCounter 7, this pushes timer 3 and start 8.
		/// </summary>
		public void blockStart() {
			blockStartsTimer[currentNesting] = lastLoopTimeInit;
			blockStartsPC[currentNesting ++] = programCounter + 1;
		}
		
		/// <summary>
		/// Decrements the timer of the innermost block. With timer 3 the body runs three times:
		/// after the first two passes 2 and 1 remain and control jumps back, and after the third
		/// the timer reaches 0. A count of 0 or 1 gives a single pass.
		/// </summary>
		public void blockEnd() {
			blockStartsTimer[-- currentNesting] --;
			
			if (blockStartsTimer[currentNesting] > 0) {
				programCounter = blockStartsPC[currentNesting];
				
				currentNesting ++;
				// One less than the block start, because runOnce increments the counter after
				// every command.
				programCounter -= 1;
			}
		}
		
		/// <summary>
		/// Leaves the five variables untouched.
		/// </summary>
		public void reset() {
			programCounter = 0;
			currentNesting = 0;
			lastLoopTimeInit = 0;
		}

		/// <summary>
		/// Only records the current nesting level; the actual skipping happens inside runOnce after
		/// the calling command returns.
		/// </summary>
		public void skipNextBlock(ScriptRunner scriptRunner)
		{
			this.backToCurrentNesting = currentNesting;
		}
	}
}

// Stand-in for the gamepads, a device this machine lacks. A .NET startup hook (load it with
// DOTNET_STARTUP_HOOKS=<path of VirtualGamePad.dll>; the game does not reference it) that attaches
// two virtual game controllers to SDL, the library MonoGame reads its pads from, and presses their
// buttons from lines on standard input: "<pad 1|2> <A|B|X|Y|Back|Start|Up|Down|Left|Right> <down|up>".
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

public static class StartupHook
{
	const string SDL = "libSDL2-2.0.so.0";
	const uint SDL_INIT_JOYSTICK = 0x200, SDL_INIT_GAMECONTROLLER = 0x2000;
	const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;

	[DllImport(SDL)] static extern int SDL_SetHint(string name, string value);
	[DllImport(SDL)] static extern int SDL_InitSubSystem(uint flags);
	[DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
	[DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
	[DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

	/// <summary>
	/// SDL's button numbers of a virtual game controller, in the order of its default mapping.
	/// </summary>
	static readonly string[] buttonNames = { "A", "B", "X", "Y", "Back", "Guide", "Start",
		"LeftStick", "RightStick", "LeftShoulder", "RightShoulder", "Up", "Down", "Left", "Right" };

	static readonly IntPtr[] pads = new IntPtr[2];

	public static void Initialize()
	{
		// Only in a MonoGame program: the hook is also loaded into every other .NET process that
		// inherits the variable, such as the dotnet command itself, which must not take the input.
		if (pads[0] != IntPtr.Zero || !File.Exists(Path.Combine(AppContext.BaseDirectory, "MonoGame.Framework.dll")))
			return;
		// The pads are fed from standard input, not the window, so presses count without focus.
		SDL_SetHint("SDL_JOYSTICK_ALLOW_BACKGROUND_EVENTS", "1");
		SDL_InitSubSystem(SDL_INIT_JOYSTICK | SDL_INIT_GAMECONTROLLER);
		for (int i = 0; i < pads.Length; i++)
			pads[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, buttonNames.Length, 0));

		Thread reader = new Thread(readCommands);
		reader.IsBackground = true;
		reader.Start();
	}

	/// <summary>
	/// Presses (down true) or releases a button of pad 1 or 2. Returns false for an unknown pad or
	/// button.
	/// </summary>
	public static bool Press(int pad, string button, bool down)
	{
		int index = Array.FindIndex(buttonNames, name => name.Equals(button, StringComparison.OrdinalIgnoreCase));
		if (pad < 1 || pad > pads.Length || index < 0)
			return false;
		return SDL_JoystickSetVirtualButton(pads[pad - 1], index, (byte)(down ? 1 : 0)) == 0;
	}

	static void readCommands()
	{
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length != 3 || !int.TryParse(words[0], out int pad) || (words[2] != "down" && words[2] != "up")
				|| !Press(pad, words[1], words[2] == "down"))
				Console.Error.WriteLine("VirtualGamePad: expected <1|2> <A|B|X|Y|Back|Start|Up|Down|Left|Right> <down|up>: " + line);
		}
	}
}

// Writes the game's content under src/Content/resources: blank placeholder art, sound and music as
// uncompressed MonoGame XNB files, and the engine's own binary data (scenes, maps, game objects,
// animated objects, windows), big-endian, in the order their loaders read them.
// Run from the repository's root: dotnet run --project tools/ContentBuilder
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

static partial class Program
{
	static string root = "src/Content/resources/";

	static void Main()
	{
		Art();
		Audio();
		Windows();
		Hero();
		Enemies();
		Stages();
		Scenes();
	}

	// ---- XNB placeholders -------------------------------------------------------------------

	/// <summary>
	/// An uncompressed XNB for DesktopGL: header, type readers, no shared resources, one object.
	/// </summary>
	static void Xnb(string name, string[] readers, Action<BinaryWriter> content)
	{
		MemoryStream body = new MemoryStream();
		BinaryWriter w = new BinaryWriter(body);
		w.Write7BitEncodedInt(readers.Length);
		foreach (string reader in readers)
		{
			w.Write("Microsoft.Xna.Framework.Content." + reader);
			w.Write(0);
		}
		w.Write7BitEncodedInt(0);
		w.Write7BitEncodedInt(1);
		content(w);
		w.Flush();

		string path = root + name + ".xnb";
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using BinaryWriter file = new BinaryWriter(File.Create(path));
		file.Write(Encoding.ASCII.GetBytes("XNBd"));
		file.Write((byte)5);
		file.Write((byte)0);
		file.Write((int)(10 + body.Length));
		file.Write(body.ToArray());
	}

	/// <summary>
	/// A plain solid colour texture, SurfaceFormat.Color.
	/// </summary>
	static void Image(string name, int width, int height, uint rgba)
	{
		Xnb(name, new[] { "Texture2DReader" }, w =>
		{
			w.Write(0);
			w.Write(width);
			w.Write(height);
			w.Write(1);
			w.Write(width * height * 4);
			for (int i = 0; i < width * height; i++)
			{
				w.Write((byte)(rgba >> 24));
				w.Write((byte)(rgba >> 16));
				w.Write((byte)(rgba >> 8));
				w.Write((byte)rgba);
			}
		});
	}

	/// <summary>
	/// A tenth of a second of 16-bit mono PCM silence.
	/// </summary>
	static void Sound(string name)
	{
		Xnb(name, new[] { "SoundEffectReader" }, w =>
		{
			w.Write(18);
			w.Write((short)1);
			w.Write((short)1);
			w.Write(22050);
			w.Write(44100);
			w.Write((short)2);
			w.Write((short)16);
			w.Write((short)0);
			w.Write(4410);
			w.Write(new byte[4410]);
			w.Write(0);
			w.Write(2205);
			w.Write(100);
		});
	}

	/// <summary>
	/// A song that plays ten minutes of silence, an Ogg Vorbis file of its own name beside it. It is
	/// that long because MonoGame 3.8.3 can deadlock when a song ends just as another is played.
	/// </summary>
	static void Song(string name)
	{
		Xnb(name, new[] { "SongReader", "Int32Reader" }, w =>
		{
			w.Write(Path.GetFileName(name) + ".ogg");
			w.Write7BitEncodedInt(2);
			w.Write(600000);
		});
		if (!File.Exists(root + name + ".ogg"))
			System.Diagnostics.Process.Start("sox", "-n -r 8000 -c 1 -C -1 " + root + name + ".ogg trim 0 600").WaitForExit();
	}

	static void Art()
	{
		Image("xbox_frame", 4, 4, 0x00000000);
		Image("fonts/font", 58 * 8, 8, 0xffffffff);
		Image("fonts/font1616", 58 * 16, 16, 0xffffffff);
		Image("fonts/font0808", 58 * 8, 8, 0xffffffff);
		Image("images/white32x32", 32, 32, 0xffffffff);
		Image("images/press_start_background", 352, 192, 0x203060ff);
		Image("images/window_bkg", 32, 32, 0x101828ff);
		Image("images/star_empty", 12, 12, 0x606060ff);
		Image("images/star_a0", 12, 12, 0xe0e0e0ff);
		Image("images/star_gold_a0", 12, 12, 0xffd000ff);
		Image("images/hero", 14, 30, 0x30c030ff);
		Image("images/hero_2", 14, 30, 0x30c0c0ff);
		Image("images/shot", 8, 4, 0xffff60ff);
		Image("images/grenade", 6, 6, 0xc0c0c0ff);
		Image("images/laser", 16, 2, 0xff60ffff);
		Image("images/rocket", 10, 4, 0xff8000ff);
		Image("images/homing", 6, 6, 0x60ffffff);
		Image("images/sphere", 24, 24, 0x8080ffff);
		Image("images/pod", 8, 8, 0xa0ffa0ff);
		Image("images/flash", 352, 192, 0xffffffff);
		Image("images/spark", 8, 8, 0xffa040ff);
		Image("images/walker", 20, 20, 0xc03030ff);
		Image("images/flyer", 20, 12, 0xe04080ff);
		Image("images/shooter", 16, 24, 0xa02020ff);
		Image("images/big", 40, 40, 0x802020ff);
		Image("images/enemy_bullet", 6, 6, 0xff4000ff);
		Image("images/boss", 48, 48, 0x600000ff);
		Image("images/boss_core", 16, 16, 0xff0000ff);
		Image("images/hostage", 12, 24, 0xffc080ff);
		Image("images/raft", 64, 8, 0x705030ff);
		foreach (var (kind, colour) in Pickups)
			Image("images/pickup_" + kind, 10, 10, colour);
		// Tile 1 of a set is blank; 2 is ground, 3 a platform, 4 deadly water.
		Xnb("maps/tiles", new[] { "Texture2DReader" }, w =>
		{
			uint[] colours = { 0x00000000, 0x806040ff, 0x909090ff, 0x2040c0ff };
			w.Write(0);
			w.Write(128);
			w.Write(32);
			w.Write(1);
			w.Write(128 * 32 * 4);
			for (int i = 0; i < 128 * 32; i++)
			{
				uint c = colours[i % 128 / 32];
				w.Write(new[] { (byte)(c >> 24), (byte)(c >> 16), (byte)(c >> 8), (byte)c });
			}
		});
	}

	static void Audio()
	{
		foreach (string name in new[] { "shoot1", "pjong1", "bejong", "explosion1", "pjong2", "menu_change", "menu_select" })
			Sound("sounds/" + name);
		foreach (string name in new[] { "hr_titel", "hr_boss", "hr_stage", "hr_stage_ar", "hr_stage_sw", "hr_stage_lu", "harbour", "gain" })
			Song("music/" + name);
	}

	// ---- the engine's binary files ----------------------------------------------------------

	/// <summary>
	/// Big-endian ints and floats and strings with a 16-bit length, as StreamImpl reads them.
	/// </summary>
	class Be
	{
		MemoryStream bytes = new MemoryStream();

		public Be I(params int[] values)
		{
			foreach (int v in values)
				bytes.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
			return this;
		}

		public Be F(params float[] values)
		{
			foreach (float v in values)
				I(BitConverter.SingleToInt32Bits(v));
			return this;
		}

		public Be S(string text)
		{
			bytes.WriteByte((byte)(text.Length >> 8));
			bytes.WriteByte((byte)text.Length);
			bytes.Write(Encoding.Latin1.GetBytes(text));
			return this;
		}

		public void Save(string name)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(root + name));
			File.WriteAllBytes(root + name, bytes.ToArray());
		}
	}

	/// <summary>
	/// An emitter: the .g2d it emits (without extension), Emitter's type, offset, direction,
	/// speed and period or time.
	/// </summary>
	record Emit(string obj, int type, float x, float y, float direction, float speed, int atTime);

	/// <summary>
	/// A joint with one image, drawn centred on its position.
	/// </summary>
	record Joint(string id, string image, float x, float y, float alpha = 1, float scale = 1, Emit[] emitters = null, Joint[] children = null);

	/// <summary>
	/// One animation: its AnimationRunnerVariables type and its keyframes (time, pose).
	/// </summary>
	record Anim(int type, params (int time, Joint pose)[] frames);

	const int LOOP = 0, ONCE_STAND = 1, ONCE_REMOVE = 2;
	const int REPEATING_IMMEDIATE = 1, ONCE = 0;

	static void WriteJoint(Be b, Joint j)
	{
		b.S(j.id).S(j.image).F(0, 0, 0, j.x, j.y, 0, j.scale, j.scale).I(0).F(0, 0).I(1, 1).F(j.alpha).I(0);
		Emit[] emitters = j.emitters ?? new Emit[0];
		b.I(emitters.Length);
		foreach (Emit e in emitters)
			b.S(e.obj).I(e.type).F(e.x, e.y, e.direction).I(0).F(e.speed).I(e.atTime).S("");
		Joint[] children = j.children ?? new Joint[0];
		b.I(children.Length);
		foreach (Joint c in children)
			WriteJoint(b, c);
	}

	static void P2d(string name, params Anim[] anims)
	{
		Be b = new Be().I(anims.Length);
		foreach (Anim a in anims)
		{
			b.I(a.type, a.frames.Length);
			foreach (var f in a.frames)
			{
				b.I(f.time).S("null").I(0);
				WriteJoint(b, f.pose);
			}
		}
		b.Save("objects/" + name);
	}

	/// <summary>
	/// A still animation of one image.
	/// </summary>
	static Anim Still(string image, float y = 0) => new Anim(LOOP, (0, new Joint("body", image, 0, y)));

	/// <summary>
	/// A dying animation: the image fades out over 20 frames and the object is removed.
	/// </summary>
	static Anim Fade(string image, float y = 0) =>
		new Anim(ONCE_REMOVE, (0, new Joint("body", image, 0, y)), (20, new Joint("body", image, 0, y, 0)));

	const int ENEMY = 0, ENEMY_BULLET = 1, MAIN = 2, MAIN_BULLET = 3, NON_INTERACTIVE = 4, PICKUP = 5;

	/// <summary>
	/// A .g2d; the collision box (centre and size) is the same for each of its animations.
	/// </summary>
	static void G2d(string name, string p2d, int type, int animations, float[] box, int energy = 1, int score = 0,
		bool gravity = false, int jump = 0, int fall = 0, int idle = 0, int dead = 0, bool elevator = false,
		bool autoClip = true, bool collide = true, string script = "null", string deadScript = "null", int impact = 0, int collidesWith = 0)
	{
		Be b = new Be().S(name).S(p2d).I(type + 1, gravity ? 1 : 0, jump, fall, idle, dead, elevator ? 1 : 0,
			autoClip ? 1 : 0, 1, energy, score, collide ? 3 : 0, collidesWith).F(box).S(script).S(deadScript).I(impact, animations);
		for (int i = 0; i < animations; i++)
			b.I(1).F(box);
		b.Save("gameobjects/" + name);
	}

	static void Hero()
	{
		foreach (int n in new[] { 1, 2 })
		{
			string suffix = n == 1 ? "" : "_2";
			string image = "hero" + suffix + ".png";
			// emitter offsets are from the joint
			Emit[] fire = { new Emit("main_fire_" + n, REPEATING_IMMEDIATE, 10, -3, 180, 8, 8), new Emit("grenade_" + n, REPEATING_IMMEDIATE, 6, -9, 150, 4, 8) };
			Emit[] fireDown = { new Emit("main_fire_" + n, REPEATING_IMMEDIATE, 10, 0, 180, 8, 8), new Emit("grenade_" + n, REPEATING_IMMEDIATE, 6, -4, 150, 4, 8) };
			Joint stand = new Joint("body", image, 0, -15);
			Joint crouch = new Joint("body", image, 0, -8, 1, 0.6f);
			Anim firing(Joint pose) => new Anim(LOOP, (0, pose), (24, pose));
			// 0 walk, 1 jump, 2 fall, 3 look down, 4 stand, 5 fire standing, 6 fire walking or
			// jumping, 7 fire looking down, 8 dash, 9 dead.
			P2d("main_char" + suffix + ".p2d",
				// walking and firing while walking swap keeping their frame, so they have as many
				new Anim(LOOP, (0, stand), (24, new Joint("body", image, 0, -17))),
				Still(image, -15), Still(image, -15),
				new Anim(ONCE_STAND, (0, stand), (8, crouch)),
				Still(image, -15),
				firing(stand with { emitters = fire }), firing(stand with { emitters = fire }),
				firing(crouch with { emitters = fireDown }),
				Still(image, -12),
				Fade(image, -15));
			G2d("main_char" + suffix + ".g2d", "main_char" + suffix + ".p2d", MAIN, 10, new float[] { 0, -15, 10, 26 },
				energy: 10, gravity: true, jump: 1, fall: 2, idle: 4, dead: 9, autoClip: false);

			// main gun: fireCreated picks animation 0, 2 or 3 by fire power; 4 is the hit
			P2d("main_fire" + suffix + ".p2d", Still("shot.png"), Still("shot.png"), new Anim(LOOP, (0, new Joint("body", "shot.png", 0, 0, 1, 1.5f))),
				new Anim(LOOP, (0, new Joint("body", "shot.png", 0, 0, 1, 2))), Fade("spark.png"));
			G2d("main_fire_" + n + ".g2d", "main_fire" + suffix + ".p2d", MAIN_BULLET, 5, new float[] { 0, 0, 8, 6 }, energy: 50, dead: 4);

			P2d("grenade" + suffix + ".p2d", Still("grenade.png"), Fade("spark.png"));
			G2d("grenade_" + n + ".g2d", "grenade" + suffix + ".p2d", MAIN_BULLET, 2, new float[] { 0, -3, 6, 6 }, energy: 100, dead: 1,
				gravity: true, impact: 2);
			P2d("plasma" + suffix + ".p2d", Still("laser.png"), Fade("spark.png"));
			G2d("plasma" + suffix + ".g2d", "plasma" + suffix + ".p2d", MAIN_BULLET, 2, new float[] { 0, 0, 16, 4 }, energy: 10, dead: 1);
			P2d("main_rocket" + suffix + ".p2d", Still("rocket.png"), Fade("spark.png"));
			G2d("main_rocket" + suffix + ".g2d", "main_rocket" + suffix + ".p2d", MAIN_BULLET, 2, new float[] { 0, 0, 10, 6 }, energy: 20, dead: 1);
			P2d("main_homing" + suffix + ".p2d", Still("homing.png"), Fade("spark.png"));
			G2d("main_homing" + suffix + ".g2d", "main_homing" + suffix + ".p2d", MAIN_BULLET, 2, new float[] { 0, 0, 6, 6 }, energy: 50, dead: 1);

			// the pods trail the hero and fire the main gun with it
			Joint pod = new Joint("body", "pod.png", 0, 0);
			P2d("main" + suffix + "_pod.p2d", Still("pod.png"),
				new Anim(LOOP, (0, pod with { emitters = new[] { new Emit("main_fire_" + n, REPEATING_IMMEDIATE, 6, 0, 180, 8, 12) } }), (24, pod)));
			G2d("main" + suffix + "_pod.g2d", "main" + suffix + "_pod.p2d", NON_INTERACTIVE, 2, new float[] { 0, 0, 8, 8 },
				autoClip: false, collide: false);
		}

		P2d("main_sphere.p2d", Still("sphere.png", -12));
		G2d("main_sphere.g2d", "main_sphere.p2d", NON_INTERACTIVE, 1, new float[] { 0, -12, 24, 24 }, autoClip: false, collide: false);
		P2d("smart_bomb.p2d", new Anim(ONCE_REMOVE, (0, new Joint("body", "flash.png", 0, 0, 0.8f)), (30, new Joint("body", "flash.png", 0, 0, 0))));
		G2d("smart_bomb.g2d", "smart_bomb.p2d", NON_INTERACTIVE, 1, new float[] { 0, 0, 352, 192 }, autoClip: false, collide: false);
	}

	/// <summary>
	/// The pickup kinds in the order of pickups.p2d's animations, as Player.checkIfHit reads them.
	/// </summary>
	static (string, uint)[] Pickups =
	{
		("power", 0xffff00ff), ("grenade", 0xc0c0c0ff), ("jump", 0x00ff80ff), ("laser", 0xff60ffff),
		("homing", 0x60ffffff), ("rockets", 0xff8000ff), ("pod", 0xa0ffa0ff), ("shield", 0x4080ffff),
		("dash", 0x80ff00ff), ("bomb", 0xffffffff), ("points", 0xffd700ff)
	};

	static void Enemies()
	{
		Anim[] kinds = Array.ConvertAll(Pickups, p => Still("pickup_" + p.Item1 + ".png", -5));
		P2d("pickups.p2d", kinds);
		G2d("pickups.g2d", "pickups.p2d", PICKUP, kinds.Length, new float[] { 0, -5, 12, 12 }, gravity: true);

		P2d("enemy_bullet.p2d", Still("enemy_bullet.png"), Fade("spark.png"));
		G2d("enemy_bullet.g2d", "enemy_bullet.p2d", ENEMY_BULLET, 2, new float[] { 0, 0, 6, 6 }, dead: 1);

		// 0 alive, 1 dying, which drops a pickup chosen by the placement's extraInteger
		Emit[] drop = { new Emit("pickups", ONCE, 0, -10, 0, 0, 0) };
		void enemy(string name, float height, float[] box, int energy, int score, bool gravity, string script, Emit[] fire = null)
		{
			Joint body = new Joint("body", name + ".png", 0, -height / 2);
			Anim alive = fire == null ? new Anim(LOOP, (0, body)) : new Anim(LOOP, (0, body with { emitters = fire }), (120, body));
			P2d(name + ".p2d", alive, new Anim(ONCE_REMOVE, (0, body with { emitters = drop }), (20, body with { alpha = 0 })));
			G2d(name + ".g2d", name + ".p2d", ENEMY, 2, box, energy: energy, score: score, gravity: gravity, dead: 1,
				script: script);
		}
		enemy("walker", 20, new float[] { 0, -10, 18, 18 }, 100, 100, true, "walker.txt");
		enemy("flyer", 12, new float[] { 0, -6, 18, 10 }, 50, 200, false, "flyer.txt");
		enemy("shooter", 24, new float[] { 0, -12, 14, 22 }, 150, 300, true, "null",
			new[] { new Emit("enemy_bullet", ONCE, -8, -22, 0, 2, 60) });
		enemy("big", 40, new float[] { 0, -20, 36, 36 }, 600, 5000, true, "null",
			new[] { new Emit("enemy_bullet", ONCE, -20, -20, 10, 2, 40), new Emit("enemy_bullet", ONCE, -20, -20, 20, 2, 80) });
	}

	static void Stages()
	{
		// bosses: each fires at the hero; boss1c's body sends out its core, boss1c_energy, which
		// is what must be killed
		// their shots pass over a hero on the ground and hit a jumping one
		Emit[] fire = { new Emit("enemy_bullet", ONCE, -24, -30, 0, 2, 20), new Emit("enemy_bullet", ONCE, -24, -10, 20, 2, 40) };
		Joint boss = new Joint("body", "boss.png", 0, -24);
		foreach (string name in new[] { "submarine", "rail_boss", "boss1b" })
		{
			P2d(name + ".p2d", new Anim(LOOP, (0, boss with { emitters = fire }), (60, boss)), Fade("boss.png", -24));
			G2d(name + ".g2d", name + ".p2d", ENEMY, 2, new float[] { 0, -24, 44, 44 }, energy: 15000, score: 10000, dead: 1, autoClip: false);
		}
		P2d("boss1c.p2d", new Anim(ONCE_STAND, (0, boss with { emitters = new[] { new Emit("boss1c_energy", ONCE, -24, -24, 0, 0, 0) } }), (60, boss)));
		G2d("boss1c.g2d", "boss1c.p2d", ENEMY, 1, new float[] { 0, -24, 44, 44 }, autoClip: false, collide: false);
		Joint core = new Joint("body", "boss_core.png", 0, 0);
		P2d("boss1c_energy.p2d", new Anim(LOOP, (0, core with { emitters = fire }), (60, core)), Fade("boss_core.png"));
		G2d("boss1c_energy.g2d", "boss1c_energy.p2d", ENEMY, 2, new float[] { 0, 0, 16, 16 }, energy: 15000, score: 10000, dead: 1, autoClip: false);

		P2d("star.p2d", Still("star_a0.png"), Fade("star_a0.png"));
		G2d("star.g2d", "star.p2d", PICKUP, 2, new float[] { 0, 0, 12, 12 }, score: 500, dead: 1, autoClip: false);
		P2d("star_gold.p2d", Still("star_gold_a0.png"), Fade("star_gold_a0.png"));
		G2d("star_gold.g2d", "star_gold.p2d", PICKUP, 2, new float[] { 0, 0, 12, 12 }, score: 1000, dead: 1, autoClip: false);
		// a touched hostage shows its dialog and, rescued, fades away
		P2d("hostage.p2d", Still("hostage.png", -12), Fade("hostage.png", -12));
		G2d("hostage.g2d", "hostage.p2d", PICKUP, 2, new float[] { 0, -12, 12, 24 }, dead: 1, gravity: true, autoClip: false);
		// the raft's top is 5 pixels above the ground, so a hero on the ground stands on it; it
		// takes no shots
		P2d("raft.p2d", Still("raft.png", -1));
		G2d("raft.g2d", "raft.p2d", ENEMY, 1, new float[] { 0, -1, 64, 8 }, energy: 1000, elevator: true, autoClip: false, collidesWith: 2);
	}

	// ---- maps and scenes --------------------------------------------------------------------

	/// <summary>
	/// A map 6 tiles high with four layers; only the standing layer, 3, holds tiles. Each row
	/// string gives one tile value a column ('0' to '4').
	/// </summary>
	static void Map(string name, params string[] rows)
	{
		int width = rows[0].Length;
		Be b = new Be().I(width, rows.Length, 32, 32, 4);
		for (int layer = 0; layer < 4; layer++)
			foreach (string row in rows)
				foreach (char c in row)
					b.I(layer == 3 ? c - '0' : 0);
		b.I(4, 0, 1, 1, 2);
		b.Save("maps/" + name);
	}

	/// <summary>
	/// An object placement: it wakes when the camera comes within 16 pixels of it from the left.
	/// </summary>
	record Place(string g2d, float x, float y, string script = "null", int extra = 0, float direction = 0, float speed = 0, bool mirrored = false);

	static void Scene(string name, string map, params Place[] places)
	{
		Be b = new Be().S(map).S("tiles.png").I(0, 0, 352, 192).S("").I(4).I(4);
		for (int i = 0; i < 4; i++)
			b.F(0, 1);
		b.I(places.Length);
		foreach (Place p in places)
			b.I(0).S(p.g2d).I(p.mirrored ? 1 : 0, 0).S(p.script).F(p.x, p.y).I(0, 0).F(16).I(2).F(p.direction, p.speed, 0)
				.I(0, 0, p.extra);
		b.Save("scenes/" + name);
	}

	static void Scenes()
	{
		Map("intro.map",
			"000000000000000000000000000000",
			"000000000000000000000000000000",
			"000000000000000000000000000000",
			"000003330000000033300000000000",
			"000000000000000000000000000000",
			"222222222222222222222222222222");
		Scene("intro.s2d", "intro.map");

		string[] stage =
		{
			"00000000000000000000000000000000000000000000000000000000000000000000000000000000",
			"00000000000000000000000000000000000000000000000000000000000000000000000000000000",
			"00000000000000000000000000000000000000000000000000000000000000000000000000000000",
			"00000000003333000000000000000000333330000000000000000000333300000000000000000000",
			"00000000000000000000000000000000000000000000000000000000000000000000000000000000",
			"22222222222222222222222222222222222222222222222222222222222222222222222222222002",
		};
		Map("tst1a.map", stage);
		Map("bonus.map",
			"00000000000000000000",
			"00000000000000000000",
			"00000000000000000000",
			"00000333300000000000",
			"00000000000000000000",
			"22222222222222222222");
		Map("ending.map",
			"000000000000000000000000",
			"000000000000000000000000",
			"000000000000000000000000",
			"000000000000000000000000",
			"000000000000000000000000",
			"222222222222222222222222");
		string[] enemies = { "walker.g2d", "walker.g2d", "flyer.g2d", "shooter.g2d", "walker.g2d", "flyer.g2d", "big.g2d", "walker.g2d", "shooter.g2d" };
		float[] at = { 420, 560, 760, 900, 1100, 1300, 1600, 1850, 2100 };
		string[] bosses = { "submarine.g2d", "rail_boss.g2d", "boss1b.g2d", "boss1c.g2d" };
		string[] names = { "tst1a.s2d", "tst1b.s2d", "tst.s2d", "tst1c.s2d" };
		for (int n = 0; n < 4; n++)
		{
			List<Place> places = new List<Place>();
			for (int i = 0; i < enemies.Length; i++)
				places.Add(new Place(enemies[i], at[i], enemies[i] == "flyer.g2d" ? 60 : 160,
					enemies[i] == "walker.g2d" ? "walker.txt" : enemies[i] == "flyer.g2d" ? "flyer.txt" : "null", (i + n) % 7));
			// three stars, gold ones in stage 1D, and two hostages a stage
			string star = n == 3 ? "star_gold.g2d" : "star.g2d";
			places.Add(new Place(star, 400, 140));
			places.Add(new Place(star, 1060, 80));
			places.Add(new Place(star, 1880, 80));
			places.Add(new Place("hostage.g2d", 700, 160, "null", 2 * n));
			places.Add(new Place("hostage.g2d", 1500, 160, "null", 2 * n + 1));
			places.Add(new Place(bosses[n], 80 * 32 - 100, 150));
			Scene(names[n], "tst1a.map", places.ToArray());
		}
		foreach (string bonus in new[] { "bonus_stage.s2d", "bonus_stage_b.s2d", "bonus_stage_c.s2d" })
			Scene(bonus, "bonus.map", new Place("star.g2d", 380, 140), new Place("star_gold.g2d", 520, 140));
		Scene("ending_good.s2d", "ending.map", new Place("raft.g2d", 400, 160));
		Scene("ending_bad.s2d", "ending.map", new Place("hostage.g2d", 400, 160, "null", 8));
	}

	// ---- windows ----------------------------------------------------------------------------

	record Button(string label, string action, string parameter);

	/// <summary>
	/// A window: name, title lines and buttons. A window with buttons gets a focus group of the
	/// same name, as large as its number of buttons.
	/// </summary>
	record Win(string name, string[] lines, params Button[] buttons);

	const int UP = 0, DOWN = 1;

	static void WindowFile(string file, params Win[] windows)
	{
		Be b = new Be();
		List<Win> grouped = new List<Win>(windows).FindAll(w => w.buttons.Length > 0);
		b.I(grouped.Count);
		foreach (Win w in grouped)
			b.S(w.name).I(w.buttons.Length, 1, DOWN, UP).S("sounds/menu_change.wav").S("sounds/menu_select.wav");
		b.I(windows.Length);
		foreach (Win w in windows)
		{
			int height = 16 + 12 * w.lines.Length + 12 * w.buttons.Length;
			b.S(w.name).I(56, (192 - height) / 2, 240, height).S("window_bkg.png").F(0.9f).I(w.lines.Length + w.buttons.Length);
			int y = 8;
			foreach (string line in w.lines)
			{
				b.I(1).S(line).I(0, y, 240, 8, 1, 0).S("font.png").S("").I(0);
				y += 12;
			}
			foreach (Button button in w.buttons)
			{
				b.I(0).S(button.label).S(w.name).I(0, y, button.label.Length * 8, 8).S("font.png").S("").I(1, 0).S(button.action).S(button.parameter);
				y += 12;
			}
		}
		b.Save("windows/" + file);
	}

	static Button Game(string label, string parameter) => new Button(label, "GAME", parameter);

	static Button Show(string label, string window) => new Button(label, "WINDOW", window);

	static Button ToHiscores() => Game("menu", "return_to_menu_show_hiscore");

	static void Windows()
	{
		WindowFile("title.w2d",
			new Win("title_screen", new[] { "main menu" }, Game("start game", "start_game"), Show("hiscores", "hiscore_list"),
				Game("full screen", "full_screen"), Game("windowed", "windowed_screen"), Game("exit", "exit_game")),
			new Win("trial_game_2", new[] { "buy the full game?" }, Game("buy", "buy_game"), Game("exit", "exit_game2")),
			new Win("failed_to_buy", new[] { "purchase failed" }, Show("back", "title_screen")),
			new Win("controller", new[] { "arrows move", "up jumps", "fire 1 shoots", "start pauses" }, Show("ok", "")));
		List<Win> dialogs = new List<Win>();
		for (int i = 1; i <= 8; i++)
			dialogs.Add(new Win("dialog_" + i, new[] { "hostage " + i, "thank you!" }, Show("ok", "")));
		dialogs.Add(new Win("bad_ending", new[] { "the end?", "not all stars found" }, ToHiscores()));
		dialogs.Add(new Win("good_ending", new[] { "the end", "all hostages home" }, ToHiscores()));
		WindowFile("dialog_1.w2d", dialogs.ToArray());
		WindowFile("pause.w2d",
			new Win("pause_menu", new[] { "pause" }, Show("resume", ""), Game("menu", "return_to_menu"), Game("hiscores", "return_to_menu_show_hiscore")),
			new Win("trial_game", new[] { "trial over" }, Game("buy", "buy_game"), ToHiscores()),
			new Win("game_over", new[] { "game over" }, ToHiscores()));
		List<Win> stage = new List<Win>();
		foreach (string s in new[] { "1a", "1b", "1c", "1d", "bonus" })
			stage.Add(new Win("stage_get_ready_" + s, new[] { "stage " + s, "get ready" }));
		for (int i = 0; i <= 3; i++)
			stage.Add(new Win("stage_complete_" + i + "_stars", new[] { "stage complete", i + " stars" }));
		stage.Add(new Win("stage_complete_all_gold_stars", new[] { "all gold stars" }));
		stage.Add(new Win("stage_complete_not_all_gold_stars", new[] { "gold stars missing" }));
		WindowFile("stage_complete.w2d", stage.ToArray());
	}
}

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using com.alrania.engine;
using GameEngine2D.AdapterImpls;
using com.alrania.engine.games;

namespace GameEngine2D {
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public class Game1 : Game {

		/// <summary>
		/// Created in the constructor, before the graphics device exists, so back-buffer
		/// preferences can be applied at startup.
		/// </summary>
		public GraphicsDeviceManager graphics;
		public SpriteBatch spriteBatch;

		/// <summary>
		/// Rebuilt by reload together with the Oscar instance it is given.
		/// </summary>
		private Engine engine;

		Oscar oscar;

		Texture2D frame;

		/// <summary>
		/// Off-screen target the engine draws into each frame before it is scaled onto the back
		/// buffer.
		/// </summary>
		RenderTarget2D tempScreen;

		/// <summary>
		/// Windowed placement of the game screen inside the frame, centred in the back buffer.
		/// </summary>
		Rectangle rect;

		Rectangle fullScreenRect;
		Rectangle frameRect;
		public bool fullScreen;

		/// <summary>
		/// 1056x576 is exactly three times the 352x192 render target, so pixel art scales by a
		/// whole number. 1280x720 is not a whole multiple.
		/// </summary>
		int bufferWidth = 1280;
		int bufferHeight = 720;
		int windowSizeW = 1056;
		int windowSizeH = 576;
		int fullScreenWindowSizeW = 1280;
		int fullScreenWindowSizeH = 720;

		/// <summary>
		/// Per player slot: whether a gamepad has been claimed, which PlayerIndex it is, and its
		/// loop position 0-3. -1 means unclaimed.
		/// </summary>
		bool[] controllerSelected = new bool[2];
		PlayerIndex[] controllerSelectedIndex = new PlayerIndex[2];
		int[] controllerSelectedIntIndex = { -1, -1 };
		InputAdapterImpl[] input;
		public AdapterCollectionImpl adapterCollection;
		bool fourThree;
		PlayerIndex index;

		/// <summary>
		/// simulateTrial forces Guide trial mode so the purchase path can be exercised without a
		/// real trial licence.
		/// </summary>
		public Game1(bool simulateTrial)
			: base() {

			if (simulateTrial) {
				Guide.SimulateTrialMode = true;
			}

			input = new InputAdapterImpl[2];

			// With the defaults this gives (1280-1056)/2 = 112 and (720-576)/2 = 72, so a 112 px
			// border left and right and 72 px top and bottom.
			rect = new Rectangle((bufferWidth - windowSizeW) / 2,
				(bufferHeight - windowSizeH) / 2, windowSizeW, windowSizeH);

			// The full-screen sizes equal the buffer sizes, so this rectangle starts at 0,0 and
			// covers the whole back buffer.
			fullScreenRect = new Rectangle((bufferWidth
				- fullScreenWindowSizeW) / 2,
				(bufferHeight - fullScreenWindowSizeH) / 2,
				fullScreenWindowSizeW, fullScreenWindowSizeH);

			this.graphics = new GraphicsDeviceManager(this);
			Content.RootDirectory = "Content";

			graphics.PreferredBackBufferWidth = bufferWidth;
			graphics.PreferredBackBufferHeight = bufferHeight;
			graphics.ApplyChanges();

			input[0] = new InputAdapterImpl();
			input[1] = new InputAdapterImpl();
			adapterCollection = new AdapterCollectionImpl(this, input);
		}

		/// <summary>
		/// Each call flips between 640x480 and 1280x720. The game screen then fills the buffer with
		/// no border.
		/// </summary>
		private void changeAspect() {
			fourThree = !fourThree;

			if (fourThree) {
				bufferWidth = 640;
				bufferHeight = 480;
				windowSizeW = 640;
				windowSizeH = 480;
			} else {
				bufferWidth = 1280;
				bufferHeight = 720;
				windowSizeW = 1280;
				windowSizeH = 720;
			}

			rect = new Rectangle((bufferWidth - windowSizeW) / 2,
				(bufferHeight - windowSizeH) / 2, windowSizeW, windowSizeH);

			graphics.PreferredBackBufferWidth = bufferWidth;
			graphics.PreferredBackBufferHeight = bufferHeight;
			graphics.ApplyChanges();
		}

		/// <summary>
		/// Allows the game to perform any initialization it needs to before starting to run.
		/// This is where it can query for any required services and load any non-graphic
		/// related content.  Calling base.Initialize will enumerate through any components
		/// and initialize them as well.
		/// </summary>
		protected override void Initialize() {
			// Guide and Gamer.SignedInGamers, used in Update and buyGame, depend on this component
			// being registered.
			Components.Add(new GamerServicesComponent(this));
			base.Initialize();
		}

		/// <summary>
		/// LoadContent will be called once per game and is the place to load
		/// all of your content.
		/// </summary>
		protected override void LoadContent() {
			// Create a new SpriteBatch, which can be used to draw textures.
			spriteBatch = new SpriteBatch(GraphicsDevice);

			// Image2DImpl draws through these static references, so they must be set before the
			// engine draws anything.
			Image2DImpl.graphicsDevice = GraphicsDevice;
			Image2DImpl.SpriteBatch = spriteBatch;

			tempScreen = new RenderTarget2D(GraphicsDevice,
				352,
				192,
				false, SurfaceFormat.Color, DepthFormat.Depth24);

			frame = Content.Load<Texture2D>("resources/xbox_frame");

			frameRect = new Rectangle(
				0, 0, bufferWidth, bufferHeight
			);

			oscar = new Oscar("press start button", true);
			engine = new Engine(adapterCollection, oscar);
		}

		private void reload() {
			oscar = new Oscar("press start button", true);
			engine = new Engine(adapterCollection, oscar);
		}

		/// <summary>
		/// UnloadContent will be called once per game and is the place to unload
		/// all content.
		/// </summary>
		protected override void UnloadContent() {
		}

		/// <summary>
		/// Allows the game to run logic such as updating the world,
		/// checking for collisions, gathering input, and playing audio.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Update(GameTime gameTime) {

			// Sound is updated even when the engine is paused by the checks below.
			SoundAdapterImpl.update();

			// Buttons are cleared and then OR-ed together from every source each frame, so a
			// button counts as pressed if any mapped input is held this frame.
			clearInput(0);
			clearInput(1);

			// Vibration fades by 0.01 per frame below and is clamped here. It never goes negative
			// when checkInput reads it.
			if (input[0].vibrationStrength <= 0) {
				input[0].vibrationStrength = 0;
			}
			if (input[1].vibrationStrength <= 0) {
				input[1].vibrationStrength = 0;
			}

			index = PlayerIndex.One;
			int connectedPads = 0;
			// Polls all four pads. A claimed pad feeds only its own slot. An unclaimed slot can be
			// claimed by Start on any connected pad.
			for (int i = 0; i < 4; i++) {
				GamePadState gamepadState = GamePad.GetState(index);
				if (gamepadState.IsConnected) {
					connectedPads++;
					for (int j = 0; j < 2; j++) {
						if (controllerSelected[j]) {
							if (controllerSelectedIndex[j] == index) {
								if (Gamer.SignedInGamers[index] != null) {
									adapterCollection.resources.name[j] = Gamer.SignedInGamers[index].Gamertag;
								}
								checkInput(index, j);
							}
						} else {
							// Skips a pad already held by the other slot. Because slot 0 is
							// handled first, one press of Start on a free pad claims only slot 0
							// in that frame.
							if (!controllerSelected[j] && controllerSelectedIntIndex[(j + 1) % 2] != i) {

								// Start stays set for the claiming frame, so the engine also sees
								// that press.
								input[j].startButton |= gamepadState.Buttons.Start == ButtonState.Pressed;
								if (input[j].startButton) {
									controllerSelectedIndex[j] = index;
									controllerSelected[j] = true;
									controllerSelectedIntIndex[j] = i;
								}
							}
						}
					}
				} else {
					if (controllerSelected[0] && index == controllerSelectedIndex[0]) {
						// Losing player one's pad forces connectedPads below zero. The other three pads
						// can add at most 3, leaving -7, so the engine is paused.
						connectedPads = -10;
					}
				}
				index = (PlayerIndex)((int)index + 1);
			}

			checkKeyboardInput(0);

			input[0].vibrationStrength -= 0.01f;
			input[1].vibrationStrength -= 0.01f;

			// The engine only advances when the window is active and at least one pad is
			// connected. A true result from engine.update ends the game.
			if (IsActive) {
				if (connectedPads > 0) {
					if (engine.update()) {
						Exit();
						return;
					}
				}
			}

			base.Update(gameTime);
		}

		public bool isInTrialMode() {
			return Guide.IsTrialMode;
		}

		/// <summary>
		/// Opens the marketplace only when the pad claimed by slot index belongs to a signed-in
		/// gamer allowed to buy content, the game is in trial mode and the Guide is not already
		/// showing. Returns whether it opened.
		/// </summary>
		public bool buyGame(int index) {
			bool buyInSession = false;
			PlayerIndex playerIndex = PlayerIndex.One;
			foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers) {
				if (signedInGamer.PlayerIndex == controllerSelectedIndex[index] && signedInGamer.Privileges.AllowPurchaseContent) {
					buyInSession = true;
					playerIndex = signedInGamer.PlayerIndex;
					break;
				}
			}

			if (buyInSession && Guide.IsTrialMode && !Guide.IsVisible) {
				Guide.ShowMarketplace(playerIndex);
				return true;
			}
			return false;
		}

		private void clearInput(int index) {

			input[index].fireButton1 = false;
			input[index].fireButton2 = false;
			input[index].fireButton3 = false;
			input[index].fireButton4 = false;
			input[index].startButton = false;
			input[index].backButton = false;
			input[index].leftButton = false;
			input[index].rightButton = false;
			input[index].upButton = false;
			input[index].downButton = false;
		}

		private void checkInput(PlayerIndex playerIndex, int index) {

			GamePadState gamePadState;
			GamePadCapabilities capabilities = GamePad.GetCapabilities(playerIndex);
			// Guitar controllers are ignored entirely: they get no input and no vibration.
			if (capabilities.GamePadType == GamePadType.Guitar || capabilities.GamePadType == GamePadType.AlternateGuitar) {
				return;
			}

			gamePadState = GamePad.GetState(playerIndex);

			input[index].gamePadIndex = playerIndex;
			input[index].fireButton1 |= gamePadState.Buttons.A == ButtonState.Pressed;
			input[index].fireButton2 |= gamePadState.Buttons.B == ButtonState.Pressed;
			input[index].fireButton3 |= gamePadState.Buttons.X == ButtonState.Pressed;
			input[index].fireButton4 |= gamePadState.Buttons.Y == ButtonState.Pressed;
			input[index].startButton |= gamePadState.Buttons.Start == ButtonState.Pressed;
			input[index].backButton |= gamePadState.Buttons.Back == ButtonState.Pressed;

			input[index].leftButton |= gamePadState.DPad.Left == ButtonState.Pressed;
			input[index].rightButton |= gamePadState.DPad.Right == ButtonState.Pressed;
			input[index].upButton |= gamePadState.DPad.Up == ButtonState.Pressed;
			input[index].downButton |= gamePadState.DPad.Down == ButtonState.Pressed;

			// The left stick counts as a d-pad direction past 0.4 of full deflection, which leaves
			// a dead zone near the centre.
			input[index].leftButton |= gamePadState.ThumbSticks.Left.X < -0.4f;
			input[index].rightButton |= gamePadState.ThumbSticks.Left.X > 0.4f;
			input[index].upButton |= gamePadState.ThumbSticks.Left.Y > 0.4f;
			input[index].downButton |= gamePadState.ThumbSticks.Left.Y < -0.4f;

			if (input[index].vibrationStrength >= 0) {
				GamePad.SetVibration(playerIndex, input[index].vibrationStrength, 0);
			}
		}

		/// <summary>
		/// The keyboard always feeds player one, whether or not that slot has claimed a pad. A acts
		/// as Start.
		/// </summary>
		private void checkKeyboardInput(int index) {
			input[index].leftButton |= Keyboard.GetState().IsKeyDown(Keys.Left);
			input[index].rightButton |= Keyboard.GetState().IsKeyDown(Keys.Right);
			input[index].upButton |= Keyboard.GetState().IsKeyDown(Keys.Up);
			input[index].downButton |= Keyboard.GetState().IsKeyDown(Keys.Down);

			input[index].fireButton1 |= Keyboard.GetState().IsKeyDown(Keys.Z);
			input[index].fireButton2 |= Keyboard.GetState().IsKeyDown(Keys.X);
			input[index].fireButton3 |= Keyboard.GetState().IsKeyDown(Keys.C);
			input[index].fireButton4 |= Keyboard.GetState().IsKeyDown(Keys.V);

			input[index].startButton |= Keyboard.GetState().IsKeyDown(Keys.A);
		}

		/// <summary>
		/// This is called when the game should draw itself.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Draw(GameTime gameTime) {

			// Pass one: the engine draws at 352x192 into tempScreen. Pass two: the result is
			// scaled onto the back buffer with point sampling, which keeps pixels sharp.
			GraphicsDevice.SetRenderTarget(tempScreen);
			GraphicsDevice.Clear(Color.Black);
			spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
			engine.draw();
			spriteBatch.End();

			// Reset after every frame so the depth values Image2DImpl hands out for FrontToBack
			// sorting start again from zero.
			Image2DImpl.zOrderCounter = 0;

			GraphicsDevice.SetRenderTarget(null);
			GraphicsDevice.Clear(Color.Black);

			spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
			if (fullScreen) {
				spriteBatch.Draw(tempScreen, fullScreenRect, Color.White);
			} else {
				spriteBatch.Draw(tempScreen, rect, Color.White);
			}

			// The frame is drawn after the game screen over the whole back buffer; alpha blending
			// lets the game show through its transparent middle.
			spriteBatch.Draw(frame, frameRect, Color.White);
			spriteBatch.End();

			base.Draw(gameTime);
		}
	}
}

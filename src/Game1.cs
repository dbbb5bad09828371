/*
 * Runs the game's outer shell: it loads the shared fonts, textures, sounds and songs into static
 * fields that other classes read, then drives a screen state machine (title, main menu, single
 * game, high scores, credits) from Update and Draw. Each frame it polls four gamepads and the
 * keyboard. The static hit helpers compare that poll with the previous frame's, which Update
 * copies only after every screen has handled input. Menu changes call IgnoreInput to block menu
 * input for a short window measured on an accumulated millisecond clock. Starting a game builds an
 * AirAssaultGame, subscribes to its resetToMenu event and switches music; that event later returns
 * control to the main menu.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace AirAssault {
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game {
        /// <summary>
        /// Created in the constructor, where the preferred back-buffer size is set before the
        /// graphics device exists.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        #region Global Variables
        /// <summary>
        /// Assigned only by the GetDevice callback of the storage selector. While it is null, the
        /// title screen offers the selector once per visit.
        /// </summary>
        public static StorageDevice squeeDevice;
        public static StorageContainer squeeContainer;

        public static bool debug = false;

        //global game state data
        public static GameState gameState = GameState.TITLESCREEN;
        /// <summary>
        /// 1280x720 is handed to the graphics manager as the back-buffer size and is the base for
        /// the centre point and title-safe area computed in Initialize. Changing these after
        /// Initialize leaves those derived values stale.
        /// </summary>
        public static int ScreenWidth = 1280; //16:9 aspect ratio
        public static int ScreenHeight = 720;
        /// <summary>
        /// An inset of 15% on every side, computed in Initialize. At 1280x720 that is 192 and 108
        /// pixels, giving the rectangle (192, 108, 896, 504).
        /// </summary>
        public static Rectangle TitleSafeArea;
        public static int CenterScreenX;
        public static int CenterScreenY;
        public static float StandardVolume = 0.7f; //standard reference volume to fetch
        /// <summary>
        /// Centred on the screen centre at zoom 1. Its transform is passed to the world-space
        /// sprite batches of the game and menu screens.
        /// </summary>
        Camera2D camera;
        /// <summary>
        /// Milliseconds summed from ElapsedGameTime in Update. It is the shared clock for the
        /// animation tick and for the input-ignore window.
        /// </summary>
        int currentTime;
        int lastTime;
        /// <summary>
        /// Advances once for every tick of more than 99 ms. The title screen reads it modulo 6 to
        /// swap the colours of the prompt words.
        /// </summary>
        int anim; //misc texture switching timer tracker

        /// <summary>
        /// Static so that the static IsKeyHit can compare this frame's keyboard with the last one.
        /// </summary>
        static KeyboardState curKs;
        static KeyboardState lastKs;
        /// <summary>
        /// Four entries indexed by PlayerIndex and allocated in the constructor. curGps is refilled
        /// at the start of Update and copied into lastGps at its end.
        /// </summary>
        static GamePadState[] curGps;
        static GamePadState[] lastGps;
        /// <summary>
        /// Deflection a stick axis must cross, in either direction, before the thumbstick "hit"
        /// helpers report a move.
        /// </summary>
        static float thumbMargin = 0.5f;

        /// <summary>
        /// One slot per controller. InitiateLocalMultiLobbyPlayer fills a slot, and
        /// StartMultiPlayergame reads the slot only when the matching playersActive flag is set.
        /// </summary>
        Player[] localPlayers;
        bool[] playersActive;
        /// <summary>
        /// Four 300x200 rectangles laid out as a 2x2 grid in the upper right of the title-safe
        /// area. Their positions are computed in Initialize.
        /// </summary>
        Rectangle[] multiBoxes;

        /// <summary>
        /// Set by IgnoreInput. Update clears it once more than ignoreDuration milliseconds have
        /// passed since ignoreInputTimer, measured on currentTime.
        /// </summary>
        bool ignoreInput;
        int ignoreInputTimer;
        int ignoreDuration;

        /// <summary>
        /// A single shared generator, created in the constructor, for any code that needs random
        /// numbers.
        /// </summary>
        public static System.Random randomNumber; //global randomnumber

        //main menu
        int mainMenuSelection;

        //high scores
        HighScoreEntry[] spHighScores;
        /// <summary>
        /// Loaded together with the single-player table each time the High Scores item is chosen,
        /// so the tables on screen are refreshed on every visit.
        /// </summary>
        HighScoreEntry[] multiHighScores;
        /// <summary>
        /// Chooses which DrawHighScores overload Draw calls in the high-scores state. Choosing the
        /// menu item sets it to true.
        /// </summary>
        bool showSinglePlayerHighScores;
        #endregion

        #region Global Assets
        /// <summary>
        /// Public static assets stay null until LoadContent has run. Other classes can draw with
        /// them only after that.
        /// </summary>
        public static Texture2D crossHairCursorTex;

        public static Texture2D debugTexture;
        public static Texture2D debugCircleTexture;

        public static Texture2D currencyTexture;

        public static Texture2D currencyOnSideTexture;

        //airplane target textures
        public static Texture2D maxShieldTex;
        public static Texture2D medShieldTex;
        public static Texture2D lowShieldTex;

        //icon textures for HUD
        public static Texture2D shieldIconTex;
        public static Texture2D laserIconTex;
        public static Texture2D turretIconTex;

        public static Texture2D missle1texture; //homing missle

        //title screen textures
        Texture2D mainMenuBGTex;
        Texture2D dalrotoLogoTex;
        Texture2D DPSFlogo;
        public static Texture2D fireTex;
        public static Texture2D rainbowTex;

        //Fonts
        public static SpriteFont showcard18pt; //hudfont
        public static SpriteFont showcard24pt; //bigger hud font and highscores fonts
        public static SpriteFont showcard36pt; //introtext and game over text
        public static SpriteFont showcard60pt; //title menu text

        /// <summary>
        /// HotPink with alpha 128, set in LoadContent. It fills the backing panel behind the
        /// high-score tables, which are drawn in a non-premultiplied batch, so the panel shows at
        /// half opacity.
        /// </summary>
        public static Color bgPinkTransparent;

        //Xbox Controller Textures
        public static Texture2D xbAbtnTex;
        public static Texture2D xbBbtnTex;
        public static Texture2D xbXbtnTex;
        public static Texture2D xbYbtnTex;
        public static Texture2D xbBackBtnTex;
        public static Texture2D xbStartBtnTex;
        public static Texture2D xbRightShoulderTex;
        public static Texture2D xbLeftShoulderTex;
        public static Texture2D xbRightTriggerTex;
        public static Texture2D xbLeftTriggerTex;

        //flying object textures;
        //0 - airplane01
        //1 - airplane02
        public static Texture2D[] flyingObjectTextures;

        /// <summary>
        /// Six frames, filled from kittyMissile01 to kittyMissile06 by LoadCatMissileTextures.
        /// </summary>
        public static Texture2D[] catMissileTextures; //eye of hellfire textures
        public static Texture2D[] catPlaneTextures; //Cat plane textures

        /// <summary>
        /// Six eggs allocated in the constructor. The menu draws index 0 behind unselected items
        /// and index 5 behind the selected one.
        /// </summary>
        Texture2D[] eggTextures;
        public static Texture2D[] eggBombTextures;

        /// <summary>
        /// Stretched over the whole screen behind the title text.
        /// </summary>
        private Texture2D titleScreenTexture;
        #endregion

        #region Sounds

        /// <summary>
        /// Sound effects are public static so that game objects can play them after
        /// LoadAudioContent has filled them.
        /// </summary>
        public static SoundEffect missleFireSound;
        public static SoundEffect explosionSound;
        public static SoundEffect bigSqueeSound;
        public static SoundEffect laserSound;
        public static SoundEffect swordSound;
        public static SoundEffect shieldZapSound;
        public static SoundEffect powerUpSound;
        public static SoundEffect shieldDownSound;
        /// <summary>
        /// Three hit variants, loaded from CatHit03 to CatHit05.
        /// </summary>
        public static SoundEffect[] catHitSounds;
        public static SoundEffect pewSound;

        /// <summary>
        /// Four clips, loaded from CatPlane01 to CatPlane04.
        /// </summary>
        public static SoundEffect[] catTalkSounds;

        #endregion

        #region Music
        /// <summary>
        /// Plays, repeating, on the title screen and the menus. It restarts when a game resets to
        /// the menu.
        /// </summary>
        public static Song titleSong;
        /// <summary>
        /// Started by StartSinglePlayerGame at a lower volume than the title song.
        /// </summary>
        public static Song gameSong1;
        #endregion

        /// <summary>
        /// Null until a game is started. Update and Draw reach it only in the SINGLEGAME state, and
        /// the menu sets that state in the same step that builds the game.
        /// </summary>
        AirAssaultGame aaGame;
        /// <summary>
        /// Keeps the storage selector to a single showing per title-screen visit. Backing out of
        /// the main menu clears it so the selector can be offered again.
        /// </summary>
        bool hasAskedForStorage;
        /// <summary>
        /// Handed to BeginShowSelector as the async state object.
        /// </summary>
        object storageState;

        /// <summary>
        /// Built in LoadContent. It is updated and drawn on the main menu, high-score and credits
        /// screens, but not on the title screen.
        /// </summary>
        MainMenuStuff menuManager;

        /// <summary>
        /// Created during static initialisation. LoadContent loads its audio, and Update advances
        /// it only while a single game is running.
        /// </summary>
        public static AudioHelper gameDialogue = new AudioHelper();

        /// <summary>
        /// Sizes every per-player array for four controllers. It sets the back-buffer size before
        /// the device is created and registers the gamer-services component, which the Guide and
        /// SignedInGamer calls elsewhere in the class depend on.
        /// </summary>
        public Game1() {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            randomNumber = new System.Random();
            curGps = new GamePadState[4];
            lastGps = new GamePadState[4];
            playersActive = new bool[4];
            localPlayers = new Player[4];
            eggTextures = new Texture2D[6];

            graphics.PreferredBackBufferWidth = ScreenWidth;
            graphics.PreferredBackBufferHeight = ScreenHeight;

            //these are the bounding boxes for the player windows in multiplayer
            multiBoxes = new Rectangle[4];

            // Without this component, the Guide and SignedInGamer calls made from the menus and
            // from StartSinglePlayerGame fail.
            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Derives the screen centre, the title-safe area, the camera and the multiplayer boxes
        /// from ScreenWidth and ScreenHeight. It does all of this before base.Initialize, which in
        /// XNA goes on to call LoadContent.
        /// </summary>
        protected override void Initialize() {
            //calculate center screen 
            float ratio = 0.15f;
            CenterScreenX = ScreenWidth / 2;
            CenterScreenY = ScreenHeight / 2;
            int x_margin = (int)(Game1.ScreenWidth * ratio);
            int y_margin = (int)(Game1.ScreenHeight * ratio);
            // With the default size, this is x_margin 192 and y_margin 108, so the area runs from
            // (192, 108) with width 1280 - 384 = 896 and height 720 - 216 = 504.
            TitleSafeArea = new Rectangle(x_margin, y_margin, Game1.ScreenWidth - 2 * x_margin, Game1.ScreenHeight - 2 * y_margin);

            // Focusing on the screen centre at zoom 1 leaves world coordinates lined up with
            // screen pixels, so menu layout computed in screen space stays valid inside camera
            // batches.
            camera = new Camera2D(CenterScreenX, CenterScreenY, false, false, 0, 0);
            camera.SetFocus(new Vector2(CenterScreenX, CenterScreenY));
            camera.Zoom = 1.0f;

            int vert_offset = 30;
            int horiz_off = 5;

            int box_width = 300;
            int box_height = 200;

            // TitleSafeArea.Right is 1088 by default. Box 0 starts at 1088 - 600 - 10 = 478 and
            // box 1 at 1088 - 300 - 5 = 783, both at y 108 + 30 = 138. Each box is 300 wide, so
            // the two sit 5 pixels apart.
            multiBoxes[0] = new Rectangle(Game1.TitleSafeArea.Right - box_width * 2 - horiz_off * 2, Game1.TitleSafeArea.Top + vert_offset,
                                          box_width, box_height);

            multiBoxes[1] = new Rectangle(Game1.TitleSafeArea.Right - box_width - horiz_off, Game1.TitleSafeArea.Top + vert_offset,
                                          box_width, box_height);

            
            // The second row starts at 108 + 200 + 30 + 5 = 343, which leaves a 5-pixel gap below
            // the first row. Box 2 reuses box 0's left edge and box 3 reuses box 1's, giving a 2x2
            // grid.
            multiBoxes[2] = new Rectangle(multiBoxes[0].Left, Game1.TitleSafeArea.Top + box_height + vert_offset + horiz_off,
                                          box_width, box_height);
            multiBoxes[3] = new Rectangle(multiBoxes[1].Left, multiBoxes[2].Top,
                                          box_width, box_height);


            // Runs after all the layout values above are set.
            base.Initialize();
        }

        #region Load & Unload Content
        /// <summary>
        /// Loads every shared asset group first. Only then does it initialise the static managers,
        /// build the menu manager and start the title song.
        /// </summary>
        protected override void LoadContent() {
            //Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Color is a struct, so this copies HotPink and only the copy's alpha is halved to
            // 128.
            bgPinkTransparent = Color.HotPink;
            bgPinkTransparent.A = 128;

            LoadDebugTexturesAndFonts();
            LoadGameTextures();
            LoadAudioContent();
            LoadMusic();
            // Takes the same ContentManager as the loaders above, so the dialogue audio comes from
            // the same content root.
            gameDialogue.LoadAudioContent(Content);
            LoadXboxControllerTextures();
            LoadCatMissileTextures();
            LoadCatPlaneTextures();

            CollectableObject.Initialize();
            FloatingText.Initialize();
            ParticleManager.Initialize(base.Content);
            RumbleManager.Initialize();

            menuManager = new MainMenuStuff();

            // The title song repeats at half volume until StartSinglePlayerGame replaces it.
            MediaPlayer.Play(titleSong);
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = 0.5f;
        }

        protected override void UnloadContent() {
            // The only cleanup done here is stopping controller rumble through RumbleManager.
            RumbleManager.StopAllRumbling();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Runs in a fixed order each frame: advance the clock and animation tick, let any
        /// input-ignore window expire, poll all controllers, dispatch to the current screen, update
        /// particles and rumble, and finally save this frame's input as "last". That last step must
        /// stay at the end, or the hit helpers would compare a state with itself and never report a
        /// press.
        /// </summary>
        protected override void Update(GameTime gameTime) {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
            // The tick fires once the clock has moved at least 100 ms past lastTime. At a steady
            // 16 ms per frame the clock reaches 112, so anim advances and lastTime becomes 112.
            // Any time beyond 100 ms is dropped rather than carried over.
            if (currentTime - lastTime > 99) {
                anim++;
                lastTime = currentTime;
            }

            //handle input ignoring to prevent accidentaly selecting
            if (ignoreInput && currentTime - ignoreInputTimer > ignoreDuration) {
                ignoreInput = false;
            }


            //get current xbox controller input
            for (int i = 0; i < 4; i++) {
                // Polls all four slots on every frame, so any of the four controllers can drive
                // the menus.
                curGps[i] = GamePad.GetState((PlayerIndex)i);
            }

            //get current keyboard input
            curKs = Keyboard.GetState();

            //switch through game screens
            switch (gameState) {
                case GameState.TITLESCREEN:
                    // Menu input is skipped while the system Guide overlay is open or an ignore
                    // window is active. Otherwise each controller is handled in turn, and a press
                    // on any of them counts.
                    if (!Guide.IsVisible && !ignoreInput) {
                        for (int i = 0; i < 4; i++) {
                            PlayerIndex index = (PlayerIndex)i;
                            HandleTitleScreenInput(index);
                        }
                    }
                    break;
                case GameState.MAINMENU:
                    if (!Guide.IsVisible && !ignoreInput) {
                        for (int i = 0; i < 4; i++) {
                            PlayerIndex index = (PlayerIndex)i;
                            HandleMainMenuInput(index);
                        }
                    }
                    // The menu manager and floating text advance on every menu frame, even while
                    // input is being ignored.
                    menuManager.Update(gameTime);

                    FloatingText.Update(gameTime);

                    //for the DALROTO Logo add particles
                    if (mainMenuSelection == 2) {
                        float x = TitleSafeArea.Center.X - 234 + ((float)randomNumber.Next(0, 101) / 100) * 468;
                        float vy = randomNumber.Next(-100, 100) / 100f;
                        ParticleManager.AddParticle(x, 544, GameHelpers.GenerateRandomAngle(), true, 1500, 4, Color.White, 0.10f, vy, -1f, 32, 0, 0.11f, true, false, false);
                        x = TitleSafeArea.Center.X - 234 + ((float)randomNumber.Next(0, 101) / 100) * 468;
                        vy = randomNumber.Next(-100, 100) / 100f;
                        ParticleManager.AddParticle(x, 544, GameHelpers.GenerateRandomAngle(), true, 1500, 4, Color.White, 0.10f, vy, -1f, 32, 0, 0.11f, true, false, false);
                        x = TitleSafeArea.Center.X - 234 + ((float)randomNumber.Next(0, 101) / 100) * 468;
                        vy = randomNumber.Next(-100, 100) / 100f;
                        ParticleManager.AddParticle(x, 544, GameHelpers.GenerateRandomAngle(), true, 1500, 4, Color.White, 0.10f, vy, -1f, 32, 0, 0.11f, true, false, false);
                        
                    }
                    break;
                case GameState.SINGLEGAME:
                    // This state runs the game, the dialogue audio and the floating text. It does
                    // no menu-input dispatch here.
                    aaGame.Update(gameTime);
                    gameDialogue.Update(gameTime);

                    FloatingText.Update(gameTime);
                    break;
                case GameState.HIGHSCORES:
                    // The high-scores and credits screens keep the menu manager animating behind
                    // them, and each screen's only input is its back buttons.
                    menuManager.Update(gameTime);
                    if (!Guide.IsVisible && !ignoreInput) {
                        for (int i = 0; i < 4; i++) {
                            PlayerIndex index = (PlayerIndex)i;
                            HandleHighScoresInput(index);
                        }
                    }
                    break;
                case GameState.CREDITS:
                    menuManager.Update(gameTime);
                    if (!Guide.IsVisible && !ignoreInput) {
                        for (int i = 0; i < 4; i++) {
                            PlayerIndex index = (PlayerIndex)i;
                            HandleCreditsInput(index);
                        }
                    }
                    break;
            }

            // Particles and rumble advance in every state. That is why leaving a screen clears
            // particles explicitly.
            ParticleManager.Update(gameTime);
            RumbleManager.Update(gameTime);

            //store current states to compare with last states
            for (int i = 0; i < 4; i++) {
                // Copying only after dispatch means a press seen this frame reads as "already
                // down" on the next frame.
                lastGps[i] = curGps[i];
            }
            lastKs = curKs;

            base.Update(gameTime);
        }

        /// <summary>
        /// Clears to purple, then opens the sprite batches each screen needs. Every Begin is paired
        /// with an End before the next screen code runs.
        /// </summary>
        protected override void Draw(GameTime gameTime) {
            GraphicsDevice.Clear(Color.Purple);

            switch (gameState) {
                case GameState.TITLESCREEN:
                    // The default Begin draws in call order and ignores layer depth, so the
                    // background goes first, each shadow second, and the coloured text last.
                    spriteBatch.Begin();
                    spriteBatch.Draw(titleScreenTexture,
                                     new Rectangle(0, 0, ScreenWidth, ScreenHeight),
                                     null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);

                    string t = "BAD BUNNY";
                    Vector2 tSz = showcard60pt.MeasureString(t);
                    // The title text is centred horizontally on the screen, 30 pixels below the
                    // top of the title-safe area.
                    Vector2 tPos = new Vector2(CenterScreenX - tSz.X / 2, TitleSafeArea.Top + 30);

                    // A black copy offset 3 pixels down and to the right acts as a drop shadow.
                    spriteBatch.DrawString(showcard60pt, t,
                                           new Vector2(tPos.X + 3, tPos.Y + 3),
                                           Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);
                    spriteBatch.DrawString(showcard60pt, t,
                                           tPos,
                                           Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);

                    // anim modulo 6 is 3, 4 or 5 for half of each cycle. At about 100 ms per tick,
                    // the white and pink on the two words swap about every 300 ms. For example,
                    // anim 7 gives 1, which takes the else branch.
                    if (anim % 6 > 2) {
                        spriteBatch.DrawString(showcard36pt, "PRESS",
                                                    new Vector2(CenterScreenX - 280 + 2, CenterScreenY - 50 + 2),
                                                    Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
                        spriteBatch.DrawString(showcard36pt, "START",
                                                    new Vector2(CenterScreenX + 100 + 2, CenterScreenY - 50 + 2),
                                                    Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);

                        spriteBatch.DrawString(showcard36pt, "PRESS",
                                                   new Vector2(CenterScreenX - 280, CenterScreenY - 50),
                                                   Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        spriteBatch.DrawString(showcard36pt, "START",
                                                   new Vector2(CenterScreenX + 100, CenterScreenY - 50),
                                                   Color.HotPink, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    } else {
                        spriteBatch.DrawString(showcard36pt, "PRESS",
                                                    new Vector2(CenterScreenX - 280 + 2, CenterScreenY - 50 + 2),
                                                    Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
                        spriteBatch.DrawString(showcard36pt, "START",
                                                    new Vector2(CenterScreenX + 100 + 2, CenterScreenY - 50 + 2),
                                                    Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);

                        spriteBatch.DrawString(showcard36pt, "PRESS",
                                                   new Vector2(CenterScreenX - 280, CenterScreenY - 50),
                                                   Color.HotPink, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        spriteBatch.DrawString(showcard36pt, "START",
                                                   new Vector2(CenterScreenX + 100, CenterScreenY - 50),
                                                   Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);

                    }
                    spriteBatch.End();
                    break;
                case GameState.MAINMENU:
                    DrawMainMenu();
                    break;
                case GameState.SINGLEGAME:
                    // The game frame uses four batches. The world batch uses the camera transform
                    // and alpha blending for the game, the alpha-blended particles and the
                    // floating text. A second world batch draws the non-premultiplied particles.
                    // An additive world batch follows, and the UI batch is last. With BackToFront,
                    // sprites with a lower layer depth end up in front.
                    spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, DepthStencilState.Default, null, null, camera.GetTransformation(GraphicsDevice));

                    aaGame.GameDraw(spriteBatch, showcard18pt);
                    ParticleManager.DrawAlphaBlended(spriteBatch);

                    FloatingText.Draw(spriteBatch, showcard18pt, showcard36pt, Vector2.Zero);

                    spriteBatch.End();

                    spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, DepthStencilState.Default, null, null, camera.GetTransformation(GraphicsDevice));
                    ParticleManager.DrawNonPremultiplied(spriteBatch);
                    spriteBatch.End();

                    spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive, null, DepthStencilState.Default, null, null, camera.GetTransformation(GraphicsDevice));
                    spriteBatch.End();

                    // The UI batch has no camera transform, so the HUD is placed in plain screen
                    // pixels.
                    spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
                    aaGame.UIDraw(spriteBatch, showcard18pt, showcard36pt);
                    spriteBatch.End();
                    break;
                case GameState.HIGHSCORES:
                    // Draws the menu background and particles first, then the score panel in its
                    // own non-premultiplied batch so the half-transparent pink panel blends over
                    // them.
                    DrawHighScoresAction();
                    spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
                    if (showSinglePlayerHighScores) {
                        DrawHighScores(spriteBatch);
                    } else {
                        DrawHighScores(spriteBatch, true);
                    }
                    spriteBatch.End();
                    break;
                case GameState.CREDITS:
                    // The credits screen shares the high-scores background and particle layers.
                    DrawHighScoresAction();
                    spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
                    DrawCredits(spriteBatch);

                    spriteBatch.End();
                    break;
            }

            base.Draw(gameTime);
        }
        #endregion

        #region Handle Storage Request
        /// <summary>
        /// Runs when the storage selector finishes. It moves to the main menu only if the game is
        /// still on the title screen, so a late callback cannot pull the player off another screen.
        /// </summary>
        private void GetDevice(IAsyncResult result) {
            squeeDevice = StorageDevice.EndShowSelector(result);
            if (gameState == GameState.TITLESCREEN) {
                gameState = GameState.MAINMENU;
                IgnoreInput(100);
            }
        }
        #endregion

        #region Main Menu Draw 

        /// <summary>
        /// Uses three batches. The first, in draw order, holds the background and alpha-blended
        /// particles. The second holds the non-premultiplied particles with the camera. The last
        /// sorts back to front, holds the menu items, the logo and any messages, and is what keeps
        /// the text above the eggs.
        /// </summary>
        private void DrawMainMenu() {
            //draw bg items
            spriteBatch.Begin();
            spriteBatch.Draw(mainMenuBGTex,
                    new Rectangle(0, 0, ScreenWidth, ScreenHeight),
                    null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);

            ParticleManager.DrawAlphaBlended(spriteBatch);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, DepthStencilState.Default, null, null, camera.GetTransformation(GraphicsDevice));
            ParticleManager.DrawNonPremultiplied(spriteBatch);
            spriteBatch.End();

            //draw main menu items
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);

            menuManager.Draw(spriteBatch);

            // Builds the two visible items around the screen centre. With the default size, the
            // egg anchors sit 64 pixels above and below y 360, at 296 and 424. Each label is
            // centred on its egg by subtracting half of its measured size.
            for (int i = 0; i < 2; i++) {
                string text = "";
                Vector2 pos = Vector2.Zero;
                Vector2 eggPos = Vector2.Zero;
                int p = 64; //padding between text and egg
                switch (i) {
                    case 0: //new game
                        text = "Onslaught!";
                        eggPos = new Vector2(CenterScreenX, CenterScreenY - p);
                        break;
                    case 1: //high scores
                        text = "High Scores";
                        eggPos = new Vector2(CenterScreenX, CenterScreenY + p);
                        break;
                }

                pos = showcard36pt.MeasureString(text);

                // A selected item gets the rainbow egg and white text, and the others get the gray
                // egg and gray text. When the selection is 2, neither egg is highlighted, and the
                // logo below changes instead.
                if (i == mainMenuSelection) {
                    //rainbow egg
                    spriteBatch.Draw(eggTextures[5], new Rectangle((int)eggPos.X, (int)eggPos.Y, 128, 128), null, Color.White, 0, new Vector2(128, 128), SpriteEffects.None, 0.7f);
                    spriteBatch.DrawString(showcard36pt, text,
                                               new Vector2(eggPos.X - pos.X / 2 + 2, eggPos.Y - pos.Y / 2 + 2),
                                               Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    spriteBatch.DrawString(showcard36pt, text,
                                               new Vector2(eggPos.X - pos.X / 2, eggPos.Y - pos.Y / 2),
                                               Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.4f);
                } else {
                    //white egg
                    spriteBatch.Draw(eggTextures[0], new Rectangle((int)eggPos.X, (int)eggPos.Y, 128, 128), null, Color.White, 0, new Vector2(128, 128), SpriteEffects.None, 0.7f);
                    spriteBatch.DrawString(showcard36pt, text,
                                               new Vector2(eggPos.X - pos.X / 2 + 2, eggPos.Y - pos.Y / 2 + 2),
                                               Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    spriteBatch.DrawString(showcard36pt, text,
                                           new Vector2(eggPos.X - pos.X / 2, eggPos.Y - pos.Y / 2),
                                           Color.Gray, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.4f);
                }
            }

            
                // Both sizes keep the same 6:1 aspect and stay centred on TitleSafeArea.Center.X.
                // At the default 640, the enlarged logo spans 406 to 874 and the normal one 445 to
                // 835.
                if (mainMenuSelection == 2) {
                    spriteBatch.Draw(dalrotoLogoTex,
                        new Rectangle(TitleSafeArea.Center.X - 234, 514, 468, 78),
                        null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.1f);
                } else {
                    spriteBatch.Draw(dalrotoLogoTex,
                        new Rectangle(TitleSafeArea.Center.X - 195, 520, 390, 65),
                        null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.1f);
                }
          

            //******DRAW TRIAL MODE MESSAGE
            if (Guide.IsTrialMode) {
                // Shown only in trial mode, anchored at the top-left corner of the title-safe
                // area.
                DrawBuyMessage(spriteBatch, new Vector2(TitleSafeArea.Left, TitleSafeArea.Top));
            }

            // Drawn inside the menu batch so that queued messages, such as the sign-in warning
            // from the buy handler, appear on this screen.
            FloatingText.Draw(spriteBatch, showcard18pt, showcard36pt, Vector2.Zero);
            spriteBatch.End();
        }
        #endregion

        #region Draw High Scores - multiplayer
        /// <summary>
        /// Lays out four text columns (names, scores, waves, times) on a 700-pixel panel centred in
        /// the title-safe area and as tall as it (504 by default). Each column is one string joined
        /// by line breaks, so all rows line up without per-row placement.
        /// </summary>
        private void DrawHighScores(SpriteBatch sb, bool multi) {
            int w = 700, h = TitleSafeArea.Bottom - TitleSafeArea.Top;
            Rectangle r = new Rectangle(TitleSafeArea.Center.X - w / 2, TitleSafeArea.Top, w, h);

            // The plain debug texture is tinted with the half-transparent pink to form the panel.
            sb.Draw(debugTexture, r, null, bgPinkTransparent, 0, Vector2.Zero, SpriteEffects.None, 0.5f);
            string t = "HIGH SCORES:";

            if (multi) {
                t = "MULTIPLAYER HIGH SCORES";
            }
            Vector2 tSz = showcard24pt.MeasureString(t);
            Vector2 tPos = new Vector2(r.Center.X - tSz.X / 2, r.Top + 10);
            sb.DrawString(showcard24pt, t,
                          new Vector2(tPos.X + 1, tPos.Y + 1),
                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.4f);
            sb.DrawString(showcard24pt, t,
                          tPos,
                          Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.3f);

            string names = "Player(s)";
            string scores = "Score";
            string waves = "Wave";
            string times = "Time";

            // Each entry appends one line to every column, below the header word that each string
            // starts with.
            for (int i = 0; i < spHighScores.Length; i++) {
                if (!multi) {
                    names += "\n" + spHighScores[i].Name;
                    scores += "\n" + spHighScores[i].Score.ToString();
                    waves += "\n" + spHighScores[i].Wave.ToString();
                    times += "\n" + spHighScores[i].Time.ToString();
                } else {
                    names += "\n" + multiHighScores[i].Name;
                    scores += "\n" + multiHighScores[i].Score.ToString();
                    waves += "\n" + multiHighScores[i].Wave.ToString();
                    times += "\n" + multiHighScores[i].Time.ToString();
                }
            }

            Vector2 namesSz = showcard18pt.MeasureString(names);
            Vector2 scoreSz = showcard18pt.MeasureString(scores);
            Vector2 waveSz = showcard18pt.MeasureString(waves);
            Vector2 timeSz = showcard18pt.MeasureString(times);

            // Every column starts 20 pixels past the measured width of the one before it, so a
            // long name pushes the later columns right instead of overlapping them. The first
            // column is inset 10 pixels from the panel edge.
            Vector2 namesPos = new Vector2(r.Left + 10, tPos.Y + tSz.Y + 10);
            Vector2 scorePos = new Vector2(namesPos.X + namesSz.X + 20, namesPos.Y);
            Vector2 wavePos = new Vector2(scorePos.X + scoreSz.X + 20, namesPos.Y);
            Vector2 timesPos = new Vector2(wavePos.X + waveSz.X + 20, namesPos.Y);

            //draw names and scores and waves and times
            spriteBatch.DrawString(showcard18pt, names,
                                          new Vector2(namesPos.X + 1, namesPos.Y + 1),
                                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.3f);
            // Each column is drawn three times: a black shadow offset by 1 pixel at depth 0.3,
            // white text at 0.2, and a yellow header at 0.1.
            spriteBatch.DrawString(showcard18pt, scores,
                                          new Vector2(scorePos.X + 1, scorePos.Y + 1),
                                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.3f);
            spriteBatch.DrawString(showcard18pt, waves,
                                          new Vector2(wavePos.X + 1, wavePos.Y + 1),
                                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.3f);
            spriteBatch.DrawString(showcard18pt, times,
                                          new Vector2(timesPos.X + 1, timesPos.Y + 1),
                                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.3f);

            spriteBatch.DrawString(showcard18pt, names,
                                       namesPos,
                                       Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);
            spriteBatch.DrawString(showcard18pt, scores,
                                       scorePos,
                                       Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);
            spriteBatch.DrawString(showcard18pt, waves,
                                       wavePos,
                                       Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);
            spriteBatch.DrawString(showcard18pt, times,
                                       timesPos,
                                       Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);

            // The yellow headers sit exactly over the first white line and at a lower depth. With
            // back-to-front sorting they are drawn last, so the header row shows in yellow.
            spriteBatch.DrawString(showcard18pt, "Player(s)",
                                          namesPos,
                                          Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(showcard18pt, "Score",
                                          scorePos,
                                          Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(showcard18pt, "Wave",
                                          wavePos,
                                          Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(showcard18pt, "Time",
                                          timesPos,
                                          Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);

            // The back prompt is right-aligned 10 pixels inside the panel, 32 pixels above its
            // bottom edge.
            DrawBackMessage(new Vector2(r.Right - 10,
                                        r.Bottom - 32),
                                        sb, false);
        }
        #endregion

        #region Draw High Scores - Singleplayer
        /// <summary>
        /// Single-player variant of the table. It uses a fixed 500-pixel panel height, insets the
        /// names column 100 pixels, and keeps its layer depths between 0.16 and 0.19.
        /// </summary>
        private void DrawHighScores(SpriteBatch sb) {
            int w = 700, h = 500;
            Rectangle r = new Rectangle(TitleSafeArea.Center.X - w / 2, TitleSafeArea.Top, w, h);

            sb.Draw(debugTexture, r, null, bgPinkTransparent, 0, Vector2.Zero, SpriteEffects.None, 0.19f);
            string t = "HIGH SCORES:";

            Vector2 tSz = showcard24pt.MeasureString(t);
            Vector2 tPos = new Vector2(r.Center.X - tSz.X / 2, r.Top + 10);
            sb.DrawString(showcard24pt, t,
                          new Vector2(tPos.X + 1, tPos.Y + 1),
                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.18f);
            sb.DrawString(showcard24pt, t,
                          tPos,
                          Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.17f);

            string names = "Player";
            string scores = "Score";
            string waves = "Wave";
            string times = "Time";

            // One line is added to each column per entry in the single-player table. An empty
            // table leaves only the header row.
            for (int i = 0; i < spHighScores.Length; i++) {
                names += "\n" + spHighScores[i].Name;
                scores += "\n" + spHighScores[i].Score.ToString();
                waves += "\n" + spHighScores[i].Wave.ToString();
                times += "\n" + spHighScores[i].Time.ToString();
            }

            Vector2 namesSz = showcard18pt.MeasureString(names);
            Vector2 scoreSz = showcard18pt.MeasureString(scores);
            Vector2 waveSz = showcard18pt.MeasureString(waves);
            Vector2 timeSz = showcard18pt.MeasureString(times);

            // The column chaining is the same as in the multiplayer table: each column starts 20
            // pixels past the measured width of the previous one.
            Vector2 namesPos = new Vector2(r.Left + 100, tPos.Y + tSz.Y + 10);
            Vector2 scorePos = new Vector2(namesPos.X + namesSz.X + 20, namesPos.Y);
            Vector2 wavePos = new Vector2(scorePos.X + scoreSz.X + 20, namesPos.Y);
            Vector2 timesPos = new Vector2(wavePos.X + waveSz.X + 20, namesPos.Y);

            //draw names and scores
            sb.DrawString(showcard18pt, names,
                                          new Vector2(namesPos.X + 1, namesPos.Y + 1),
                                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.18f);
            sb.DrawString(showcard18pt, scores,
                                          new Vector2(scorePos.X + 1, scorePos.Y + 1),
                                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.18f);
            sb.DrawString(showcard18pt, waves,
                                          new Vector2(wavePos.X + 1, wavePos.Y + 1),
                                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.18f);
            sb.DrawString(showcard18pt, times,
                                          new Vector2(timesPos.X + 1, timesPos.Y + 1),
                                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.18f);

            sb.DrawString(showcard18pt, names,
                                       namesPos,
                                       Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.17f);
            sb.DrawString(showcard18pt, scores,
                                       scorePos,
                                       Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.17f);
            sb.DrawString(showcard18pt, waves,
                                       wavePos,
                                       Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.17f);
            sb.DrawString(showcard18pt, times,
                                       timesPos,
                                       Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.17f);

            // These yellow headers are drawn at 0.16, in front of the white text at 0.17, so they
            // cover its first line.
            sb.DrawString(showcard18pt, "Player",
                                          namesPos,
                                          Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.16f);
            sb.DrawString(showcard18pt, "Score",
                                          scorePos,
                                          Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.16f);
            sb.DrawString(showcard18pt, "Wave",
                                          wavePos,
                                          Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.16f);
            sb.DrawString(showcard18pt, "Time",
                                          timesPos,
                                          Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.16f);

            // The back prompt is placed relative to the fixed 500-pixel panel, 32 pixels above its
            // bottom.
            DrawBackMessage(new Vector2(r.Right - 10,
                                        r.Bottom - 32),
                                        sb, false);
        }
        #endregion

        #region High Scores Action Draw
        /// <summary>
        /// Shared background for the high-scores and credits screens. It draws the menu background
        /// in a plain batch, then the menu manager with the alpha-blended particles under the
        /// camera, then the non-premultiplied particles. The caller opens its own batch afterwards
        /// for the panel.
        /// </summary>
        private void DrawHighScoresAction() {
            spriteBatch.Begin();
            spriteBatch.Draw(mainMenuBGTex,
                                    new Rectangle(0, 0, ScreenWidth, ScreenHeight),
                                    null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, DepthStencilState.Default, null, null, camera.GetTransformation(GraphicsDevice));
            menuManager.Draw(spriteBatch);
            ParticleManager.DrawAlphaBlended(spriteBatch);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, DepthStencilState.Default, null, null, camera.GetTransformation(GraphicsDevice));
            ParticleManager.DrawNonPremultiplied(spriteBatch);
            spriteBatch.End();
        }
        #endregion

        #region Utility Draw Methods
        /// <summary>
        /// Draws a B-button icon and a "Main Menu" label. When leftAlign is true, pos is the icon's
        /// top-left corner and the label follows it. Otherwise pos.X is where the label should end.
        /// For a label 120 pixels wide at pos.X 980, the text starts at 860 and the 28-pixel icon
        /// is placed 32 pixels before that, at 828.
        /// </summary>
        private void DrawBackMessage(Vector2 pos, SpriteBatch sb, bool leftAlign) {
            Rectangle r;
            string t;
            if (leftAlign) {
                r = new Rectangle((int)pos.X, (int)pos.Y, 28, 28);
                t = "Main Menu";

                sb.Draw(xbBbtnTex, r, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.15f);
                sb.DrawString(showcard18pt, t,
                              new Vector2(r.Right + 4, r.Top + 1),
                              Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.14f);
                sb.DrawString(showcard18pt, t,
                              new Vector2(r.Right + 3, r.Top),
                              Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.13f);
            } else {

                t = "Main Menu";
                Vector2 tSz = showcard18pt.MeasureString(t);
                Vector2 tPos = new Vector2(pos.X - tSz.X, pos.Y);
                // The 32-pixel step back is the 28-pixel icon plus a 4-pixel gap.
                r = new Rectangle((int)(tPos.X - 32), (int)pos.Y, 28, 28);

                sb.Draw(xbBbtnTex, r, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.15f);
                sb.DrawString(showcard18pt, t,
                              new Vector2(tPos.X + 1, tPos.Y + 1),
                              Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.14f);
                sb.DrawString(showcard18pt, t,
                              new Vector2(r.Right + 3, r.Top),
                              Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.13f);
            }
        }

        /// <summary>
        /// Draws a 40x40 Y-button icon at pos with "Buy Game!" 5 pixels to its right, centred
        /// vertically on the icon. At the top-left of the default title-safe area, the icon covers
        /// x 192 to 232 and the text starts at 237.
        /// </summary>
        private void DrawBuyMessage(SpriteBatch sb, Vector2 pos) {
            Rectangle r = new Rectangle((int)pos.X, (int)pos.Y, 40, 40);
            string t = "Buy Game!";
            Vector2 tSz = showcard18pt.MeasureString(t);
            Vector2 tPos = new Vector2(r.Right + 5, r.Center.Y - tSz.Y / 2);

            sb.Draw(xbYbtnTex, r, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.1f);
            sb.DrawString(showcard18pt, t,
                          new Vector2(tPos.X + 2, tPos.Y + 2),
                          Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);
            sb.DrawString(showcard18pt, t,
                          tPos,
                          Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
        }
        #endregion

        #region Draw Credits
        /// <summary>
        /// Places the logo at the left of the title-safe area, then stacks three credit blocks
        /// below it. The first block starts 85 pixels below the panel top. Each later block starts
        /// two font line-heights plus 20 pixels below the previous one, a step sized for two-line
        /// blocks.
        /// </summary>
        private void DrawCredits(SpriteBatch sb) {
            int w = 700, h = TitleSafeArea.Bottom - TitleSafeArea.Top;
            Rectangle r = new Rectangle(TitleSafeArea.Center.X - w / 2, TitleSafeArea.Top, w, h);

            spriteBatch.Draw(dalrotoLogoTex,
               new Rectangle(TitleSafeArea.Left, r.Top + 10, 390, 65),
               null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.1f);

            string t1 = "Programming:\nAlex Rivera";
            string t2 = "Graphics:\nJordan Blake";
            string t3 = "Music:\nSam Rivera\nwww.soundcloud.com/sam-rivera-music";

            Vector2 t1Sz = showcard24pt.MeasureString(t1);
            Vector2 t2Sz = showcard24pt.MeasureString(t2);
            Vector2 t3Sz = showcard24pt.MeasureString(t3);

            Vector2 t1Pos = new Vector2(TitleSafeArea.Left + 15, r.Top + 85);
            Vector2 t2Pos = new Vector2(TitleSafeArea.Left + 15, t1Pos.Y + showcard24pt.LineSpacing * 2 + 20);
            Vector2 t3Pos = new Vector2(TitleSafeArea.Left + 15, t2Pos.Y + showcard24pt.LineSpacing * 2 + 20);

            // Each block is drawn twice: a black copy offset by 2 pixels at depth 0.11, and an
            // orange-red copy at 0.1 in front of it.
            sb.DrawString(showcard24pt, t1,
                                         new Vector2(t1Pos.X + 2, t1Pos.Y + 2),
                                         Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);

            sb.DrawString(showcard24pt, t1,
                                          t1Pos,
                                          Color.OrangeRed, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);

            sb.DrawString(showcard24pt, t3,
                                         new Vector2(t3Pos.X + 2, t3Pos.Y + 2),
                                         Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);

            sb.DrawString(showcard24pt, t3,
                                          t3Pos,
                                          Color.OrangeRed, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);


            sb.DrawString(showcard24pt, t2,
                                         new Vector2(t2Pos.X + 2, t2Pos.Y + 2),
                                         Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);

            sb.DrawString(showcard24pt, t2,
                                           t2Pos,
                                           Color.OrangeRed, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);



            // On this screen the back prompt is right-aligned near the top of the panel, not at
            // its bottom.
            DrawBackMessage(new Vector2(r.Right - 10, r.Top + 40), sb, false);
        }
        #endregion

        #region Handle Input Methods
        /// <summary>
        /// Start or A either moves straight to the main menu or, once per visit, opens the storage
        /// selector. In the selector case the state change is left to the GetDevice callback. Back
        /// exits the game.
        /// </summary>
        void HandleTitleScreenInput(PlayerIndex index) {
            if (IsButtonHit(index, Buttons.Start) || IsButtonHit(index, Buttons.A)) {
                if (squeeDevice != null) {
                    gameState = GameState.MAINMENU;
                    IgnoreInput(100);
                } else if (!hasAskedForStorage) {
                    hasAskedForStorage = true;
                    // The selector is asynchronous. Until GetDevice runs, the game stays on the
                    // title screen.
                    StorageDevice.BeginShowSelector(new AsyncCallback(GetDevice), storageState);
                } else {
                    // The selector was already offered this visit and no device has been set, so
                    // the menu opens without storage.
                    gameState = GameState.MAINMENU;
                    IgnoreInput(100);
                }
            }

            if (IsButtonHit(index, Buttons.Back)) {
                this.Exit();
            }
        }

        /// <summary>
        /// Moves the selection over the range 0 to 2, clamping at both ends. The thumbstick only
        /// counts when it crosses the margin, so holding the stick moves the selection one step
        /// rather than one step per frame. A press of A or Start then acts on the current
        /// selection.
        /// </summary>
        void HandleMainMenuInput(PlayerIndex index) {
            if (IsLeftThumbHitDown(index) || IsButtonHit(index, Buttons.DPadDown)) {
                mainMenuSelection++;
                if (mainMenuSelection > 2) {
                    mainMenuSelection = 2;
                }
            }
            if (IsLeftThumbHitUp(index) || IsButtonHit(index, Buttons.DPadUp)) {
                mainMenuSelection--;
                if (mainMenuSelection < 0) {
                    mainMenuSelection = 0;
                }
            }

            // Going back to the title clears the logo particles and lets the storage selector be
            // offered again on the next press.
            if (IsButtonHit(index, Buttons.B) || IsButtonHit(index, Buttons.Back)) {
                gameState = GameState.TITLESCREEN;
                IgnoreInput(100);
                ParticleManager.ClearAllParticles();
                hasAskedForStorage = false;
            }

            //select something
            if (IsButtonHit(index, Buttons.Start) || IsButtonHit(index, Buttons.A)) {
                // Selection 0 clears particles and starts a game for the controller that pressed.
                // Selection 1 loads both score tables before the screen draws, because the
                // high-score drawers read them directly. Selection 2 opens the credits.
                switch (mainMenuSelection) {
                    case 0:
                        ParticleManager.ClearAllParticles();
                        gameState = GameState.SINGLEGAME;
                        StartSinglePlayerGame(index);
                        break;
                    case 1:
                        gameState = GameState.HIGHSCORES;
                        spHighScores = GameHelpers.LoadHighScores();
                        multiHighScores = GameHelpers.LoadMultiHighScores();
                        showSinglePlayerHighScores = true;
                        break;
                    case 2: //go to credits
                        gameState = GameState.CREDITS;
                        break;
                }
                // Every selection starts a 100 ms ignore window, so the press that chose an item
                // is not read again by the next screen.
                IgnoreInput(100);
            }

            //******** HANDLE TRIAL MODE BUYING

            if (Guide.IsTrialMode && IsButtonHit(index, Buttons.Y)) {
                // In trial mode, Y opens the marketplace for a controller that can buy the game.
                // Otherwise a sign-in message is queued for 3000 ms. Both paths are skipped while
                // the Guide is already showing.
                if (index.CanBuyGame()) {
                    if (!Guide.IsVisible) {
                        Guide.ShowMarketplace(index);
                    }
                } else {
                    if (!Guide.IsVisible) {
                        FloatingText.QueueMessage(TitleSafeArea.Left, TitleSafeArea.Top + showcard18pt.LineSpacing * 2, 3000, "Please sign in with Xbox Live account!", Color.Red, false, true, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// The only input on this screen is B or Back, which returns to the main menu behind a 100
        /// ms ignore window.
        /// </summary>
        void HandleHighScoresInput(PlayerIndex index) {
            //return to main menu
            if (IsButtonHit(index, Buttons.B) || IsButtonHit(index, Buttons.Back)) {
                gameState = GameState.MAINMENU;
                IgnoreInput(100);
            }
        }

        /// <summary>
        /// The credits screen handles input the same way: B or Back returns to the main menu.
        /// </summary>
        void HandleCreditsInput(PlayerIndex index) {
            if (IsButtonHit(index, Buttons.B) || IsButtonHit(index, Buttons.Back)) {
                gameState = GameState.MAINMENU;
                IgnoreInput(100);
            }
        }

        /// <summary>
        /// Starts a window, in milliseconds of the accumulated clock, during which the menu screens
        /// skip input. Update ends the window.
        /// </summary>
        void IgnoreInput(int duration) {
            ignoreInput = true;
            ignoreInputTimer = currentTime;
            ignoreDuration = duration;
        }

        /// <summary>
        /// Creates the player for a controller slot and labels it with that slot's gamertag. If
        /// reading the gamertag throws, the label falls back to "Player n", where n is the slot
        /// number plus one.
        /// </summary>
        void InitiateLocalMultiLobbyPlayer(PlayerIndex index) {
            int i = (int)index;
            localPlayers[i] = new Player();
            localPlayers[i].GamerIndex = index;
            try {
                localPlayers[i].GamerTag = SignedInGamer.SignedInGamers[(int)index].Gamertag;
            } catch {
                localPlayers[i].GamerTag = "Player " + (i + 1).ToString();
            }
        }

        /// <summary>
        /// The order matters: the game is built, its content is loaded, and only then is it
        /// initialised with the controller and name. The reset handler is attached to this new
        /// instance before the music switches to the game song.
        /// </summary>
        void StartSinglePlayerGame(PlayerIndex index) {
            aaGame = new AirAssaultGame(this, Content, GraphicsDevice, spriteBatch);
            aaGame.LoadContent(Content);

            string p1 = "Guest Player";
            try {
                // When reading the signed-in gamertag throws, the player is named "Guest Player".
                p1 = SignedInGamer.SignedInGamers[index].Gamertag;
            } catch {
                p1 = "Guest Player";
            }
            aaGame.InitializeSinglePlayerGame(index, p1);

            aaGame.resetToMenu += new AirAssaultGame.ResetToMenuEventHandler(aaGame_resetToMenu);

            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(gameSong1);
            MediaPlayer.Volume = 0.4f;
        }

        /// <summary>
        /// Builds and loads a game the same way as single player, but passes all four slots. A slot
        /// without an active player gets the label "Player n", and active slots use the name stored
        /// by InitiateLocalMultiLobbyPlayer.
        /// </summary>
        void StartMultiPlayergame() {
            aaGame = new AirAssaultGame(this, Content, GraphicsDevice, spriteBatch);
            aaGame.LoadContent(Content);
            aaGame.resetToMenu += new AirAssaultGame.ResetToMenuEventHandler(aaGame_resetToMenu);

            string p1 = "";
            string p2 = "";
            string p3 = "";
            string p4 = "";

            if (playersActive[0]) {
                p1 = localPlayers[0].GamerTag;
            } else {
                p1 = "Player 1";
            }

            if (playersActive[1]) {
                p2 = localPlayers[1].GamerTag;
            } else {
                p2 = "Player 2";
            }
            if (playersActive[2]) {
                p3 = localPlayers[2].GamerTag;
            } else {
                p3 = "Player 3";
            }
            if (playersActive[3]) {
                p4 = localPlayers[3].GamerTag;
            } else {
                p4 = "Player 4";
            }

            aaGame.InitializeMulitPlayerGame(playersActive[0], playersActive[1], playersActive[2], playersActive[3],
                                             p1, p2, p3, p4);
        }

        /// <summary>
        /// Raised by the running game to leave it. The handler returns to the main menu, clears
        /// particles and restarts the title song.
        /// </summary>
        void aaGame_resetToMenu(object sender, EventArgs e) {
            gameState = GameState.MAINMENU;
            ParticleManager.ClearAllParticles();
            MediaPlayer.Play(titleSong);
        }
        #endregion

        #region input methods
        /// <summary>
        /// Determines if a key on the keyboard was hit
        /// </summary>
        public static bool IsKeyHit(Keys key) {
            // True only on the frame the key goes down, because lastKs still holds the previous
            // frame's state.
            if (curKs.IsKeyDown(key) && lastKs.IsKeyUp(key))
                return true;

            return false;
        }

        /// <summary>
        /// Process player xbox controller presses
        /// </summary>
        public static bool IsButtonHit(PlayerIndex index, Buttons button) {
            // True only on the first frame a button goes down on that controller. A button held
            // through later frames returns false until it is released and pressed again.
            if (curGps[(int)index].IsButtonDown(button) &&
                lastGps[(int)index].IsButtonUp(button))
                return true;

            return false;
        }

        /// <summary>
        /// Checks to see if a button is down
        /// </summary>
        public static bool IsButtonDown(PlayerIndex index, Buttons button) {
            // True on every frame the button is held, unlike IsButtonHit.
            if (curGps[(int)index].IsButtonDown(button))
                return true;

            return false;
        }

        /// <summary>
        /// Determines if left thumbstick moved leftsideways
        /// </summary>
        public static bool IsLeftThumbLeft(PlayerIndex index) {
            // The continuous stick checks report any deflection at all, with no margin. Each of
            // these four tests the sign of one axis.
            if (curGps[(int)index].ThumbSticks.Left.X < 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines if left thumbstick moved rightsideways
        /// </summary>
        public static bool IsLeftThumbRight(PlayerIndex index) {
            if (curGps[(int)index].ThumbSticks.Left.X > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines if left thumbstick moved upwards
        /// </summary>
        public static bool IsLeftThumbUp(PlayerIndex index) {
            if (curGps[(int)index].ThumbSticks.Left.Y > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines if left thumbstick moved downwards
        /// </summary>
        public static bool IsLeftThumbDown(PlayerIndex index) {
            if (curGps[(int)index].ThumbSticks.Left.Y < 0)
                return true;

            return false;
        }

        /// <summary>
        /// Returns true if the player hits a new direction on the left thumb stick
        /// </summary>
        public static bool IsLeftThumbHitLeft(PlayerIndex index) {
            // True only on the frame the stick crosses past -thumbMargin. For example, last -0.3
            // and now -0.7 gives true, and on the next frame the last value is -0.7, so it gives
            // false. A last value of exactly -0.5 also gives false.
            Microsoft.Xna.Framework.Input.GamePadThumbSticks sticks = curGps[(int)index].ThumbSticks;
            if (sticks.Left.X < -thumbMargin) {
                if (lastGps[(int)index].ThumbSticks.Left.X > -thumbMargin) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of the left check: it fires when X crosses above +thumbMargin from a previous
        /// value below it.
        /// </summary>
        public static bool IsLeftThumbHitRight(PlayerIndex index) {
            Microsoft.Xna.Framework.Input.GamePadThumbSticks sticks = curGps[(int)index].ThumbSticks;
            if (sticks.Left.X > thumbMargin) {
                if (lastGps[(int)index].ThumbSticks.Left.X < thumbMargin) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Used by the main menu to move up. Y is positive when the stick is pushed up, so this
        /// fires when Y crosses above +0.5.
        /// </summary>
        public static bool IsLeftThumbHitUp(PlayerIndex index) {
            Microsoft.Xna.Framework.Input.GamePadThumbSticks sticks = curGps[(int)index].ThumbSticks;
            if (sticks.Left.Y > thumbMargin) {
                if (lastGps[(int)index].ThumbSticks.Left.Y < thumbMargin) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Used by the main menu to move down. It fires when Y crosses below -0.5 from a previous
        /// value above it.
        /// </summary>
        public static bool IsLeftThumbHitDown(PlayerIndex index) {
            Microsoft.Xna.Framework.Input.GamePadThumbSticks sticks = curGps[(int)index].ThumbSticks;
            if (sticks.Left.Y < -thumbMargin) {
                if (lastGps[(int)index].ThumbSticks.Left.Y > -thumbMargin) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if Right thumbstick moved leftsideways
        /// </summary>
        public static bool IsRightThumbLeft(PlayerIndex index) {
            // The right-stick continuous checks mirror the left-stick ones, testing only the sign
            // of an axis.
            if (curGps[(int)index].ThumbSticks.Right.X < 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines if Right thumbstick moved rightsideways
        /// </summary>
        public static bool IsRightThumbRight(PlayerIndex index) {
            if (curGps[(int)index].ThumbSticks.Right.X > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines if Right thumbstick moved upwards
        /// </summary>
        public static bool IsRightThumbUp(PlayerIndex index) {
            if (curGps[(int)index].ThumbSticks.Right.Y > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Determines if Right thumbstick moved downwards
        /// </summary>
        public static bool IsRightThumbDown(PlayerIndex index) {
            if (curGps[(int)index].ThumbSticks.Right.Y < 0)
                return true;

            return false;
        }
        /// <summary>
        /// The right-stick hit checks use the same margin-crossing rule as the left-stick ones, so
        /// each fires on a single frame per push.
        /// </summary>
        public static bool IsRightThumbHitLeft(PlayerIndex index) {
            Microsoft.Xna.Framework.Input.GamePadThumbSticks sticks = curGps[(int)index].ThumbSticks;
            if (sticks.Right.X < -thumbMargin) {
                if (lastGps[(int)index].ThumbSticks.Right.X > -thumbMargin) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsRightThumbHitRight(PlayerIndex index) {
            Microsoft.Xna.Framework.Input.GamePadThumbSticks sticks = curGps[(int)index].ThumbSticks;
            if (sticks.Right.X > thumbMargin) {
                if (lastGps[(int)index].ThumbSticks.Right.X < thumbMargin) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsRightThumbHitUp(PlayerIndex index) {
            Microsoft.Xna.Framework.Input.GamePadThumbSticks sticks = curGps[(int)index].ThumbSticks;
            if (sticks.Right.Y > thumbMargin) {
                if (lastGps[(int)index].ThumbSticks.Right.Y < thumbMargin) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsRightThumbHitDown(PlayerIndex index) {
            Microsoft.Xna.Framework.Input.GamePadThumbSticks sticks = curGps[(int)index].ThumbSticks;
            if (sticks.Right.Y < -thumbMargin) {
                if (lastGps[(int)index].ThumbSticks.Right.Y > -thumbMargin) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the vector of x,y in thumbsticks left space
        /// </summary>
        /// <param name="index">Player Index</param>
        public static Vector2 LeftThumbVal(PlayerIndex index) {
            // Returns the raw left-stick vector for this frame, with each axis from -1 to 1 and Y
            // positive upward.
            return curGps[(int)index].ThumbSticks.Left;
        }
        #endregion

        #region Load & Unload Methods
        /// <summary>
        /// Loads the fonts first. Every text drawer in the class measures with them, so they must
        /// be in place before the first Draw.
        /// </summary>
        private void LoadDebugTexturesAndFonts() {
            debugTexture = Content.Load<Texture2D>("debugTexture");
            debugCircleTexture = Content.Load<Texture2D>("debugCircleSelector");
            crossHairCursorTex = Content.Load<Texture2D>("crosshair");

            showcard18pt = Content.Load<SpriteFont>("showcard18pt");
            showcard24pt = Content.Load<SpriteFont>("showcard24pt");
            showcard36pt = Content.Load<SpriteFont>("showcard36pt");
            showcard60pt = Content.Load<SpriteFont>("showcard60pt");
        }

        private void LoadGameTextures() {
            titleScreenTexture = Content.Load<Texture2D>("TitleScreen");
            currencyTexture = Content.Load<Texture2D>("coin");
            currencyOnSideTexture = Content.Load<Texture2D>("coinOnSide");

            mainMenuBGTex = Content.Load<Texture2D>("MenuScreen");
            dalrotoLogoTex = Content.Load<Texture2D>("DALROTO-Logo2");
            DPSFlogo = Content.Load<Texture2D>("DPSFLogo");
            missle1texture = Content.Load<Texture2D>("GameTextures/Missile");

            // Eleven textures, with names built by appending the index plus one after
            // "AttackBunny0". Index 0 loads AttackBunny01 and index 9 loads AttackBunny010.
            flyingObjectTextures = new Texture2D[11];
            for (int i = 0; i < flyingObjectTextures.Length; i++) {
                flyingObjectTextures[i] = Content.Load<Texture2D>("TargetTextures/AttackBunny0" + (i + 1).ToString());
            }

            // Slots 1 to 4 are loaded alongside the gray and rainbow eggs. The menu draws with
            // slots 0 and 5.
            eggTextures[0] = Content.Load<Texture2D>("EggTextures/GrayedEgg");
            eggTextures[1] = Content.Load<Texture2D>("EggTextures/PinkYellow");
            eggTextures[2] = Content.Load<Texture2D>("EggTextures/PinkGreenEgg");
            eggTextures[3] = Content.Load<Texture2D>("EggTextures/RedYellowEgg");
            eggTextures[4] = Content.Load<Texture2D>("EggTextures/GreenYellow");
            eggTextures[5] = Content.Load<Texture2D>("EggTextures/rainbowEgg");

            // Three textures, published statically for other classes.
            eggBombTextures = new Texture2D[3];
            eggBombTextures[0] = Content.Load<Texture2D>("EggTextures/egg02");
            eggBombTextures[1] = Content.Load<Texture2D>("EggTextures/egg03");
            eggBombTextures[2] = Content.Load<Texture2D>("EggTextures/TNTegg");


            maxShieldTex = Content.Load<Texture2D>("MaxShield");
            medShieldTex = Content.Load<Texture2D>("MediumShield");
            lowShieldTex = Content.Load<Texture2D>("LowShield");

            //icons for hud
            laserIconTex = Content.Load<Texture2D>("laserIcon");
            shieldIconTex = Content.Load<Texture2D>("shieldIcon");
            turretIconTex = Content.Load<Texture2D>("turretIcon");

        }

        private void LoadAudioContent() {
            missleFireSound = Content.Load<SoundEffect>("SoundEffects/MissleFire");
            explosionSound = Content.Load<SoundEffect>("SoundEffects/Explosion");
            bigSqueeSound = Content.Load<SoundEffect>("SoundEffects/BigSquee");
            laserSound = Content.Load<SoundEffect>("SoundEffects/laser");
            swordSound = Content.Load<SoundEffect>("SoundEffects/swordShwing");
            shieldZapSound = Content.Load<SoundEffect>("SoundEffects/shock");
            powerUpSound = Content.Load<SoundEffect>("SoundEffects/powerUp");
            shieldDownSound = Content.Load<SoundEffect>("SoundEffects/shieldDown");

            // Three hit clips, published statically so callers can pick among them by index.
            catHitSounds = new SoundEffect[3];
            catHitSounds[0] = Content.Load<SoundEffect>("SoundEffects/CatHit03");
            catHitSounds[1] = Content.Load<SoundEffect>("SoundEffects/CatHit04");
            catHitSounds[2] = Content.Load<SoundEffect>("SoundEffects/CatHit05");

            catTalkSounds = new SoundEffect[4];
            // The loop fills slots 0 to 3 from CatPlane01 to CatPlane04.
            for (int i = 0; i < catTalkSounds.Length; i++) {
                catTalkSounds[i] = Content.Load<SoundEffect>("SoundEffects/CatPlane0" + (i + 1).ToString());
            }

            pewSound = Content.Load<SoundEffect>("SoundEffects/pewWub");
        }

        /// <summary>
        /// Both songs must be loaded here before LoadContent starts the title song.
        /// </summary>
        private void LoadMusic() {
            titleSong = Content.Load<Song>("Music/titleScreen");

            gameSong1 = Content.Load<Song>("Music/inGame1");
        }

        private void LoadXboxControllerTextures() {
            //load xbox controlloer textures
            xbAbtnTex = Content.Load<Texture2D>("XboxButtons/xboxControllerButtonA");
            xbBbtnTex = Content.Load<Texture2D>("XboxButtons/xboxControllerButtonB");
            xbXbtnTex = Content.Load<Texture2D>("XboxButtons/xboxControllerButtonX");
            xbYbtnTex = Content.Load<Texture2D>("XboxButtons/xboxControllerButtonY");
            xbBackBtnTex = Content.Load<Texture2D>("XboxButtons/xboxControllerBack");
            xbStartBtnTex = Content.Load<Texture2D>("XboxButtons/xboxControllerStart");
            xbRightShoulderTex = Content.Load<Texture2D>("XboxButtons/xboxControllerRightShoulder");
            xbLeftShoulderTex = Content.Load<Texture2D>("XboxButtons/xboxControllerLeftShoulder");
            xbRightTriggerTex = Content.Load<Texture2D>("XboxButtons/xboxControllerRightTrigger");
            xbLeftTriggerTex = Content.Load<Texture2D>("XboxButtons/xboxControllerLeftTrigger");
        }

        private void LoadCatMissileTextures() {
            catMissileTextures = new Texture2D[6];
            // The loop counts from 1 to 6 and writes to index i - 1, so slots 0 to 5 hold
            // kittyMissile01 to kittyMissile06.
            for (int i = 1; i < 7; i++) {
                catMissileTextures[(i - 1)] = Content.Load<Texture2D>("CatTextures/kittyMissile0" + i.ToString());
            }
        }

        private void LoadCatPlaneTextures() {
            catPlaneTextures = new Texture2D[6];
            for (int i = 1; i < 7; i++) {
                // The same one-based loop fills slots 0 to 5 from CatPlane-01 to CatPlane-06.
                catPlaneTextures[(i - 1)] = Content.Load<Texture2D>("CatTextures/CatPlane-0" + i.ToString());
            }
        }
        #endregion
    }
}

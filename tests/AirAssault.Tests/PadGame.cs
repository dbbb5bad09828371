using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AirAssault.Tests
{
    /// <summary>
    /// Runs the real Game1 through its own loop and plays a script on SDL's virtual game
    /// controllers, which the game reads as the pads at PlayerIndex.One and Two. The script yields
    /// how many drawn frames to wait before its next step.
    /// </summary>
    class PadGame : Game1
    {
        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        const int LeftTriggerAxis = 4, RightTriggerAxis = 5;
        static readonly Dictionary<Buttons, int> SdlButtons = new Dictionary<Buttons, int>
        {
            { Buttons.A, 0 }, { Buttons.B, 1 }, { Buttons.X, 2 }, { Buttons.Y, 3 },
            { Buttons.Back, 4 }, { Buttons.Start, 6 }, { Buttons.LeftShoulder, 9 },
            { Buttons.DPadUp, 11 }, { Buttons.DPadDown, 12 }, { Buttons.DPadLeft, 13 }, { Buttons.DPadRight, 14 },
        };

        static readonly List<PadGame> finishedGames = new List<PadGame>();

        readonly IEnumerator<int> script;
        readonly Dictionary<Tuple<IntPtr, Buttons>, int> releaseAt = new Dictionary<Tuple<IntPtr, Buttons>, int>();
        // Attached once: later games in the process keep reading them as PlayerIndex.One and Two.
        static readonly IntPtr[] pads = new IntPtr[2];
        int waitUntil;
        Exception failure;

        public int Draws { get; private set; }
        public bool Finished { get; private set; }

        /// <summary>
        /// The pad that Press, Hold and LeftStick act on: PlayerIndex.One unless set.
        /// </summary>
        public PlayerIndex Pad { get; set; }

        PadGame(Func<PadGame, IEnumerable<int>> script)
        {
            this.script = script(this).GetEnumerator();
        }

        /// <summary>
        /// Starts a fresh game as the program does, with its saves in storageRoot, and plays the
        /// script. Returns false when the game quit by itself before the script ended.
        /// </summary>
        public static bool Play(string storageRoot, Func<PadGame, IEnumerable<int>> script)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", storageRoot);
            // The game keeps these in statics, which a second game in one process would inherit.
            gameState = GameState.TITLESCREEN;
            squeeDevice = null;
            squeeContainer = null;
            gameDialogue = new AudioHelper();

            // A button held when the last game quit would be read as a fresh press.
            ReleaseAll();

            PadGame game = new PadGame(script);
            game.Run();
            // Disposing a game and starting another one in the same process crashes in SDL's
            // GL context deletion, so finished games are kept, undisposed, until the process ends.
            finishedGames.Add(game);
            if (game.failure != null)
            {
                ExceptionDispatchInfo.Capture(game.failure).Throw();
            }
            return game.Finished;
        }

        protected override void Update(GameTime gameTime)
        {
            if (pads[0] == IntPtr.Zero)
            {
                for (int i = 0; i < pads.Length; i++)
                {
                    pads[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
                }
                ReleaseAll();
            }
            if (!Finished && Draws >= waitUntil)
            {
                try
                {
                    if (script.MoveNext())
                    {
                        waitUntil = Draws + script.Current;
                    }
                    else
                    {
                        Finished = true;
                        Exit();
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                    Finished = true;
                    Exit();
                }
            }
            base.Update(gameTime);
        }

        static void ReleaseAll()
        {
            foreach (IntPtr pad in pads)
            {
                if (pad != IntPtr.Zero)
                {
                    foreach (Buttons button in new List<Buttons>(SdlButtons.Keys) { Buttons.LeftTrigger, Buttons.RightTrigger })
                    {
                        Set(pad, button, false);
                    }
                    SDL_JoystickSetVirtualAxis(pad, 0, 0);
                    SDL_JoystickSetVirtualAxis(pad, 1, 0);
                }
            }
        }

        /// <summary>
        /// The last frame drawn after CaptureScreen was set, 1280 by 720.
        /// </summary>
        public Color[] Screen { get; private set; }
        public bool CaptureScreen { get; set; }

        /// <summary>
        /// Whether the captured screen holds a pixel of this colour inside the area.
        /// </summary>
        public bool Shows(Color color, Rectangle area)
        {
            for (int y = area.Top; y < area.Bottom; y++)
            {
                for (int x = area.Left; x < area.Right; x++)
                {
                    if (Screen[y * ScreenWidth + x] == color)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            Draws++;
            if (CaptureScreen)
            {
                Screen = new Color[ScreenWidth * ScreenHeight];
                GraphicsDevice.GetBackBufferData(Screen);
                CaptureScreen = false;
            }
            foreach (KeyValuePair<Tuple<IntPtr, Buttons>, int> release in new List<KeyValuePair<Tuple<IntPtr, Buttons>, int>>(releaseAt))
            {
                if (Draws >= release.Value)
                {
                    Set(release.Key.Item1, release.Key.Item2, false);
                    releaseAt.Remove(release.Key);
                }
            }
        }

        /// <summary>
        /// Presses a button (or pulls a trigger) and lets go of it three drawn frames later.
        /// </summary>
        public void Press(Buttons button)
        {
            Hold(button, true);
            releaseAt[Tuple.Create(pads[(int)Pad], button)] = Draws + 3;
        }

        public void Hold(Buttons button, bool down)
        {
            Set(pads[(int)Pad], button, down);
        }

        static void Set(IntPtr pad, Buttons button, bool down)
        {
            if (button == Buttons.LeftTrigger || button == Buttons.RightTrigger)
            {
                // The game controller mapping reads the axis' whole range: its bottom is a trigger at rest.
                SDL_JoystickSetVirtualAxis(pad, button == Buttons.LeftTrigger ? LeftTriggerAxis : RightTriggerAxis,
                                           down ? short.MaxValue : short.MinValue);
            }
            else
            {
                SDL_JoystickSetVirtualButton(pad, SdlButtons[button], (byte)(down ? 1 : 0));
            }
        }

        /// <summary>
        /// Sets the left stick; SDL's Y axis points down, the game's up.
        /// </summary>
        public void LeftStick(float x, float y)
        {
            SDL_JoystickSetVirtualAxis(pads[(int)Pad], 0, (short)(x * short.MaxValue));
            SDL_JoystickSetVirtualAxis(pads[(int)Pad], 1, (short)(-y * short.MaxValue));
        }

        /// <summary>
        /// Waits a frame at a time until the condition holds; fails after maxDraws frames.
        /// </summary>
        public IEnumerable<int> Until(Func<bool> condition, int maxDraws, string what)
        {
            for (int i = 0; !condition(); i++)
            {
                if (i == maxDraws)
                {
                    throw new TimeoutException("Timed out waiting for " + what);
                }
                yield return 1;
            }
        }

        /// <summary>
        /// Reads a private field of the game or of one of its parts.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)FindField(owner, name).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            FindField(owner, name).SetValue(owner, value);
        }

        static FieldInfo FindField(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return field;
                }
            }
        }

        public AirAssaultGame Onslaught
        {
            get { return Field<AirAssaultGame>(this, "aaGame"); }
        }

        /// <summary>
        /// One of the Onslaught's lists of objects, such as "flyingObjectList".
        /// </summary>
        public List<T> Parts<T>(string listName)
        {
            return Field<List<T>>(Onslaught, listName);
        }
    }
}

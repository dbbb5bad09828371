using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace AirAssault.Tests
{
    /// <summary>
    /// Runs the real Game1 through its own loop and plays a script on SDL's virtual game
    /// controller, which the game reads as the pad at PlayerIndex.One. The script yields how many
    /// drawn frames to wait before its next step.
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

        readonly IEnumerator<int> script;
        readonly Dictionary<Buttons, int> releaseAt = new Dictionary<Buttons, int>();
        IntPtr pad;
        int waitUntil;
        Exception failure;

        public int Draws { get; private set; }
        public bool Finished { get; private set; }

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

            PadGame game = new PadGame(script);
            using (game)
            {
                game.Run();
            }
            if (game.failure != null)
            {
                ExceptionDispatchInfo.Capture(game.failure).Throw();
            }
            return game.Finished;
        }

        protected override void Update(GameTime gameTime)
        {
            if (pad == IntPtr.Zero)
            {
                pad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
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

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            Draws++;
            foreach (KeyValuePair<Buttons, int> release in new List<KeyValuePair<Buttons, int>>(releaseAt))
            {
                if (Draws >= release.Value)
                {
                    Hold(release.Key, false);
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
            releaseAt[button] = Draws + 3;
        }

        public void Hold(Buttons button, bool down)
        {
            if (button == Buttons.LeftTrigger || button == Buttons.RightTrigger)
            {
                SDL_JoystickSetVirtualAxis(pad, button == Buttons.LeftTrigger ? LeftTriggerAxis : RightTriggerAxis,
                                           down ? short.MaxValue : (short)0);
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
            SDL_JoystickSetVirtualAxis(pad, 0, (short)(x * short.MaxValue));
            SDL_JoystickSetVirtualAxis(pad, 1, (short)(-y * short.MaxValue));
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
    }
}

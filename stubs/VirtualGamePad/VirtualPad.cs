// Stand-in for a gamepad (a device): one SDL virtual game controller attached to the SDL library
// that MonoGame loaded in this process, which MonoGame then reads as GamePad PlayerIndex.One.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace VirtualGamePad
{
    public static class VirtualPad
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate uint WasInit(uint flags);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int AttachVirtual(int type, int axes, int buttons, int hats);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr Open(int index);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetButtonFn(IntPtr joystick, int button, byte value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetAxisFn(IntPtr joystick, int axis, short value);

        // SDL's game controller order: a b x y back guide start leftstick rightstick lb rb and the D-pad.
        static readonly string[] buttons = { "a", "b", "x", "y", "back", "guide", "start", "ls", "rs", "lb", "rb", "up", "down", "left", "right" };

        static readonly object gate = new object();
        static IntPtr joystick;
        static SetButtonFn setButton;
        static SetAxisFn setAxis;

        /// <summary>Waits until MonoGame has started SDL's game controllers, then attaches the pad once.</summary>
        public static void Attach()
        {
            lock (gate)
            {
                if (joystick != IntPtr.Zero) return;
                IntPtr lib = IntPtr.Zero;
                while (true)
                {
                    lib = SdlLibrary();
                    if (lib != IntPtr.Zero && Fn<WasInit>(lib, "SDL_WasInit")(0x2000) != 0) break;
                    Thread.Sleep(50);
                }
                setButton = Fn<SetButtonFn>(lib, "SDL_JoystickSetVirtualButton");
                setAxis = Fn<SetAxisFn>(lib, "SDL_JoystickSetVirtualAxis");
                int index = Fn<AttachVirtual>(lib, "SDL_JoystickAttachVirtual")(1, 6, buttons.Length, 0);
                if (index < 0) throw new InvalidOperationException("SDL refused the virtual game controller");
                joystick = Fn<Open>(lib, "SDL_JoystickOpen")(index);
                // Triggers rest at the bottom of their range.
                setAxis(joystick, 4, short.MinValue);
                setAxis(joystick, 5, short.MinValue);
            }
        }

        static IntPtr SdlLibrary()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.GetName().Name != "MonoGame.Framework") continue;
                Type sdl = a.GetType("Sdl");
                FieldInfo field = sdl == null ? null : sdl.GetField("NativeLibrary", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                return field == null ? IntPtr.Zero : (IntPtr)field.GetValue(null);
            }
            return IntPtr.Zero;
        }

        static T Fn<T>(IntPtr lib, string name)
        {
            return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(lib, name));
        }

        public static void SetButton(string name, bool down)
        {
            int button = Array.IndexOf(buttons, name);
            if (button < 0 || name == "guide" || name == "ls" || name == "rs") throw new FormatException("unknown button " + name);
            Attach();
            setButton(joystick, button, (byte)(down ? 1 : 0));
        }

        /// <summary>X and Y from -1 to 1, Y up positive as XNA reads it.</summary>
        public static void SetStick(string side, float x, float y)
        {
            int axis = Side(side) * 2;
            Attach();
            setAxis(joystick, axis, Axis(x));
            setAxis(joystick, axis + 1, Axis(-y));
        }

        /// <summary>V from 0 to 1.</summary>
        public static void SetTrigger(string side, float v)
        {
            int axis = 4 + Side(side);
            Attach();
            setAxis(joystick, axis, (short)Math.Round(short.MinValue + Math.Clamp(v, 0f, 1f) * 65535f));
        }

        static int Side(string side)
        {
            if (side == "left") return 0;
            if (side == "right") return 1;
            throw new FormatException("left or right, not " + side);
        }

        static short Axis(float v)
        {
            return (short)Math.Round(Math.Clamp(v, -1f, 1f) * 32767f);
        }

        static float Number(string s)
        {
            return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Carries out one command: press BUTTON [MS], hold BUTTON, release BUTTON,
        /// stick left|right X Y, trigger left|right V, wait MS. Throws FormatException on a line it can't read.
        /// </summary>
        public static void Run(string line)
        {
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            if (w[0] == "press" && (w.Length == 2 || w.Length == 3))
            {
                int ms = w.Length == 3 ? int.Parse(w[2], CultureInfo.InvariantCulture) : 150;
                SetButton(w[1], true);
                Thread.Sleep(ms);
                SetButton(w[1], false);
            }
            else if (w[0] == "hold" && w.Length == 2) SetButton(w[1], true);
            else if (w[0] == "release" && w.Length == 2) SetButton(w[1], false);
            else if (w[0] == "stick" && w.Length == 4) SetStick(w[1], Number(w[2]), Number(w[3]));
            else if (w[0] == "trigger" && w.Length == 3) SetTrigger(w[1], Number(w[2]));
            else if (w[0] == "wait" && w.Length == 2) Thread.Sleep(int.Parse(w[1], CultureInfo.InvariantCulture));
            else throw new FormatException("unknown command");
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyCatVsZombies;
using VirtualGamePad;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyCatVsZombies.Tests
{
    /// <summary>
    /// Runs Game1 on its own thread, started the way Program starts it, with its own frame loop.
    /// Do runs code on the game thread at the end of the next frame. Reset puts every static
    /// field of the game and every field of Game1 back to what they held at the title screen.
    /// </summary>
    public sealed class GameHost : DrawableGameComponent
    {
        static readonly ConcurrentQueue<Action> work = new ConcurrentQueue<Action>();
        static readonly Assembly gameAssembly = typeof(Game1).Assembly;
        static Thread thread;
        static Exception crash;
        static Game1 game;
        static Dictionary<FieldInfo, object> snapshot;

        /// <summary>The folder the storage replacement writes under (XDG_DATA_HOME).</summary>
        public static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "mcvz-tests-" + Environment.ProcessId);

        GameHost(Game g) : base(g) { }

        public static Game1 Instance { get { Start(); return game; } }

        public static bool Running { get { return thread != null && thread.IsAlive; } }

        static void Start()
        {
            if (crash != null) throw new Exception("The game stopped", crash);
            if (Running) return;
            if (thread != null) throw new InvalidOperationException("The game has exited");
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            ManualResetEventSlim started = new ManualResetEventSlim();
            thread = new Thread(() =>
            {
                try
                {
                    using (Game1 g = new Game1())
                    {
                        game = g;
                        g.Components.Add(new GameHost(g));
                        started.Set();
                        g.Run();
                    }
                }
                catch (Exception e) { crash = e; }
                finally { started.Set(); }
            });
            thread.IsBackground = true;
            thread.Start();
            started.Wait();
            Frames(2);
            VirtualPad.Attach();
            while (!Do(g => GamePad.GetState(PlayerIndex.One).IsConnected)) { }
            Frames(2);
            Do(g => { snapshot = Take(); });
        }

        // Once a frame, after the pad's events have been read and the frame drawn: under load the
        // loop may run several Updates between two reads of the pad.
        public override void Draw(GameTime gameTime)
        {
            Action a;
            if (work.TryDequeue(out a)) a();
        }

        /// <summary>Runs f on the game thread at the end of the next frame and returns its result.</summary>
        public static T Do<T>(Func<Game1, T> f)
        {
            if (Thread.CurrentThread == thread) return f(game);
            Start();
            TaskCompletionSource<T> done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            work.Enqueue(() =>
            {
                try { done.SetResult(f(game)); }
                catch (Exception e) { done.SetException(e); }
            });
            while (!done.Task.Wait(100))
            {
                if (crash != null) throw new Exception("The game stopped", crash);
                if (!Running) throw new InvalidOperationException("The game has exited");
            }
            return done.Task.GetAwaiter().GetResult();
        }

        public static void Do(Action<Game1> f) { Do(g => { f(g); return 0; }); }

        /// <summary>Runs a with the game's frame loop stopped, leaving the machine to another process.</summary>
        public static void HoldWhile(Action a)
        {
            Start();
            ManualResetEventSlim held = new ManualResetEventSlim(), go = new ManualResetEventSlim();
            work.Enqueue(() => { held.Set(); go.Wait(); });
            held.Wait();
            try { a(); }
            finally { go.Set(); }
        }

        /// <summary>Lets n frames run.</summary>
        public static void Frames(int n) { for (int i = 0; i < n; i++) Do(g => { }); }

        /// <summary>Starts each test at the title screen with a centred pad and nothing pressed.</summary>
        public static void Reset()
        {
            Pad.Neutral();
            Start();
            Do(g => Restore());
            Frames(2);
        }

        /// <summary>A private field of Game1, such as its managers.</summary>
        public static T Get<T>(string field)
        {
            return (T)typeof(Game1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Instance);
        }

        static IEnumerable<FieldInfo> Fields()
        {
            foreach (Type t in gameAssembly.GetTypes())
            {
                if (t.IsGenericTypeDefinition) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) yield return f;
            }
            foreach (FieldInfo f in typeof(Game1).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                yield return f;
        }

        static Dictionary<FieldInfo, object> Take()
        {
            Dictionary<object, object> seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Dictionary<FieldInfo, object> s = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo f in Fields())
                s[f] = Clone(f.GetValue(f.IsStatic ? null : game), seen);
            return s;
        }

        static void Restore()
        {
            Dictionary<object, object> seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (KeyValuePair<FieldInfo, object> e in snapshot)
            {
                e.Key.SetValue(e.Key.IsStatic ? null : game, Clone(e.Value, seen));
            }
        }

        /// <summary>
        /// Copies the game's own objects and every array deeply, keeping shared references
        /// shared; objects of MonoGame and the runtime (textures, sounds, Random) are kept as they are.
        /// </summary>
        static object Clone(object o, Dictionary<object, object> seen)
        {
            if (o == null) return null;
            Type t = o.GetType();
            if (t.IsPrimitive || t.IsEnum || o is string) return o;
            object copy;
            if (seen.TryGetValue(o, out copy)) return copy;
            Array array = o as Array;
            if (array != null)
            {
                Array a = (Array)array.Clone();
                seen[o] = a;
                if (a.Rank == 1)
                    for (int i = 0; i < a.Length; i++) a.SetValue(Clone(array.GetValue(i), seen), i);
                return a;
            }
            if (t.Assembly != gameAssembly || typeof(Delegate).IsAssignableFrom(t)) return o;
            copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
            seen[o] = copy;
            for (Type c = t; c != null && c.Assembly == gameAssembly; c = c.BaseType)
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, Clone(f.GetValue(copy), seen));
            return copy;
        }
    }

    /// <summary>The virtual gamepad, pressed from the test: each press lasts two frames.</summary>
    public static class Pad
    {
        public static void Press(string button, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                VirtualPad.SetButton(button, true);
                GameHost.Frames(2);
                VirtualPad.SetButton(button, false);
                GameHost.Frames(2);
            }
        }

        public static void Stick(string side, float x, float y) { VirtualPad.SetStick(side, x, y); }

        public static void Trigger(string side, float v) { VirtualPad.SetTrigger(side, v); }

        public static void Neutral()
        {
            if (!GameHost.Running) return;
            foreach (string b in new[] { "a", "b", "x", "y", "back", "start", "lb", "rb", "up", "down", "left", "right" })
                VirtualPad.SetButton(b, false);
            VirtualPad.SetStick("left", 0, 0);
            VirtualPad.SetStick("right", 0, 0);
            VirtualPad.SetTrigger("left", 0);
            VirtualPad.SetTrigger("right", 0);
        }
    }
}

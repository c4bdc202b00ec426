using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using MyCatVsZombies;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyCatVsZombies.Tests
{
    /// <summary>
    /// Runs one Game1 for the whole test run on its own thread, started the way Program starts it,
    /// with its own frame loop. Do runs code on the game thread at the end of the next Update.
    /// </summary>
    public sealed class GameHost : GameComponent
    {
        static readonly ConcurrentQueue<Action> work = new ConcurrentQueue<Action>();
        static readonly ManualResetEventSlim started = new ManualResetEventSlim();
        static Exception crash;
        static Game1 game;

        GameHost(Game g) : base(g) { }

        public static Game1 Instance { get { Start(); return game; } }

        static void Start()
        {
            lock (work)
            {
                if (game != null || crash != null) { Check(); return; }
                Thread thread = new Thread(() =>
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
                    catch (Exception e) { crash = e; started.Set(); }
                });
                thread.IsBackground = true;
                thread.Start();
                started.Wait();
                Check();
            }
        }

        static void Check()
        {
            if (crash != null) throw new Exception("The game stopped", crash);
        }

        public override void Update(GameTime gameTime)
        {
            Action a;
            if (work.TryDequeue(out a)) a();
        }

        /// <summary>Runs f on the game thread after the next frame's Update and returns its result.</summary>
        public static T Do<T>(Func<Game1, T> f)
        {
            Start();
            TaskCompletionSource<T> done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            work.Enqueue(() =>
            {
                try { done.SetResult(f(game)); }
                catch (Exception e) { done.SetException(e); }
            });
            while (!done.Task.Wait(100)) Check();
            return done.Task.GetAwaiter().GetResult();
        }

        public static void Do(Action<Game1> f) { Do(g => { f(g); return 0; }); }

        /// <summary>Lets n frames run.</summary>
        public static void Frames(int n) { for (int i = 0; i < n; i++) Do(g => { }); }

        /// <summary>A private field of Game1, such as its managers.</summary>
        public static T Get<T>(string field)
        {
            return (T)typeof(Game1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Instance);
        }
    }
}

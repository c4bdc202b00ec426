// .NET startup hook (DOTNET_STARTUP_HOOKS) that starts the virtual gamepad stand-in in the game's
// process, with no change to the game, and feeds it commands from standard input, one a line.
using System;
using System.Threading;
using VirtualGamePad;

internal class StartupHook
{
    public static void Initialize()
    {
        Thread reader = new Thread(() =>
        {
            VirtualPad.Attach();
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                try { VirtualPad.Run(line); }
                catch (FormatException e) { Console.Error.WriteLine("gamepad: skipped \"" + line + "\": " + e.Message); }
            }
        });
        reader.IsBackground = true;
        reader.Start();
    }
}

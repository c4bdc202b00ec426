/*
 * Exercises the title and main menu: cursor limits, loading a saved slot, the how-to-play and
 * credits screens, quitting in a separate game process, the storage error notice, and music and
 * sounds. Most tests drive the in-process game through Pad. The exit test instead launches
 * MyCatVsZombies.dll under dotnet, with VirtualGamePad loaded as a startup hook, and feeds it text
 * commands on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using MyCatVsZombies;
using Xunit;

namespace MyCatVsZombies.Tests
{
    public class TitleTests : GameTests
    {
        [Fact]
        public void MainMenu_DpadMovesTheSelectionAndStopsAtTheEnds()
        {
            Flow.MainMenu();

            // Six presses, more than the menu needs, must stop at 4 going down and at 0 going up.
            Pad.Press("down", 6);
            Assert.Equal(4, Menu.currentSelection);
            Pad.Press("up", 6);
            Assert.Equal(0, Menu.currentSelection);
        }

        [Fact]
        public void Continue_LoadsTheChosenSlotFromTheTitle()
        {
            Flow.InLevel();
            // 777 is saved to slot 1 and zeroed once back at the menu, so reading 777 later shows
            // it came from the save.
            GameHost.Do(g => { ItemManagerStatic.playerMoney = 777; });
            Flow.SaveAtTheBed(1);
            Pad.Press("start");
            Pad.Press("x");
            Pad.Press("a");
            Assert.Equal(2, GameManager.currentGameState);
            GameHost.Do(g => { ItemManagerStatic.playerMoney = 0; });

            // Down and A open menu 7, and another down and A pick the second entry there, slot 1.
            Pad.Press("down");
            Pad.Press("a");
            Assert.Equal(7, Menu.currentMenu);
            Pad.Press("down");
            Pad.Press("a");
            GameHost.Frames(2);

            Assert.Equal(4, GameManager.currentGameState);
            Assert.Equal(1, GameManager.currentSaveSlot);
            Assert.Equal(777, ItemManagerStatic.playerMoney);
            Assert.Equal(17650f, Flow.PlayerWorld().X, 0);
        }

        [Fact]
        public void HowToPlay_OpensAndBClosesIt()
        {
            Flow.MainMenu();
            // The entry two below the top opens menu 11, and B returns to menu 0.
            Pad.Press("down", 2);
            Pad.Press("a");
            Assert.Equal(11, Menu.currentMenu);

            Pad.Press("b");
            Assert.Equal(0, Menu.currentMenu);
        }

        [Fact]
        public void Credits_OpenFromTheMenuAndGotACatOnlyOutsideTrial()
        {
            Flow.MainMenu();
            Pad.Press("down", 3);
            Pad.Press("a");
            Assert.Equal(12, Menu.currentMenu);
            Pad.Press("b");
            Assert.Equal(0, Menu.currentMenu);

            // Y does nothing while Guide.SimulateTrialMode is left on. Once it is turned off, Y
            // opens menu 13.
            Pad.Press("y");
            Assert.Equal(0, Menu.currentMenu);
            GameHost.Do(g => { Guide.SimulateTrialMode = false; });
            Pad.Press("y");
            Assert.Equal(13, Menu.currentMenu);
        }

        [Fact]
        public void Exit_EndsTheProgram()
        {
            string here = AppContext.BaseDirectory;
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(here, "MyCatVsZombies.dll"));
            // The .NET startup hook loads VirtualGamePad.dll into the child process, and
            // XDG_DATA_HOME points its storage at the test data folder.
            start.Environment["DOTNET_STARTUP_HOOKS"] = Path.Combine(here, "VirtualGamePad.dll");
            start.Environment["XDG_DATA_HOME"] = GameHost.DataFolder;
            start.RedirectStandardInput = true;
            GameHost.HoldWhile(() =>
            {
                using (Process game = Process.Start(start))
                {
                    // Start is held while the game loads; down stops at Exit however often it is pressed.
                    game.StandardInput.WriteLine("hold start");
                    // Each WriteLine sends two commands, a press and a wait, separated by the
                    // embedded newline.
                    for (int i = 0; i < 150; i++) game.StandardInput.WriteLine("press down 150\nwait 250");
                    game.StandardInput.WriteLine("press a");
                    game.StandardInput.Flush();

                    // Waits up to 240000 ms. A child still running is killed before the assertion
                    // fails, and exit code 0 is required.
                    bool exited = game.WaitForExit(240000);
                    if (!exited) game.Kill();
                    Assert.True(exited);
                    Assert.Equal(0, game.ExitCode);
                }
            });
        }

        [Fact]
        public void StorageError_ShowsTheNoticeAndATurnsBackToTheMenu()
        {
            string blocked = Path.Combine(GameHost.DataFolder, "not-a-folder");
            // A plain file is placed where the data folder path should be a directory. The test
            // then expects state 5 and saving disabled after Start.
            File.WriteAllText(blocked, "");
            GameHost.Reset();
            try
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", blocked);
                Pad.Press("start");
                GameHost.Frames(2);
                Assert.Equal(5, GameManager.currentGameState);
                Assert.False(GameManager.savingEnabled);

                Pad.Press("a");
                Assert.Equal(2, GameManager.currentGameState);
            }
            finally
            {
                // Restores XDG_DATA_HOME even when an assertion throws, so later tests see the
                // normal data folder.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", GameHost.DataFolder);
            }
        }

        [Fact]
        public void MusicAndSound_TheLevelSongPlaysAndQueuedSoundsAreSpent()
        {
            Flow.NewGame();
            // In a new level the active song must be songs[1] and the player must be in the
            // Playing state.
            Assert.Same(SoundManager.songs[1], Flow.Read(() => MediaPlayer.Queue.ActiveSong));
            Assert.Equal(MediaState.Playing, Flow.Read(() => MediaPlayer.State));

            // After sound 14 is queued, one frame must leave every slot of soundsToPlay at 0.
            GameHost.Do(g => SoundManager.AddSound(14));
            GameHost.Frames(1);
            Assert.All(SoundManager.soundsToPlay, s => Assert.Equal(0, s));
        }
    }
}

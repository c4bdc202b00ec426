/*
 * Keeps global sound state in static fields: volume and timing values, the loaded SoundEffect and
 * Song arrays, and a fixed ring of ten queued sound IDs. AddSound and AddSoundRanPitch each store
 * an ID at currentIndex and advance it, wrapping to 0 after slot 9, so an eleventh request
 * overwrites the first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyCatVsZombies
{
    public static class SoundManager
    {

        public static int numSounds = 37;
        public static int song2Play = 0;
        public static int sound2Play = 0;

        public static bool playSongNow = true;
        public static bool stopSongNow = false;

        public static float[] volumes = new float[] { 0.5f, 0.5f, 0.5f, 0.5f };

        public static float sinceLastHit = 0;
        public static float sinceLastMana2Low = 0;
        public static float sinceLastMove = 0;
        public static float sinceLastSwap = 0;

        public static float globalSoundMod = 1.2f;

        public static int[] soundsToPlay = new int[10];
        
        public static int currentIndex = 0;

        public static void AddSound(int sound2Add)
        {
            soundsToPlay[currentIndex] = sound2Add;
            currentIndex++;
            if (currentIndex >= soundsToPlay.Length)
                currentIndex = 0;
        }

        public static void AddSoundRanPitch(int sound2Add)
        {
            soundsToPlay[currentIndex] = sound2Add;
            currentIndex++;
            if (currentIndex >= soundsToPlay.Length)
                currentIndex = 0;
        }

        /// <summary>
        /// Static field initialisers run in textual order, so numSounds is already 37 when this
        /// array is created; changing numSounds afterwards does not resize it.
        /// </summary>
        public static SoundEffect[] sounds = new SoundEffect[numSounds];

        public static Song[] songs = new Song[4];

    }
}

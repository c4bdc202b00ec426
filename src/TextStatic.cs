/*
 * Holds the opening story as one static string, keeping the text apart from the code that shows
 * it.
 */
namespace MyCatVsZombies
{
    public static class TextStatic
    {
        /// <summary>
        /// Line breaks are written into the string: \n\n separates paragraphs, the first paragraphs
        /// also carry single \n breaks, and the later paragraphs are each one unbroken line.
        /// </summary>
        public static string opening = "-Excerpt From the Diary of Rascal the Cat, 9/4/2012:\n\nForgive me Forest.  Forgive me for running away.  I was\nfaster than you.  If I had stayed, we both would have died.\n\nI can still remember the terror in your meows as the zombies\nate you alive.  There was nothing I could have done to\nsave you.  I'm a coward for leaving you but I'm alive.  \nSometimes I wish I stayed and let them eat me too.\n\nHow did it all go so wrong?  The outbreak.  The fall of mankind.  Yes, cats are immune to the virus, but is that really a good thing?  Now we are hunted.  The zombies want to eat us.  Like they did to you Forest.\n\nI don't know how much longer I can go on like this.  My paws grow tired and my tail feels heavy.  Food rations are low.  Ammo is even lower.  Yet I still have hope.\n\nMy shortwave radio has picked up a transmission talking about a survivors colony to the south called Whiskertown.  The transmission said they have food and supplies, fresh litter boxes and a stash of cat toys just waiting to be played with.  I have to try to make it there.\n\nThe streets are too dangerous, I'm going underground into the abandoned sewers and subways of the city. I'll make my move for Whiskertown tomorrow.  If you can hear me Forest, put your paws together and say a little prayer for me.  For all I know I'm last cat left alive in this city, but I won't go down without a fight.";
    }
}

/*
 * Tracks which of the 20 perks a player has learned and which may be learned next, and holds the
 * text shown for each perk. The flags in playerHasLearnedPerk decide everything; two compacted
 * index lists built from them feed display, one of learned perks and one of perks that are
 * unlocked but not yet learned. CanLearn holds the unlock tree and reads totalPerksLearned, so
 * after any flag change the learned list must be rebuilt before the can-learn list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace MyCatVsZombies
{
    public static class PerkManagerStatic
    {
        /// <summary>
        /// The entry at index i describes perk i as used by CanLearn, e.g. 11 is pistol mastery and
        /// 19 the nine-lives perk.
        /// </summary>
        public static string[] perkDesc = {
            "Alley Cat: \n\nBorn on the streets, you learned how \nto survive by meowing for handouts\nand rummaging through garbage.\nYou've learned to make the most of\neverything.\n\nBonus:\nHP +20 , stash value +10%.",
            "Cat Show Star:\n\nYou come from a line of purebred cats\nthat are famous on the cat show circuit.\nConsidered one of the cutest cats in the\nworld, you are the former spokes cat\nfor Mitten's Catch Gourmet Tuna.\n\nBonus:\nYou're very cute so you get a 20% discount\nwhen buying and a 20% premium when selling\nitems with merchant cats.",
            "Farm Cat:\n\nLife was never easy for you on the farm.\nYou had to work hard for your meals as a\nvermin hunter.  All cats are natural born\nkillers, but you have an extra edge honed\nfrom killing hundreds of mice.\n\nBonus:\n+10% damage and +5% critical hit rate\nwith all weapons.\n",
            "Killer Instinct:\n\nRAWR feels da wrafs of a kitteh.\n\nBonus:\n+5% damage to attacks.",
            "Bad Fur Day:\n\nListen I'm a cat on the edge!\n\nBonus:\nAn additional +10% damage to attacks.",
            "Cat Like Insticts:\n\nHi. I want to kill u. K bai.\n\nBonus:\nAn additional +10% damage to attacks.",
            "Shiny Coat:\n\nIt's that special shampoo I use!\n\nBonus:\nHP +10",
            "Very Shiny Coat:\n\nYou know you want to pet me!\n\nBonus:\nAn additional HP +10",
            "Bath and Blow Dry:\n\nThat was traumatic for me but my coat\nlooks great.\n\nBonus:\nAn additional HP +15",
            "Fur of Awesomeness:\n\nAre you FUR real?\n\nBonus:\nAn additional HP +20",
            "ATOMIC ROBO FUR!!!!1:\n\nOMG YOU HAVE PRETTY FUUUUR!!!\n\nBonus:\nAn additional HP +25",
            "Pistol Mastery:\n\nSmall and deadly, just like me!!!\n\nBonus:\n+15% Damage with pistols.",
            "Advanced Pistol Mastery:\n\nOh yays imma supa pistol kitty!\n\nBonus:\nAn additonal +15% Damage with pistols.",
            "Revolver Mastery:\n\nDo u feel lucky Mr zombie?  Do yas?\n\nBonus:\n+15% Damage with revolvers.",
            "Advanced Revolver Mastery:\n\nBLAM... imma ace wit da Black Mamba!\n\nBonus:\nAn additonal +15% Damage with revolvers.",
            "Rifle Mastery:\n\nNow Mr zombie YOU are the hunted!\n\nBonus:\n+15% Damage with rifles.",
            "Advanced Rifle Mastery:\n\nRAAAAWWWRRR... my paw not going off the trigger!\n\nBonus:\nAn additional +15% Damage with rifles.",
            "Shotgun Mastery:\n\nRAwR I has shotgunz now die zombies!!!\n\nBonus:\n+15% Damage with shotguns.",
            "Advanced Shotgun Mastery:\n\nShotgun + zombie = MESSY.\n\nBonus:\nAn additonal +15% Damage with shotguns.",
            "Nine lives:\n\nI SHALL FIGHT TILL MY LAST MEOW!!!\n\nBonus:\nEnables Health Regeneration."
            
        };
        public static bool selectPerkNow = false;
    }

    public class PerkManager
    {
        /// <summary>
        /// Indices that CanLearn allows and that are not yet learned; only the first
        /// perksCanLearnNum entries are current.
        /// </summary>
        public int[] perkCanLearnDisplay = new int[20];
        public int perksCanLearnNum = 0;
        /// <summary>
        /// Learned perk indices; the first totalPerksLearned entries are current and the rest keep
        /// older values.
        /// </summary>
        public int[] perksHasLeanredDisplay = new int[20];

        public bool[] playerHasLearnedPerk = new bool[20];

        /// <summary>
        /// CanLearn uses this count for the unlocks at 2, 3 and 6 learned perks.
        /// </summary>
        public int totalPerksLearned = 0;

        public int nineLivesCurrent = 200;
        public int nineLivesLimit = 180;

        /// <summary>
        /// With nothing learned, only starters 0, 1 and 2 qualify, so perksCanLearnNum becomes 3.
        /// </summary>
        public PerkManager()
        {
            UpdateCanLearnDisplay();
            
        }
        /// <summary>
        /// index must be 0 to 19. Only the learned list and count are refreshed here; call
        /// UpdateCanLearnDisplay afterwards so the can-learn list reflects the new perk.
        /// </summary>
        public void LearnPerk(int index)
        {
            playerHasLearnedPerk[index] = true;
            UpdateHasLearnedDisplay();
        }
        /// <summary>
        /// Walks indices 0 to 19 using the array length as the range. It depends on
        /// totalPerksLearned, so UpdateHasLearnedDisplay must run first.
        /// </summary>
        public void UpdateCanLearnDisplay()
        {
            int i = 0;
            perksCanLearnNum = 0;
            foreach (var active in perkCanLearnDisplay)
            {
                // CanLearn alone returns true for some perks already learned, such as a learned
                // starter or chain perk, so HasLearned filters those out.
                if (CanLearn(i) == true && HasLearned(i) == false)
                {
                    perkCanLearnDisplay[perksCanLearnNum] = i;
                    perksCanLearnNum++;

                }
                i++;
            }
        }
        public void UpdateHasLearnedDisplay()
        {
            int j = 0;
            totalPerksLearned = 0;
            foreach (var active in perksHasLeanredDisplay)
            {
                if (HasLearned(j) == true)
                {
                    perksHasLeanredDisplay[totalPerksLearned] = j;
                    totalPerksLearned++;
                }
                j++;
            }
        }

        /// <summary>
        /// The learned list is rebuilt first so totalPerksLearned is 0 before CanLearn reads it.
        /// </summary>
        public void ResetPerks()
        {
            int i = 0;
            foreach (var active in playerHasLearnedPerk)
            {
                playerHasLearnedPerk[i] = false;
                i++;
            }
            UpdateHasLearnedDisplay();
            UpdateCanLearnDisplay();
        }
        /// <summary>
        /// Perks 0, 1 and 2 are mutually exclusive starters: each is allowed only while neither of
        /// the other two is learned. Every other perk needs a starter and then either its
        /// predecessor or a minimum perk count.
        /// </summary>
        public bool CanLearn(int index)
        {
            bool canLearn = false;
            if (index == 0)
            {
                if (playerHasLearnedPerk[1] == false && playerHasLearnedPerk[2] == false)
                {
                    canLearn = true;
                }
            }
            if (index == 1)
            {
                if (playerHasLearnedPerk[0] == false && playerHasLearnedPerk[2] == false)
                {
                    canLearn = true;
                }
            }

            if (index == 2)
            {
                if (playerHasLearnedPerk[0] == false && playerHasLearnedPerk[1] == false)
                {
                    canLearn = true;
                }
            }

            // Chains run 6 to 7 to 8 to 9 to 10, 3 to 4 to 5, 11 to 12, 13 to 14, 15 to 16 and 17
            // to 18, while 3 and 6 open as soon as a starter is learned.
            if (playerHasLearnedPerk[1] == true || playerHasLearnedPerk[2] == true || playerHasLearnedPerk[0] == true)
            {
                if (index == 3 || index == 6) canLearn = true;
                if (playerHasLearnedPerk[6] == true)
                {
                    if (index == 7) canLearn = true;
                }
                if (playerHasLearnedPerk[7] == true)
                {
                    if (index == 8) canLearn = true;
                }
                if (playerHasLearnedPerk[8] == true)
                {
                    if (index == 9) canLearn = true;
                }
                if (playerHasLearnedPerk[9] == true)
                {
                    if (index == 10) canLearn = true;
                }
                if (playerHasLearnedPerk[3] == true)
                {
                    if (index == 4) canLearn = true;
                }
                if (playerHasLearnedPerk[4] == true)
                {
                    if (index == 5) canLearn = true;
                }
                // The count includes the starter: after learning perks 2 and 3 the total is 2,
                // which opens 11 and 17.
                if (totalPerksLearned >= 2)
                {
                    if (index == 11 || index == 17) canLearn = true;
                }
                if (totalPerksLearned >= 3)
                {
                    if (index == 13 || index == 15) canLearn = true;
                }
                // More than five, so perk 19 needs six learned perks.
                if (totalPerksLearned > 5)
                {
                    if (index == 19) canLearn = true;
                }
                if (playerHasLearnedPerk[11] == true)
                {
                    if (index == 12) canLearn = true;
                }
                if (playerHasLearnedPerk[13] == true)
                {
                    if (index == 14) canLearn = true;
                }
                if (playerHasLearnedPerk[17] == true)
                {
                    if (index == 18) canLearn = true;
                }

                if (playerHasLearnedPerk[15] == true)
                {
                    if (index == 16) canLearn = true;
                }

            }


            return canLearn;
        }
        /// <summary>
        /// index must be 0 to 19, or the array access throws.
        /// </summary>
        public bool HasLearned(int index)
        {
            return playerHasLearnedPerk[index];
        }
        /// <summary>
        /// Copies the saved flags without rebuilding either list, so follow it with
        /// UpdateHasLearnedDisplay and then UpdateCanLearnDisplay. DataStatic.perkLearned must have
        /// at least 20 entries.
        /// </summary>
        public void LoadPerksFromSave()
        {
            int i = 0;
            foreach (var activeLevel in playerHasLearnedPerk)
            {
                playerHasLearnedPerk[i] = DataStatic.perkLearned[i];
                i++;
            }
        }
    }
}

using System.Linq;
using Microsoft.Xna.Framework;

namespace MyCatVsZombies
{
    /// <summary>
    /// Quest state kept for the whole run in static fields. QuestManager.SetQuestLoad refills it
    /// from DataStatic when loading a save.
    /// </summary>
    public static class QuestManagerStatic
    {
        public static string[] questNames = { "Saving Sprinkles", "A Message", "Zombie Hunter", "Hunt for Nezratu", "Journey to Whiskertown" };
        public static int questStateMain = 0;




        //1. abandomentMaul
        //2. breakThrough
        //3. animeAntics
        //4. battleSewers
        //5. LostandFound
        //6. whiskertown

        // data persistent
        public static int baneSpitterCurrent = 0;
        /// <summary>
        /// Bane Spitter kills needed for the kill quest. It matches the count of 25 given in Leo's
        /// dialogue.
        /// </summary>
        public static int baneSpitterLimit = 25;

        /// <summary>
        /// World offsets used as map targets for quest states 4 and 7.
        /// </summary>
        public static Vector2 baneNextLoc = new Vector2(-46000, -49300);

        public static Vector2 killBusterLoc = new Vector2(-49600, -62700);

    }



    public class QuestManager
    {

        // other cats locations
        // starting cat          -51300, -57200
        // shop cat              -53800, -58300
        // smuggler talk         -48700, -67600
        // smuggler sprinkles    -50700, -72500
        // smuggler emo          -50100, -49500
        // kill leo              -47800, -62700

        public Vector2 activeQuestLocation = new Vector2(0, 0);

        // location of the quest goals
        // saving sprinkles quest
        public Vector2 AQLsavSprink1 = new Vector2(-21300, -73200);
        public Vector2 AQLsavSprink2 = new Vector2(-17700, -75400);





        public bool aQuestIsActive = true;
        public int activeQuest = 0;
        public int[] questStates = new int[5];



        public QuestManager()
        {


        }


        /// <summary>
        /// A new game resets the state to 0 and points at otherCatsArray[2]. A saved game copies
        /// the state from DataStatic and picks a target by questStateMain. States 8 and 9, and any
        /// other value not tested here, keep the previous activeQuestLocation.
        /// </summary>
        public void SetQuestLoad(OtherCatsManager ocm)
        {
            if (GameManager.saveFromLevel == false)
            {
                QuestManagerStatic.questStateMain = 0;
                QuestManagerStatic.baneSpitterCurrent = 0;
                // This assumes otherCatsArray holds at least 10 cats, since index 9 is also used
                // below.
                activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Clover].location;
            }
            // start from a persisted point....

            if (GameManager.saveFromLevel == true)
            {
                // banes spitters killed so far
                QuestManagerStatic.baneSpitterCurrent = DataStatic.baneSpitterCurrent;
                // main quest state
                QuestManagerStatic.questStateMain = DataStatic.questStateMain;

                if (QuestManagerStatic.questStateMain == 1)
                {
                    activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].location;
                }



                // talk to Buster
                if (QuestManagerStatic.questStateMain == 2)
                {
                    activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Buster].location;
                }


                // kill banespitters more times
                // Leo
                // recover part 1.
                // recover part 2.
                if (QuestManagerStatic.questStateMain == 3 || QuestManagerStatic.questStateMain == 5 || QuestManagerStatic.questStateMain == 6)
                {
                    activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Leo].location;
                }

                // nezratu time
                if (QuestManagerStatic.questStateMain == 4)
                {
                    activeQuestLocation = QuestManagerStatic.baneNextLoc;
                }

                // take down buster!
                if (QuestManagerStatic.questStateMain == 7)
                {
                    activeQuestLocation = QuestManagerStatic.killBusterLoc;
                }
            }
        }





        // this function checks which level the player starts on post level contextually
        // to update the quest manager.
        public void SetQuestLevelActive(OtherCatsManager ocm)
        {
            // if the players visits leo without saving him
            if (QuestManagerStatic.questStateMain == 5)
            {
                activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Leo].location;
            }


            // see if nezratu was convered on level1 currently.
            if (QuestManagerStatic.questStateMain == 4)
            {
                activeQuestLocation = QuestManagerStatic.baneNextLoc;
            }


            //Buster has been marked for death, will be on the left in the same room.
            if (QuestManagerStatic.questStateMain == 7)
            {
                activeQuestLocation = QuestManagerStatic.killBusterLoc;
            }


            // if leo was saved first from the level
            if (QuestManagerStatic.questStateMain == 8)
            {
                activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Leo].location;
            }


            // if buster was killed first from the level
            if (QuestManagerStatic.questStateMain == 9)
            {
                activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Buster].location;
            }


        }








    }
}

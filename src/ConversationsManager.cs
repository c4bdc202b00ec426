/*
 * Runs the branching cat dialogues and three narrator monologues during active play, and draws
 * whichever box is open. UpdateConversations runs each frame while ConManStatic.drawNow is set and
 * the cat being talked to is not hostile. Each A press moves the dialogue one step: a branch
 * advances that cat's pageIndex, hands control to the player with a reply list, or closes the box
 * and applies quest, money, item and music changes. PlayerResponseLimitor then moves the reply
 * cursor. DrawConversation reads the same shared state (drawNow, the monologue flags and indices,
 * currentControl, each cat's pageIndex, numResp, currentResponse), so every page index the update
 * sets must be valid for that cat's text array.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace MyCatVsZombies
{
    /// <summary>
    /// Most dialogue state lives in the static ConManStatic and in each cat's pageIndex on
    /// OtherCatsManager. An instance holds only the reply cursor, the layout anchors and the box
    /// textures, so a second instance would share page progress but not the cursor.
    /// </summary>
    public class ConversationsManager
    {
        /// <summary>
        /// DrawConversation uses all six slots by index. Slot 1 is drawn first, under everything.
        /// Slots 4 and 3 are stretched into the box body. Slot 2 sits behind the highlighted reply.
        /// Slot 5 is the button icon beside Next or Response. Slot 0 is drawn last, over the text.
        /// </summary>
        public Texture2D[] textures = new Texture2D[6];
        /// <summary>
        /// Set only by InitilizeConversion from ConManStatic.startIndex; the update and draw code
        /// here read each cat's pageIndex instead.
        /// </summary>
        public int currentPage = 0;
        /// <summary>
        /// Index of the highlighted reply. PlayerResponseLimitor keeps it in 0..numResp-1, and
        /// every branch that opens a new reply list resets it to 0. The reply handlers compare it
        /// with 0 or 1 to choose the next page.
        /// </summary>
        public int currentResponse = 0;
        /// <summary>
        /// Anchor of the text area. The box and the name label sit 45 px above it at (180, 400),
        /// and the 200x200 portrait sits above that at y 242.
        /// </summary>
        public Vector2 drawBase = new Vector2(180, 445);
        /// <summary>
        /// Added to drawBase to place the first text line at (190, 455). Replies stack 50 px apart
        /// below it.
        /// </summary>
        public Vector2 txtOff = new Vector2(10, 10);

        /// <summary>
        /// Advances the open dialogue by at most one step per A press. It uses the managers passed
        /// in to apply quest, item and money results. Branches clear iM.APressed as they act, so
        /// later branches in the same frame see no press. Most reply handlers instead flip
        /// currentControl back to otherCat, which blocks any handler that needs player control.
        /// </summary>
        public void UpdateConversations(OtherCatsManager ocm, InputManager iM, QuestManager questManager, Player player, ItemManager itemManager)
        {
            // Nothing here runs outside LevelActive.
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                // When the cat being talked to has isHostle set, all dialogue input stops. The
                // Buster and Leo branches set that flag on the page that starts their fights.
                if (!ocm.otherCatsArray[ocm.catYouTalkTo].isHostle)
                {
                    // The flag is read once here. When a branch closes the box by clearing
                    // drawNow, the rest of the method still runs this frame, but with A already
                    // cleared.
                    if (ConManStatic.drawNow)
                    {
                        // The select sound plays for every A press while a box is open, before any
                        // branch consumes it, so the press that closes the box is heard too.
                        if (iM.APressed)
                            SoundManager.AddSound((int)eeSounds.select);
                        // Opening monologue, one line of con_Start per press. With three lines the
                        // index goes 0→1→2→3. On reaching the length it resets to 0 and closes the
                        // box in the same press, so the draw never indexes past the end. The reset
                        // also lets a later opening start from the first line.
                        if (ConManStatic.drawOpening)
                        {
                            if (iM.APressed)
                            {
                                if (ConManStatic.openingIndex < ConManStatic.con_Start.Length)
                                    ConManStatic.openingIndex++;
                                if (ConManStatic.openingIndex == ConManStatic.con_Start.Length)
                                {
                                    ConManStatic.openingIndex = 0;
                                    ConManStatic.drawOpening = false;
                                    ConManStatic.drawNow = false;
                                }
                                // Consuming the press here keeps the cat branches below from
                                // acting on the same press.
                                iM.APressed = false;
                            }
                        }
                       
                        // Monologue shown after Leo is killed. Its own index steps through
                        // con_KilledLeo, and when it equals the array length it resets to 0 and
                        // the box closes. The draw reads con_KilledLeo[justkIlledLeoIndex], so the
                        // reset must happen in the same press that reaches the length.
                        if (ConManStatic.drawJustkilledLeo)
                        {
                            if (iM.APressed)
                            {
                                if (ConManStatic.openingIndex < ConManStatic.con_KilledLeo.Length)
                                    ConManStatic.justkIlledLeoIndex++;
                                if (ConManStatic.justkIlledLeoIndex == ConManStatic.con_KilledLeo.Length)
                                {
                                    ConManStatic.justkIlledLeoIndex = 0;
                                    // Ending this monologue moves the quest marker to
                                    // killBusterLoc. It does not change questStateMain.
                                    questManager.activeQuestLocation = QuestManagerStatic.killBusterLoc;
                                    ConManStatic.drawOpening = false;
                                    ConManStatic.drawNow = false;
                                    ocm.talkingToCatNow = false;
                                    ConManStatic.drawJustkilledLeo = false;
                                }
                                iM.APressed = false;
                            }
                        }
                      
                        // Monologue shown after Buster is killed. Its index steps through
                        // con_KilledBuster and resets to 0 at the array length in the same way,
                        // but with no quest change on closing.
                        if (ConManStatic.drawJustkilledBuster)
                        {
                            if (iM.APressed)
                            {
                                if (ConManStatic.openingIndex < ConManStatic.con_KilledBuster.Length)
                                    ConManStatic.justkIlledBusterIndex++;
                                if (ConManStatic.justkIlledBusterIndex == ConManStatic.con_KilledBuster.Length)
                                {
                                    ConManStatic.justkIlledBusterIndex = 0;
                                    ConManStatic.drawOpening = false;
                                    ConManStatic.drawNow = false;
                                    ocm.talkingToCatNow = false;
                                    ConManStatic.drawJustkilledBuster = false;
                                }
                                iM.APressed = false;
                            }
                        }

                        // Clover's pages run 0 → (reply 0) 1 → 3 → (reply) 4 → 5 → 7, with 7
                        // closing the quest offer. Taking reply 1 at page 0 leads to page 2, which
                        // closes and parks at page 9. Page 9 behaves like page 0, so the offer
                        // repeats on the next visit. Page 8 is set from Sprinkles' branch. Each
                        // block needs otherCat control, so a page holding an open reply list is
                        // handled only by the response region.
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Clover)
                        {
                            // Pages 0 and 9 open the same two replies, plr_Response entries 1 and
                            // 2.
                            if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 0 && ConManStatic.currentControl == (int)eeCMControl.otherCat ||
                                iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 9 && ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                ConManStatic.currentControl = (int)eeCMControl.player;
                                ConManStatic.numResp = 2;
                                ConManStatic.responses[0] = 1;
                                ConManStatic.responses[1] = 2;
                                currentResponse = 0;
                                iM.APressed = false;
                            }
                            // Page 1 jumps straight to page 3, because page 2 is reached only
                            // through the second reply.
                            if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 1 &&
                        ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex = 3;
                                iM.APressed = false;
                            }
                            // Clearing A matters here: the page 5 block follows, and without it a
                            // single press would run 4 → 5 → 7.
                            if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 4 &&
                       ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex = 5;
                                iM.APressed = false;
                            }
                            // Leaving page 5 starts the first quest. Clover parks at page 7, which
                            // only closes on later visits. The marker moves to Sprinkles'
                            // location, and questStateMain becomes 1, which Sprinkles' branch
                            // requires. One CatNip is given, and Sprinkles' page is set to 1 so
                            // her talk opens at her reply prompt.
                            if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 5 &&
                  ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex = 7;
                                questManager.aQuestIsActive = true;
                                questManager.activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].location;
                                QuestManagerStatic.questStateMain = 1;
                                ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                ocm.talkingToCatNow = false;
                                ConManStatic.drawNow = false;
                                itemManager.PlayerGotItem((int)eeItemType.CatNip, 1);
                                iM.APressed = false;
                                ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex = 1;
                            }
                            // Page 3 opens a single reply, plr_Response 3, which leads to page 4.
                            if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 3 &&
                ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                ConManStatic.currentControl = (int)eeCMControl.player;
                                ConManStatic.numResp = 1;
                                ConManStatic.responses[0] = 3;
                                currentResponse = 0;
                                iM.APressed = false;
                            }
                            // Pages 7 and 8 are end pages. A press closes the box without changing
                            // the page, so each later visit shows the same line and closes again.
                            if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 7 &&
                    ConManStatic.currentControl == (int)eeCMControl.otherCat || iM.APressed &&
                    ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 8 &&
                    ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                ocm.talkingToCatNow = false;
                                ConManStatic.drawNow = false;
                                iM.APressed = false;
                            }
                            #region Handle response inputs
                            // Confirms the highlighted reply. Control returns to the cat first, so
                            // the box shows the new page on the next draw. From page 0 or 9, reply
                            // 0 goes to page 1 and reply 1 to page 2. The page 3 check below
                            // cannot fire on the same press, because the branch above only
                            // produces page 1 or 2.
                            if (iM.APressed && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 0 ||
                ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 9)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex = 1;
                                    }
                                    if (currentResponse == 1)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex = 2;
                                    }
                                }

                                // From page 3 the single reply, index 0, moves Clover to page 4.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 3)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex = 4;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                }
                                iM.APressed = false;
                            }
                            #endregion
                            // Refusing at page 2 closes the box and parks Clover at page 9, so her
                            // next visit reopens the two-reply choice.
                            if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex == 2 &&
                    ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                ocm.talkingToCatNow = false;
                                ConManStatic.drawNow = false;
                                iM.APressed = false;
                                ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex = 9;
                            }
                        }
                        // Sprinkles talks only while questStateMain is 1 and the player holds at
                        // least one CatNip; otherwise any press closes the box. The path is: page
                        // 1 (reply 6) → 2 (reply 7) → 3 → 5 → 6, then the reward. Page 4 is
                        // skipped, and page 0 opens the same reply as page 1.
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Sprinkles)
                        {

                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                // Outside the quest, or once the CatNip is gone, a single press
                                // closes the box and leaves her page unchanged.
                                if (QuestManagerStatic.questStateMain == 0 ||
                                    itemManager.playerOwned[(int)eeItemType.CatNip].quantity <= 0)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                    }
                                }
                                if (QuestManagerStatic.questStateMain == 1 &&
                                    itemManager.playerOwned[(int)eeItemType.CatNip].quantity > 0)
                                {
                                    // Pages 0 and 1 both open reply 6, and page 2 opens reply 7.
                                    // The player's choice is then handled in the response region
                                    // at the end of this cat's block.
                                    if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 0)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 6;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }
                                    if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 1)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 6;
                                        currentResponse = 0;
                                        iM.APressed = false;

                                    }
                                    if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 2)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 7;
                                        currentResponse = 0;
                                        iM.APressed = false;

                                    }
                                    #region Handle Response Confirm
                                    // Page 3 moves to page 5 and sets Clover to page 8, so
                                    // Clover's next visit shows one end line and closes.
                                    if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 3)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex = 5;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex = 8;
                                        iM.APressed = false;
                                    }
                                    if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 5)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex = 6;
                                        iM.APressed = false;
                                    }
                                    // Payout on the last page. It adds 1500 money, takes the
                                    // CatNip through PlayerGaveItem, points the marker at Buster
                                    // and sets questStateMain to 2, which opens Buster's branch.
                                    // The page stays at 6.
                                    if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 6)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        // playerMoney is static on ItemManagerStatic, so the
                                        // reward is applied to shared state rather than to the
                                        // itemManager instance.
                                        ItemManagerStatic.playerMoney += 1500;
                                        itemManager.PlayerGaveItem((int)eeItemType.CatNip, player);
                                        questManager.aQuestIsActive = true;
                                        questManager.activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Buster].location;
                                        QuestManagerStatic.questStateMain = 2;
                                        iM.APressed = false;
                                    }

                                }
                                // Once questStateMain has moved past 1, page 6 no longer enters
                                // the branch above, and this block closes each later visit with
                                // one press.
                                if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 6 &&
                QuestManagerStatic.questStateMain != 1)
                                {
                                    ocm.talkingToCatNow = false;
                                    ConManStatic.drawNow = false;
                                    iM.APressed = false;

                                }
                             #endregion
                            }
                            #region Handle Responses
                            // These handlers do not clear A. They hand control back to the cat
                            // instead, which stops the next handler, since it also needs player
                            // control, from running on the same press.
                            if (ConManStatic.currentControl == (int)eeCMControl.player &&
       iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 1)
                            {
                                if (currentResponse == 0)
                                {
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex = 2;
                                    ConManStatic.currentControl = (int)eeCMControl.otherCat;

                                }
                            }
                            // Reply 7 at page 2 advances Sprinkles to page 3, the first page of
                            // the hand-over sequence above.
                            if (ConManStatic.currentControl == (int)eeCMControl.player &&
                   iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex == 2)
                            {
                                if (currentResponse == 0)
                                {
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex = 3;
                                    ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                }
                            }
                            #endregion
                        }
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Emo)
                        {
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Emo].pageIndex < ConManStatic.con_Emo.Length)
                                {
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Emo].pageIndex++;
                                    // A is not cleared on the step forward, so the end check below
                                    // sees the same press. That is how the press from the last
                                    // line both advances the page and closes the box.
                                    if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Emo].pageIndex == ConManStatic.con_Emo.Length - 2)
                                    {
                                        ItemManagerStatic.playerMoney += 2000;
                                    }
                                }
                                if (iM.APressed && ocm.otherCatsArray[(int)eeOtherCatNames.Emo].pageIndex == ConManStatic.con_Emo.Length)
                                {
                                    iM.APressed = false;
                                    ConManStatic.drawNow = false;
                                    ocm.talkingToCatNow = false;
                                    // Parking at the last valid index keeps con_Emo[pageIndex] in
                                    // range for the draw.
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Emo].pageIndex = ConManStatic.con_Emo.Length - 1;
                                }
                            }
                        }
                        // Buster's main path: page 0 (reply 10) → 1 (replies 14/15) → 2..6 → 7
                        // (reply 11) → 8 (replies 13/12) → 9 pays and starts the Leo quest, or →
                        // 10 refuses and parks at 11, which repeats the choice. The later pages 14
                        // → 15 start his fight, and pages 16 → 17 trigger the closing.
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Buster)
                        {
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                // In any quest state other than 2, 7 or 9, a press just closes the
                                // box. Clearing A here keeps every page block below from acting on
                                // that press.
                                if (QuestManagerStatic.questStateMain != 2 &&
                                    QuestManagerStatic.questStateMain != 7 &&
                                    QuestManagerStatic.questStateMain != 9)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                    }
                                }
                                // The talk starts only at quest state 2 and page 0. That hands
                                // control to the player, so the second otherCat block below is
                                // skipped for the rest of this frame.
                                if (QuestManagerStatic.questStateMain == 2 &&
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 0)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 10;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }
                                }
                            }
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                // Page 1 opens two replies. Reply 0 continues to page 2, and reply
                                // 1 closes the box with the page left at 1.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 1)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 2;
                                        ConManStatic.responses[0] = 14;
                                        ConManStatic.responses[1] = 15;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }
                                }
                                // Pages 2 to 6 step forward one page per press, so page 7 is
                                // shown before its reply opens on the next press.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex >= 2 &&
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex <= 6)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex++;
                                        iM.APressed = false;
                                    }
                                }
                                // After the pages that step forward one at a time, page 7 opens
                                // reply 11, which leads to page 8.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 7)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 11;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                // Pages 8 and 11 share one choice, plr_Response 13 then 12. Reply
                                // 0 goes to page 9 (accept) and reply 1 to page 10 (refuse).
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 8 ||
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 11)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 2;
                                        ConManStatic.responses[0] = 13;
                                        ConManStatic.responses[1] = 12;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }
                                }
                                // Refusal closes the box and parks Buster at page 11, so the next
                                // visit with an allowed quest state reopens the accept/refuse
                                // choice.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 10)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 11;
                                    }
                                }
                                // Accepting pays 5000 and moves to quest state 3 with the marker
                                // on Leo. Buster parks at page 13, and from then on the
                                // quest-state check above closes his box on any press.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 9)
                                {
                                   if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 13;
                                        questManager.aQuestIsActive = true;
                                        questManager.activeQuestLocation = ocm.otherCatsArray[(int)eeOtherCatNames.Leo].location;
                                        QuestManagerStatic.questStateMain = 3;
                                        ItemManagerStatic.playerMoney += 5000;
                                    }

                                }
                                // End page; reached again only if the quest state allows his
                                // branch to run.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 13)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;

                                    }
                                }
                                // Page 14 is set by Leo's branch, together with quest state 7,
                                // which lets this block run. It opens reply 25.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 14)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 25;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }
                                }
                                // Closing this page turns Buster hostile and records him in
                                // hostleCatID. Page 100 is set while he is hostile; the isHostle
                                // check at the top of the update keeps input for this cat off from
                                // then on.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 15)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].isHostle = true;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 100;
                                        ocm.hostleCatID = (int)eeOtherCatNames.Buster;

                                    }

                                }
                                // Page 16 opens reply 27, and confirming it moves to page 17. No
                                // branch in this method sets page 16.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 16)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 27;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                // Closing page 17 sets GameManager.showClosing.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 17)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                        GameManager.showClosing = true;
                                    }

                                }


                            }
                            #region Handle Buster responses
                            // Reply handlers for Buster. Each moves to the next page and returns
                            // control to the cat, which stops the handlers after it from running
                            // on the same press.
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 0
                            && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 1;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }

                                }
                            }
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 1
                            && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 2;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                    // Declining at page 1 closes the box but leaves control with
                                    // the player and the page at 1.
                                    if (currentResponse == 1)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                    }

                                }
                            }
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 7
                            && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 8;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }

                                }
                            }
                            // Accepting the challenge at page 14 moves to page 15 and queues the
                            // boss song at once, before the fight-start press on page 15.
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 14
                            && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 15;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                        SoundManager.playSongNow = true;
                                        SoundManager.song2Play = (int)eeSongs.boss;
                                    }

                                }
                            }
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 16
                            && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 17;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }

                                }
                            }
                            // One handler serves both pages 8 and 11, so a refusal can be taken
                            // back on a later visit.
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 8 && ConManStatic.currentControl == (int)eeCMControl.player
                            || ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 11 && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 9;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                    if (currentResponse == 1)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 10;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }

                                }
                            }
                            #endregion
                        }
                        // Leo runs from quest state 3. His path is: page 0 (reply 16) → 1 (17) → 2
                        // (18) → 3 → 4 (19) → 5 → 6, which pays and ends at page 7. A second arc
                        // from page 8 runs 9 (20) → 10 (replies 21/22) → 11 (replies 23/24) → 12
                        // or hostile. Page 14 (reply 26) → 15 triggers the closing.
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Leo)
                        {
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                // Only page 0 checks the quest state. Later pages advance whenever
                                // Leo's page holds that value.
                                if (QuestManagerStatic.questStateMain == 3 &&
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 0)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 16;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                // Pages 1 and 2 each open one reply. The handler below maps it to
                                // the next page, so each exchange takes two presses.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 1)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 17;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 2)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 18;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                // Page 3 steps to 4, and clearing A keeps the page 4 block from
                                // opening its reply on the same press.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 3)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 4;
                                        iM.APressed = false;
                                    }
                                }
                                // Page 4 opens reply 19. Confirming it moves to page 5, which then
                                // steps to 6.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 4)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 19;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 5)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 6;
                                        iM.APressed = false;
                                    }
                                }
                                // The end of the first arc pays 10000 and sets quest state 4 with
                                // the marker at baneNextLoc. Leo parks at page 7, which only
                                // closes.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 6)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 7;
                                        ItemManagerStatic.playerMoney += 10000;
                                        QuestManagerStatic.questStateMain = 4;
                                        questManager.activeQuestLocation = QuestManagerStatic.baneNextLoc;
                                    }

                                }
                                // Page 7 closes on every later visit and changes nothing.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 7)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                    }
                                }
                                // Entering page 9 from 8 pays another 10000. Page 9 then opens
                                // reply 20 on the next press.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 8)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 9;
                                        iM.APressed = false;
                                        ItemManagerStatic.playerMoney += 10000;
                                    }
                                }
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 9)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 20;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                // Page 10 opens replies 21 and 22. Reply 0 sides with Leo and goes
                                // to page 12; reply 1 moves to page 11.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 10)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 2;
                                        ConManStatic.responses[0] = 21;
                                        ConManStatic.responses[1] = 22;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                // Page 11 opens replies 23 and 24. Reply 0 again goes to page 12,
                                // and reply 1 makes Leo hostile.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 11)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 2;
                                        ConManStatic.responses[0] = 23;
                                        ConManStatic.responses[1] = 24;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                // Page 12 closes with quest state 7, one of the states Buster's
                                // branch accepts, so Buster's page 14 can play next. Leo parks at
                                // page 13.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 12)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 13;
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                        QuestManagerStatic.questStateMain = 7;
                                    }

                                }
                                // End page for the second arc; it only closes.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 13)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                    }
                                }
                                // Page 14 opens reply 26, which leads to page 15. Closing page 15
                                // sets GameManager.showClosing, the same ending Buster's page 17
                                // reaches.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 14)
                                {
                                    if (iM.APressed)
                                    {
                                        ConManStatic.currentControl = (int)eeCMControl.player;
                                        ConManStatic.numResp = 1;
                                        ConManStatic.responses[0] = 26;
                                        currentResponse = 0;
                                        iM.APressed = false;
                                    }

                                }
                                // Sets the closing flag together with closing the box.
                                if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 15)
                                {
                                    if (iM.APressed)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                        GameManager.showClosing = true;
                                    }
                                }
                            }
                            #region Handle responses
                            // Leo's reply handlers. Each single-reply page maps reply 0 to the
                            // next page and returns control to the cat.
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 0
                             && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 1;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                }
                            }
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 1
                             && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 2;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                }
                            }
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 2
                             && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 3;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                }
                            }
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 4
                             && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 5;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                }
                            }
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 9
                             && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 10;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                }
                            }
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 14
                             && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 15;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                }
                            }
                            // Reply 0 at page 10 or 11 moves Leo to page 12, sets Buster to page
                            // 14 and points the marker at baneNextLoc. That joins the path leading
                            // to Buster's fight.
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 10
                             && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 12;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 14;
                                        questManager.activeQuestLocation = QuestManagerStatic.baneNextLoc;
                                    }
                                    // Reply 1 at page 10 does not end the talk. It moves to page
                                    // 11, which offers a second pair of replies.
                                    if (currentResponse == 1)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 11;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                    }
                                }
                            }
                            // Because the page 10 handler already set control to otherCat, this
                            // handler cannot chain from page 10's reply 1 on the same press.
                            if (ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 11
                             && ConManStatic.currentControl == (int)eeCMControl.player)
                            {
                                if (iM.APressed)
                                {
                                    if (currentResponse == 0)
                                    {
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 12;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 14;
                                        questManager.activeQuestLocation = QuestManagerStatic.baneNextLoc;
                                    }
                                    // The hostile reply closes the box, marks Leo hostile with
                                    // page 100, sets quest state 6 and queues the boss song. After
                                    // this the hostile check at the top of the update stops input
                                    // for Leo.
                                    if (currentResponse == 1)
                                    {
                                        ocm.talkingToCatNow = false;
                                        ConManStatic.drawNow = false;
                                        iM.APressed = false;
                                        ConManStatic.currentControl = (int)eeCMControl.otherCat;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].isHostle = true;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 100;
                                        ocm.hostleCatID = 5;
                                        QuestManagerStatic.questStateMain = 6;
                                        SoundManager.playSongNow = true;
                                        SoundManager.song2Play = (int)eeSongs.boss;
                                    }
                                }
                            }
                            #endregion
                        }
                        // Runs on every frame the box is open, after all A handling, so the cursor
                        // moves only while a reply list is showing.
                        PlayerResponseLimitor(iM);
                    }
                }
            }
        }
       
        /// <summary>
        /// Wraps the reply cursor. With numResp 2, up from 0 gives -1 and wraps to 1, and down from
        /// 1 gives 2 and wraps to 0. With numResp 1 both keys land back on 0, and no sound plays.
        /// </summary>
        private void PlayerResponseLimitor(InputManager iM)
        {
            if (ConManStatic.currentControl == (int)eeCMControl.player)
            {
                // Up steps to the previous reply and wraps to the last one.
                if (iM.upPressed)
                {
                    currentResponse--;
                    if (currentResponse < 0)
                        currentResponse = ConManStatic.numResp - 1;
                    if (ConManStatic.numResp > 1)
                        SoundManager.AddSound((int)eeSounds.UD);
                }
                // Down steps to the next reply and wraps to the first one.
                if (iM.downPressed)
                {
                    currentResponse++;
                    if (currentResponse > ConManStatic.numResp - 1)
                        currentResponse = 0;
                    if (ConManStatic.numResp > 1)
                        SoundManager.AddSound((int)eeSounds.UD);
                }

            }
        }
        /// <summary>
        /// Copies startIndex into currentPage and sets wasInitized on the shared static state.
        /// </summary>
        public void InitilizeConversion()
        {
            currentPage = ConManStatic.startIndex;
            ConManStatic.wasInitized = true;
        }

        /// <summary>
        /// Draws the open box from the same state the update changes. During a monologue the
        /// narrator's portrait and line are shown. In a cat conversation either the cat's portrait
        /// and current page are drawn, when the cat holds control, or the narrator's portrait and
        /// reply list are drawn, when the player does. All positions are absolute pixels derived
        /// from drawBase.
        /// </summary>
        public void DrawConversation(SpriteBatch sb, SpriteFont sf, OtherCatsManager ocm)
        {
            // Every box body and name label sits 45 px above drawBase, at (180, 400).
            Vector2 off = Vector2.UnitY * -45;
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                // Drawing follows the same drawNow flag the update clears, so a box closed in this
                // frame's update is not drawn.
                if (ConManStatic.drawNow)
                {
                    // The three monologue layouts are identical apart from the text array they
                    // read.
                    if (ConManStatic.drawOpening)
                    {
                        // The portrait is 200x200 at (180, 242), directly above the box.
                        sb.Draw(GameManager.catPortraits[(int)eeCatPortraits.Rascal], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                        // Color.Lerp(Gray, Transparent, 0.25f) blends gray (128,128,128,255) a
                        // quarter of the way to (0,0,0,0), giving about (96,96,96,191). That is a
                        // darker, partly see-through box.
                        sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        DrawHelpers.DrawLevelTile(sb, textures[1], drawBase, Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        DrawHelpers.DrawLevelTile(sb, textures[0], drawBase, Color.Lerp(Color.Gray, Color.Transparent, 0.0f));
                        // The line is read with the monologue's current index. The update resets
                        // that index before it can equal the array length.
                        DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.con_Start[ConManStatic.openingIndex], Color.White, drawBase + txtOff);
                        DrawHelpers.DrawTxtSingle(sb, sf, null, "Rascal", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                        // The Next prompt uses a fixed position at the lower right, (989, 617).
                        // Cat conversations draw it 200 px higher.
                        sb.Draw(textures[5], new Rectangle(989, 617, 25, 25), Color.White);
                        DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Next",
                   Color.White, new Vector2(1014, 614));
                    }
                    if (ConManStatic.drawJustkilledLeo)
                    {
                        sb.Draw(GameManager.catPortraits[(int)eeCatPortraits.Rascal], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                        sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        DrawHelpers.DrawLevelTile(sb, textures[1], drawBase, Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        DrawHelpers.DrawLevelTile(sb, textures[0], drawBase, Color.Lerp(Color.Gray, Color.Transparent, 0.0f));
                        DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.con_KilledLeo[ConManStatic.justkIlledLeoIndex], Color.White, drawBase + txtOff);
                        DrawHelpers.DrawTxtSingle(sb, sf, null, "Rascal", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                        sb.Draw(textures[5], new Rectangle(989, 617, 25, 25), Color.White);
                        DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Next",
                   Color.White, new Vector2(1014, 614));
                    }

                    if (ConManStatic.drawJustkilledBuster)
                    {
                        sb.Draw(GameManager.catPortraits[(int)eeCatPortraits.Rascal], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                        sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        DrawHelpers.DrawLevelTile(sb, textures[1], drawBase, Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        DrawHelpers.DrawLevelTile(sb, textures[0], drawBase, Color.Lerp(Color.Gray, Color.Transparent, 0.0f));
                        DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.con_KilledBuster[ConManStatic.justkIlledBusterIndex], Color.White, drawBase + txtOff);
                        DrawHelpers.DrawTxtSingle(sb, sf, null, "Rascal", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                        sb.Draw(textures[5], new Rectangle(989, 617, 25, 25), Color.White);
                        DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Next",
                    Color.White, new Vector2(1014, 614));
                    }
                    // Cat conversations draw only when no monologue flag is set, so a monologue
                    // always takes over the box.
                    if (!ConManStatic.drawOpening && !ConManStatic.drawJustkilledLeo && !ConManStatic.drawJustkilledBuster)
                    {
                        // Slot 1 is drawn first so the box and text draw over it.
                        DrawHelpers.DrawLevelTile(sb, textures[1], drawBase, Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Clover)
                        {
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                sb.Draw(GameManager.catPortraits[(int)eeCatPortraits.Clover], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                                sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                // pageIndex is used directly as the index into con_Clover, so
                                // every page Clover's branch sets must exist in that array.
                                DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.con_Clover[ocm.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex], Color.White, drawBase + txtOff);
                                DrawHelpers.DrawTxtSingle(sb, sf, null, "Clover", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                            }
                        }
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Sprinkles)
                        {
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                sb.Draw(GameManager.catPortraits[(int)eeCatPortraits.Sprinkles], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                                // The box width differs by cat: 950 for Sprinkles, 425 for Emo,
                                // 400 for Leo and 690 for Clover, Buster and the player.
                                sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 950, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 950, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.con_Sprinkles[ocm.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex], Color.White, drawBase + txtOff);
                                DrawHelpers.DrawTxtSingle(sb, sf, null, "Sprinkles", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                            }
                        }
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Emo)
                        {
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                sb.Draw(GameManager.catPortraits[(int)eeCatPortraits.Emo], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                                sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 425, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 425, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.con_Emo[ocm.otherCatsArray[(int)eeOtherCatNames.Emo].pageIndex], Color.White, drawBase + txtOff);
                                DrawHelpers.DrawTxtSingle(sb, sf, null, "Emo", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                            }
                        }
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Buster)
                        {
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                sb.Draw(GameManager.catPortraits[(int)eeCatPortraits.Buster], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                                sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.con_Buster[ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex], Color.White, drawBase + txtOff);
                                DrawHelpers.DrawTxtSingle(sb, sf, null, "Buster", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                            }
                        }
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Leo)
                        {
                            if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                            {
                                sb.Draw(GameManager.catPortraits[2], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                                // Leo's portrait is picked by a numeric index, not by
                                // eeCatPortraits.
                                sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 400, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 400, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                                DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.con_Leo[ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex], Color.White, drawBase + txtOff);
                                DrawHelpers.DrawTxtSingle(sb, sf, null, "Leo", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                            }
                        }
                        // The -200 offset is applied for every cat. It lifts the Next and Response
                        // prompts from y 617 to 417.
                        float yOffBaneFix = -200;
                        if (ocm.catYouTalkTo == (int)eeOtherCatNames.Leo)
                            yOffBaneFix = -200;
                        // Next shows while the cat holds control. Response replaces it while the
                        // player picks a reply.
                        if (ConManStatic.currentControl == (int)eeCMControl.otherCat)
                        {
                            sb.Draw(textures[5], new Rectangle(989, 617 + (int)yOffBaneFix, 25, 25), Color.White);
                            DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Next",
                       Color.White, new Vector2(1014, 614 + yOffBaneFix));
                        }
                        // While the player chooses, the narrator's portrait and name replace the
                        // cat's, whichever cat is being talked to.
                        if (ConManStatic.currentControl == (int)eeCMControl.player)
                        {
                            sb.Draw(GameManager.catPortraits[(int)eeCatPortraits.Rascal], new Rectangle((int)drawBase.X, 242, 200, 200), Color.White);
                            sb.Draw(textures[4], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                            sb.Draw(textures[3], new Rectangle((int)(drawBase.X + off.X), (int)(drawBase.Y + off.Y), 690, 200), Color.Lerp(Color.Gray, Color.Transparent, 0.25f));
                            int i = 0;
                            int spacing = 50;
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Rascal", Color.Red, drawBase + Vector2.UnitY * -45 + Vector2.UnitX * 10);
                            // The highlight follows currentResponse. For reply 1 it sits at
                            // (180,445)+(10,10)+(-3,3)+(0,50) = (187, 508), just behind that
                            // reply's text at (190, 505).
                            DrawHelpers.DrawLevelTile(sb, textures[2], drawBase + txtOff + new Vector2(-3, 3) +
                                (Vector2.UnitY * (spacing * currentResponse)), Color.Lerp(Color.White, Color.Transparent, 0));
                            // Only the first numResp entries of responses are drawn, so values
                            // left over from a longer list stay hidden.
                            while (i < ConManStatic.numResp)
                            {
                                // Each entry of responses is an index into plr_Response, the table
                                // of reply lines.
                                DrawHelpers.DrawTxtSingle(sb, sf, null, ConManStatic.plr_Response[ConManStatic.responses[i]], Color.White, drawBase + txtOff + (Vector2.UnitY * (spacing * i)));
                                i++;
                            }
                            // The Response prompt sits 50 px left of where Next would appear, at
                            // (939, 417).
                            sb.Draw(textures[5], new Rectangle(939, 617 + (int)yOffBaneFix, 25, 25), Color.White);
                            DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Response",
                       Color.White, new Vector2(964, 614 + yOffBaneFix));
                        }
                        // Slot 0 is drawn last, over the portrait, box and text.
                        DrawHelpers.DrawLevelTile(sb, textures[0], drawBase, Color.Lerp(Color.Gray, Color.Transparent, 0.0f));
                    }
                }
            }

        }
    }
}

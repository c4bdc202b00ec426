/*
 * Holds the game's dialogue and story text as static string arrays, one array per speaker or story
 * moment, beside the static flags and int positions that track which text is current. Nothing in
 * it runs logic. Every member is a static field with an initializer, so each value is ready on
 * first access to the class and stays until other code assigns a new one. Each array element is
 * one page of text. Line breaks are written into the strings as \n rather than worked out at run
 * time, so editing a page means breaking its lines again by hand to keep roughly the same width.
 * The int fields are plain positions into these arrays, so they only stay valid while the arrays
 * keep their current lengths and order.
 */
using System.Linq;
using Microsoft.Xna.Framework;

namespace MyCatVsZombies
{
    /// <summary>
    /// A static class cannot be instantiated, so there is exactly one copy of every field here. A
    /// value changed on one screen is seen by every other reader of this class until something sets
    /// it back. Nothing in this class resets itself.
    /// </summary>
    public static class ConManStatic
    {

        /// <summary>
        /// Starts false. Because it is static, a true left behind by one screen stays true for the
        /// next reader until some code clears it.
        /// </summary>
        public static bool drawNow = false;

        // used for beggining and ending the game.
        public static bool drawOpening = false;

        // used to perserve status that leo has been killed
        public static bool drawJustkilledLeo = false;
        // used to perserve status that Buster has been killed
        public static bool drawJustkilledBuster = false;



        // flag set to make sure initilization only happens once.
        public static bool wasInitized = false;


        // cur controlName
        public static int currentControl = 0;
        /// <summary>
        /// Starts at 0, the first page. con_Start has two pages, so only 0 and 1 are in range.
        /// Using this to index con_Start at 2 or more would throw IndexOutOfRangeException rather
        /// than show an empty page.
        /// </summary>
        public static int startIndex = 0;
        /// <summary>
        /// Starts at 0. con_KilledLeo holds a single page, so 0 is the only value that can index it
        /// without throwing IndexOutOfRangeException.
        /// </summary>
        public static int justkIlledLeoIndex = 0;
        /// <summary>
        /// Same rule as the field above, applied to con_KilledBuster. That array also has one page,
        /// so any value other than 0 is outside its bounds.
        /// </summary>
        public static int justkIlledBusterIndex = 0;


        /// <summary>
        /// Two pages, at index 0 and index 1. The trailing spaces at the end of some lines in the
        /// second page are part of the string, so they count toward that line's length wherever the
        /// text is measured or drawn.
        /// </summary>
        public static string[] con_Start = new string[] {"Darn zombies almost bit my tail off! The streets are\ncrawling with 'em. Guess I'm lucky that cats are immune\nto the virus. Yet that doesn't change the fact that\nthose zombies wanna eat me!\n",
                                                        "This looks to be an abandoned subway. There is no way I   \ncan make it back to my old safe house. Maybe I can find \nother survivors."};


        /// <summary>
        /// A one-element array whose only valid index is 0. It uses the same string[] shape as the
        /// multi-page conversations, so a page position can address it exactly as it addresses the
        /// longer arrays.
        /// </summary>
        public static string[] con_KilledLeo = new string[] {"Damn I didn't want it to end this way! Leo was holding\na letter. It has the location of the meeting place\nwhere he was going to talk to Buster. I should go there\nnow and tell Buster what happened.\n" };


        /// <summary>
        /// Also a single page at index 0. Its text ends with \n like several other pages, which
        /// leaves an empty line after the last sentence.
        /// </summary>
        public static string[] con_KilledBuster = new string[] {"I can't believe he pulled a gun! I've never killed \nanother cat before in my life! I need to get back to\nLeo and let him know what happened.\n"};



        /// <summary>
        /// Ten pages, indices 0 to 9, in this order: 0 is the first greeting; 1 to 5 run through
        /// the job offer, with 5 handing over the goods and mentioning the map mark; 6 answers a
        /// refusal; 7 repeats the task; 8 comes after the delivery; 9 is the repeat-visit greeting.
        /// Inserting or removing a page shifts every later index. Any stored position would then
        /// point at different text with no error raised, so new pages are safest appended at the
        /// end.
        /// </summary>
        public static string[] con_Clover = new string[] { "You dont look so good buddy. You must be from the\nsurface. I hear all hell has broken loose up there.\nLooks like they couldn't stop the spread of the virus.\nMy name is Clover, so what brings you down here?",
                                                            "So you need a job? Hmm... I could use a cat like you\nwho is good with a shotgun. I'm a catnip dealer and I\ncan tell you business has never been better. Lotta'\ncats looking for a fix.\n",
                                                            "Well there is not much to tell. This was once a subway\nused by humans to commute to their meaningless day jobs. \nNow cats have made it our own. It sure as heck is safer \nthan trying to survive on the surface.\n",
                                                            "There is a junkie named Sprinkles to the east of here.\nPoor girl can't go more than a day or two without a \ncatnip fix. I'll give you the product for delivery and\nyou can keep the 1,500 gatos she owes me.\n",
                                                            "No catch. Other than the fact that part of the roof\ncollapsed and the halls are swarming with zombies. It's \ntoo risky for me to leave my hiding place right now.\nI need you to make this drop.\n",
                                                            "Here is the catnip. If you happen to use it on yourself\nTaffy across the room is my supplier, he can sell you\nsome more. I'll mark Sprinkles' location on your map.\n(The yellow X)",
                                                            "Fine, let me know if you change your mind.",
                                                            "Do the delivery and you can keep the gatos she owes me.\nIf you need more catnip talk to Taffy accross the room.",
                                                            "My sources tell me you made the drop. You already got\nyour reward, I don't have any other jobs for you. You\nshould talk to Buster to the north of here if you need\nmore work.",
                                                            "You again. What's up?"};


        /// <summary>
        /// Seven pages, indices 0 to 6. Pages 3 and 4 hold identical text, so either index shows
        /// the same words. Page 5 is the one that points the player toward Buster. Page 6 is the
        /// closing line after the deal.
        /// </summary>
        public static string[] con_Sprinkles = new string[] { "I got nothing to say to you stranger. Leave me alone.\n",
                                                                "Whoa dont sneak up on me like that. You almost made my\ntail puff!\n",
                                                                "You trying to pick a fight? Get out of my face! I'm\njust waiting here for my delivery from Clover...\n",
                                                                "Don't play games! I need my fix now. Here are the 1,500\ngatos now give it to me!\n",
                                                                "Don't play games! I need my fix now. Here are the 1,500\ngatos now give it to me!\n",
                                                                "Before I trip on this nip lemme' help you out. Clover \nis a small time dealer, if you really want to get rich, \ntalk to Buster. We dated a while back. Tell him I sent\nyou. I'll mark his location on your map.\n",
                                                                "The deal is done. Now leave me alone.\n\n" };


        /// <summary>
        /// Five pages, indices 0 to 4. The last element is followed by a trailing comma, which C#
        /// allows in an array initializer and which does not add an extra entry. The 2,000 gatos on
        /// page 3 is only words: editing that number changes no amount defined in this file.
        /// </summary>
        public static string[] con_Emo = new string[] { "Hey there stranger I know you're new here. My name is\nEmo. I was a house cat once, now I live here in this\nabandoned subway. At my old age I have few friends.\nIt's so nice to meet someone new to talk to!\n",
                                                        "Have the other cats told you about Whiskertown? It was\nonce a super secret military base, but after the zombie\napocalypse cats took over and made it their own. Its a\nplace where a cat can go and start a new life.",
                                                        "I'm too old and weak to make the journey, but a young \ncat like yourself might be able to make it. You should   \ntalk to Buster if you haven't yet. He knows the way.  \n",
                                                        "I don't see myself ever leaving this place. Here, you\ncan have all my 2,000 gatos. I was never lucky enough\nto have any kittens, so why not help you out? I hope\nyou'll put the gatos to good use.",
                                                        "It was nice talking to you, goodbye!\n",};


        /// <summary>
        /// Eighteen pages, indices 0 to 17. Page 0 is the brush-off and pages 1 to 8 lay out the
        /// smuggling pitch. Page 9 accepts the deal, page 10 answers a refusal, and pages 11 to 13
        /// are short re-prompts. Page 14 opens the meeting where Leo was expected, page 15 is the
        /// hostile reply, and pages 16 and 17 follow Leo's death. The 5,000 gatos on page 9 is
        /// plain text, like every amount in these arrays.
        /// </summary>
        public static string[] con_Buster = new string[] { "I'm a busy cat. Stay out of my way.\n",
                                                            "Ok, well now you've got my attention. So you want in on\nthe smuggling operation? Maybe you could be useful to\nme. Let me give you the details, and you can decide if\nyou want in.\n",
                                                            "After the zombie apocalypse and fall of mankind, cats  \nhad to find a new way to survive. The fat cats living\non the handouts of their owners were the first to go. \nOnly the strong ones were able to survive.",
                                                            "As you already know, we are immune to the virus, but\nthat doesn't protect us from becoming zombie chow. So \ncats started banding together and formed survivors\ncolonies. It was the only way to ensure out kittens\nwould have a brighter future.",
                                                            "Whiskertown is the largest of these colonies. There are\nno less than 20,000 cats living within the colony. \nKittens in there know nothing of the hell that exists\noutside the sturdy gates.\n",
                                                            "The Elder Cats of Whiskertown have imposed strict rules\nagainst any behavior deemed to be immoral. The penalty\nfor catnip smuggling is harsh: 100 sprays in the face\nwith a spray bottle for first time offenders.\n",
                                                            "Repeat offenders are banished from the colony for good. \nVery few cats dare risk smuggling catnip. But not all \ncats are so afraid. I've got connections with a  \ncriminal element within Whiskertown called the Crimson\nPaw. They are ready to make a deal with me. You in?\n",
                                                            "I know you aint got all day, so I'll jump right to the\npoint. I've got a big shipment arranged with them. I \nneed a cat to be my eyes and ears. The type of cat\nwho can blend in, but still kick some tail when the\nsituation calls for it. You might just be that cat.\n",
                                                            "I can make you rich. Very rich. Like golden litter\nbox rich. You side with me and you'll be making gatos\nfaster than you know how to spend them.\n",
                                                            "You made the right choice. There is a cat named Leo to \nthe east of here. He is a member of the Crimson Paw. \nHe'll tell you what to do next. Here, I will mark his\nlocation on your map. I'm giving you 5,000 gatos to  \nstock up on supplies. Now go, time is short.\n",
                                                            "Are you high on catnip? How could you give that deal\nup? Come back to me when you wise up.\n",
                                                            "You ready to make a deal or no?\n",
                                                            "Do you want to hear the details of the operation?\n",
                                                            "Get your tail over to Leo!\n",
                                                            "I was expecting Leo. What's going on Rascal?\n",
                                                            "RAAAWWRRR! So you're an undercover agent!? You back\nstabbing, double crossing, sad excuse for a feline!\nI liked you kid, I really did. I took you in, showed\nyou the ropes, and this is how you repay me? Time \nto die little kitty!",
                                                            "Rascal you don't look so good. What happened?!",
                                                            "Well bite my tail and call me a calico! I never\nsuspected Leo at all. You have earned my trust Rascal.\nI've got plans to leave for Whiskertown tomorrow to\nfinalize this deal with the Crimson Paw. You are now\nmy right hand kitty. Whiskertown here we come!"};


        /// <summary>
        /// Sixteen pages, indices 0 to 15. Page 6 tells the player to kill 25 Bane Spitters, which
        /// matches baneSpitterLimit = 25 in QuestManagerStatic. The text does not read that field,
        /// so changing the limit also means editing this page by hand. Page 7 is the not-yet-done
        /// reply. Pages 8 to 12 carry the reveal and the offer. Page 13 repeats the mission, page
        /// 14 asks about the arrest, and page 15 answers after Buster's death.
        /// </summary>
        public static string[] con_Leo = new string[] { "I have nothing to say to you. Cross me and I cut your\ntail off.",
                                                        "Well then, let's get down to business shall we? My\nemployer is prepared to pay 100,000 gatos for 1,000\nbags of the product. As previously negotiated with\nBuster, you get a 20% cut, a total of 20,000 gatos.\nThe other 80% will be given to Buster.\n",
                                                        "Still green around the ears I see. Listen kitty, the\nonly reason why you are alive is because you just\nhappen to be useful to Buster and I. We could both\neasily have you killed. Know your place in this   \narrangement. Your life depends on it.\n",
                                                        "The stash of the product is to the north east of here.\nBuster decided to stock his product in the middle of\na Bane Spitter nest. You might have run into a few of\nthem already. The mean looking zombies with the\nspikes. They are hard hitting and very hard to kill.\n",
                                                        "Buster knew that no cats would dare try to loot the\nstash, because charging head on into a nest means\ncertain death. The exact location of the stash is\nknown only to Buster and myself, so don't think you\ncan skamper in there and steal the loot for yourself.\n",
                                                        "Well, this is not a suicide mission if that's what\nyou're thinking. You can try to make the run now, but\nknow that Oliver to the south sells body armor. It\nmight be the only thing that keeps you alive.\n",
                                                        "You're getting half of your payment in advance. Here, \ntake the 10,000 gatos. Your mission is to clear out the\narea of Bane Spitters, we need you to kill 25 in total\nbefore it's safe enough for me to pick up the loot.  \nThe ones you have already killed still count.\n",
                                                        "You haven't killed enough Bane Spitters yet. As I told\nyou before they are the zombies with the spikes.\n",
                                                        "Well done. I doubted your skills before, but not now.\nYou have earned my trust. The other 10,000 gatos are\nyours. Now it's time to let the cat out of the bag. \nThe truth is I am an undercover agent tasked to \ninfiltrate and take down the Crimson Paw.",
                                                        "I am a member of the Whiskertown Police Department or  \nWPD for short. We haven't much time so I'll have to  \nget you up to speed quickly.",
                                                        "Not exaclty. I'm here to give you a choice. We need\ngood agents. Fighters. Survivors. Cats who can hold\ntheir own when the poop hits the litter box. You have\nproven yourself to be all of the above. I am giving\nyou the chance to join the WPD as an undercover agent.\n",
                                                        "Well in that case, my cover would be blown. I'd have\nto kill you.\n",
                                                        "Welcome aboard. Time for your first mission as a WPD \nagent. Buster is expecting to meet me at the drop\nlocation. I need you to arrest Buster and end this\nsmuggling operation for good. Go now before he becomes\nsuspicious. I'll mark the location on your map.",
                                                        "You have your mission, now get it done agent Rascal!",
                                                        "Did you arrest Buster?",
                                                        "Don't worry about it, he had it coming sooner or later.\nThat means our job here is done. It's time to ditch\nthis abandoned subway and get our tails over to \nWhiskertown. Rest up. We leave at daybreak tomorrow.\n"};


        // responses stored outside the conversations as an array
        public static int numResp = 0;
        public static int[] responses = new int[] { 0, 0, 0, 0 };

        // player responses per conversation endpoint
        // 0
        public static string[] plr_Response = new string[]{ "Got anything to trade?",
                                                            //0-4
                                                            "I'm short on cash. Got any work for me?",
                                                            "Can you tell me more about this place?",
                                                            "What's the catch?",
                                                            "Were can I find better weapons?",
                                                            "Goodbye then.",
                                                            //5
                                                            "You look wasted.",
                                                            //6-7
                                                            "I have your delivery right here.",
                                                            "I'm all ears.",
                                                            //8
                                                            "Here you go.",
                                                            //9
                                                            "Sprinkles told me to talk to you.",
                                                            //10
                                                            "Why should I risk my tail for you?",
                                                            "I don't make deals with smugglers.",
                                                            //11-12
                                                            "Sounds good. Let's make a deal.",
                                                            //13
                                                            "Sure, let me know the details.",
                                                            //14
                                                            "Not now. I've got places to go, goodbye.",
                                                            //15
                                                            "My name is Rascal. I'm working with Buster.",
                                                            //16
                                                            "Only a 20% cut? This is bull!",
                                                            "Fine then. Tell me what the hell I have to do.",
                                                            "I really don't like where this is going.",    
                                                            //17,18,19
                                                            "So this is a sting. Are you going to arrest me?",
                                                            //20
                                                            "I would be honored to join your ranks.",
                                                            "What if I say no?",                                          
                                                            //21,22
                                                            "Fine then, I guess I could join the WPD.",
                                                            //23
                                                            "Enough talk. Now you die!",
                                                            //24
                                                            "I'm with the WPD. Put your paws up and come with me.",
                                                            //25
                                                            "Buster pulled a gun. I had to kill him.",
                                                            //26
                                                            "Leo was an undercover agent with the WPD. I killed him."
                                                          };
        // journey to whiskertown level
        public static string closingBad = "Growing up I was always a good cat. I strived to make my\nparents proud and stayed out of trouble throughout all of\nmy kittenhood. Now look at me! I don't know how I got in  \nthis deep. Now I'm a cop killer and a nip dealer. This  \nwasn't what I wanted for my life. Maybe someday I can \nredeem myself, or maybe not. All I know now is that\nWhiskertown is a second chance for me. I can only hope\nI have chosen the right path...\n\nTo be continued...\n\n\n";

        /// <summary>
        /// The ending text paired with closingBad above. It is a single string rather than an array
        /// of pages, so all of it is one block. Unlike closingBad, it has no newlines after "To be
        /// continued...", so nothing pads space below the last line.
        /// </summary>
        public static string closingGood = "Is there good and evil in this world? I don't know, but\nno matter what I have to fight for what I believe in.\nSince the zombie apocalypse I have lost so much. My friends.\nMy family. There were so many days I wished the zombies\nwould just finish me off. Now all that has changed. I have\nchosen to protect and serve the cats of Whiskertown. Now I\nhave a purpose and a reason to fight. For the first time in\nwhat feels like forever, I have a future worth fighting for.\n\nTo be continued...";

        /// <summary>
        /// One string covering all of the credits. Its double \n sequences leave a blank line
        /// before each heading, so adding a section means keeping that same pattern to match the
        /// existing spacing.
        /// </summary>
        public static string credits = "Credits:\nMade by wellator\n\nCat Models (In order of appearance):\nShadow, Forest, Pooper, Shato, Bizet, Jeddy\n\nSpecial Thanks:\nPip and Marigold for being so darn cute\n\nContact/Feedback:\ntwitter @examplegamestudio\n";
        /// <summary>
        /// A standalone multi-line message kept beside the credits. Like every string in this class
        /// it carries its own \n breaks, and it ends with \n, so a blank line follows its final
        /// sentence.
        /// </summary>
        public static string gotACat = "The cats of Whiskertown need your help!\nYour cat could be featured as a playable\ncharacter in My Cat Vs Zombies Ep2. Check\ntwitter @examplegamestudio for details.\n";


        // main menu splash
        public static int openingIndex = 0;
    }
}

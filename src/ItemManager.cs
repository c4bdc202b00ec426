/*
 * Keeps the item catalogue, the player's inventory and the shop stock. ItemManagerStatic holds
 * shared global state (money, pickup-notice fields, the armor flag, per-type names and
 * descriptions), and SetItemStats fills an Item's price, pack size and category from its type. An
 * ItemManager owns the inventory, where each slot index is an item type, plus five fixed shop
 * lists. Initilize creates the slot objects, which start null, so it must run before any inventory
 * call; the constructor and SetItemsLoad both call it. Pickups, purchases, sales, gifts and
 * consumption then change slot quantities, and UpdatePlayerInvDisplayArray lists the owned slots.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace MyCatVsZombies
{
    public static class ItemManagerStatic
    {
        /// <summary>
        /// Starting balance. SetItemsLoad resets it to 500 for a new game, purchases lower it and
        /// sales raise it.
        /// </summary>
        public static int playerMoney = 500;
        /// <summary>
        /// Sizes playerOwned and itemDisplayArrayPlr when each ItemManager is created, so changing
        /// it later does not resize existing arrays. Inventory slots are indexed by item type, so
        /// every type must stay below this count.
        /// </summary>
        public static int maxInvSlotsPlayer = 25;

        public static bool showItemCollected = false;
        public static bool showMoneyCollected = false;
        public static int showCollectedCurrent = 0;
        public static int showCollectedLimit = 120;

        /// <summary>
        /// Set by PlayerGotItem and PlayerPurchasedItem to the type and amount last added;
        /// PlayerGotItemBad leaves both untouched.
        /// </summary>
        public static int itemIDJustCollected = 0;

        public static int itemAmountJustCollected = 0;

        public static int showMoneyJustCollected = 0;

        /// <summary>
        /// Cleared on a new game, restored from DataStatic on load, and cleared when the last Body
        /// Armor (type 9) is sold.
        /// </summary>
        public static bool armorEquipped = false;

        public static string[] consumables = { "Mitten's Catch Tuna", };

        public static string[] consumablesDesc = { "+25 to HP" };

        public static string[,] allItemsArray = new string[5,20];

        /// <summary>
        /// Display names indexed by item type 0 to 16. The same numbering drives SetItemStats, the
        /// shop lists and the inventory slot indices, so the entries must keep this order.
        /// </summary>
        public static string[] names = {"Compact Pistol",//0
                                       "Spec Ops Pistol",
                                       "Mac Daddy",
                                       "Super Mag",//3
                                       "Black Mamba",
                                       "Shotgun",//5
                                       "Auto-Shotgun",
                                       "Hunting Rifle",
                                       "Assault Rifle",//8
                                       "Body Armor",
                                       "9mm Ammo",//10
                                       "Buckshot Ammo",
                                       ".357 MAG Ammo",
                                       ".44 MAG Ammo",//13
                                       ".223 Ammo",
                                       "Tuna Can",
                                       "Catnip"};

        public static string[] descriptions = { "Damage 18\nFire Rate 20\nCrit Rate 2% \nUses 9mm",
                                                "Damage 22\nFire Rate 30\nCrit Rate 8% \nUses 9mm"  ,
                                                "Damage 14\nFire Rate 150\nCrit Rate 1% \nUses 9mm",
                                                "Damage 64\nFire Rate 12\nCrit Rate 2% \nUses .357 MAG",  
                                                "Damage 88\nFire Rate 8\nCrit Rate 2%  \nUses.44 MAG\n\n\n\nSpecial Ability: \nPenetrating shots.",
                                                "Damage 42\nFire Rate 10\nCrit Rate 2% \nUses Buckshot",
                                                "Damage 48\nFire Rate 150\nCrit Rate 3% \nUses Buckshot",
                                                "Damage 54\nFire Rate 14\nCrit Rate 8% \nUses .223",
                                                "Damage 36\nFire Rate 150\nCrit Rate 2% \nUses .223",
                                                "Reduces\ndamage taken\nby 25%.",
                                                "Pistol ammo.",
                                                "Shotgun ammo.",
                                                "Revolver ammo.",
                                                "Revolver ammo.",
                                                "Rifle ammo.",
                                                "Heals 50 HP.",
                                                "Warning may\ncause you to\nhallucinate."};


        


        /// <summary>
        /// Sets price (value), the amount one sale or gift removes (pakSize) and a category
        /// (subType) from item.type: 0 for guns 0-8, 4 for Body Armor 9, 1 for ammo 10-14, 2 for
        /// Tuna Can 15 and 3 for Catnip 16. Each branch tests a different type, so at most one
        /// applies; any other type leaves the fields unchanged. Example: type 10 gives value 125
        /// for a pack of 10.
        /// </summary>
        public static void SetItemStats(Item item)
        {
            if (item.type == 8)
            {
                item.value = 15000;
                item.pakSize = 1;
                item.subType = 0;
            }

            if (item.type == 4)
            {
                item.value = 17500;
                item.pakSize = 1;
                item.subType = 0;
            }

            if (item.type == 11)
            {
                item.value = 200;
                item.pakSize = 6;
                item.subType = 1;
            }

            if (item.type == 6)
            {
                item.value = 20000;
                item.pakSize = 1;
                item.subType = 0;
            }

            if (item.type == 0)
            {
                item.value = 1000;
                item.pakSize = 1;
                item.subType = 0;
            }
            if (item.type == 13)
            {
                item.value = 450;
                item.pakSize = 6;
                item.subType = 1;
            }

            if (item.type == 7)
            {
                item.value = 7000;
                item.pakSize = 1;
                item.subType = 0;
            }

            if (item.type == 2)
            {
                item.value = 9000;
                item.pakSize = 1;
                item.subType = 0;
            }

            if (item.type == 10)
            {
                item.value = 125;
                item.pakSize = 10;
                item.subType = 1;
            }

            if (item.type == 5)
            {
                item.value = 4000;
                item.pakSize = 1;
                item.subType = 0;
            }

            if (item.type == 1)
            {
                item.value = 3500;
                item.pakSize = 1;
                item.subType = 0;
            }

            if (item.type == 3)
            {
                item.value = 8000;
                item.pakSize = 1;
                item.subType = 0;
            }

            if (item.type == 12)
            {
                item.value = 200;
                item.pakSize = 6;
                item.subType = 1;
            }

            if (item.type == 15)
            {
                item.value = 500;
                item.pakSize = 1;
                item.subType = 2;
            }

            if (item.type == 16)
            {
                item.value = 500;
                item.pakSize = 1;
                item.subType = 3;
            }

            if (item.type == 14)
            {
                item.value = 275;
                item.pakSize = 12;
                item.subType = 1;
            }

            if (item.type == 9)
            {
                item.value = 10000;
                item.pakSize = 1;
                item.subType = 4;
            }
        }


    }

    /// <summary>
    /// One inventory plus shop set. After the constructor has run, every inventory slot and shop
    /// entry is a non-null Item.
    /// </summary>
    public class ItemManager
    {

        

        #region variables

        
        public Texture2D[] itemTex = new Texture2D[20];

        public Texture2D itemBack = null;


        #endregion

        #region lists

        /// <summary>
        /// PlayerGotItem, PlayerPurchasedItem, PlayerSoldItem, PlayerGaveItem and UseConsumable
        /// treat the slot index as the item type, so 9mm Ammo always sits in playerOwned[10].
        /// </summary>
        public Item[] playerOwned = new Item[ItemManagerStatic.maxInvSlotsPlayer];
        /// <summary>
        /// Indices of owned slots packed at the front by UpdatePlayerInvDisplayArray; only the
        /// first numItemTypesPlr entries are current.
        /// </summary>
        public int[] itemDisplayArrayPlr = new int[ItemManagerStatic.maxInvSlotsPlayer];

        /// <summary>
        /// Each shop length must equal the number of SetShopItem calls made for it in SetShops, or
        /// a position past the end throws.
        /// </summary>
        public Item[] shop1 = new Item[12];
        public Item[] shop2 = new Item[14];

        public Item[] shop3 = new Item[10];
        public Item[] shop4 = new Item[10];

        public Item[] shop5 = new Item[8];
        #endregion

        #region total items types player

        public int numItemTypesPlr = 0;

        #endregion


        /// <summary>
        /// Initilize comes first so playerOwned holds Item objects before anything writes to them.
        /// </summary>
        public ItemManager()
        {
            Initilize();
            SetShops();
        }


#region set shops

        /// <summary>
        /// Rebuilds every shop from scratch. Each list first gets fresh Items, and then SetShopItem
        /// gives a type to each position in display order. Calling it again discards the earlier
        /// entries.
        /// </summary>
        public void SetShops()
        {

            // SetShopItem writes into existing entries and would throw on a null one, so fresh
            // Items go in first.
            int counter = 0;
            foreach (Item currentItem in shop1)
            {
                shop1[counter] = new Item();
                counter++;
            }
            // Shop 1 sells pistols, Shotgun, Hunting Rifle, all five ammo types and Tuna Can; for
            // example, position 1 holds type 5.
            SetShopItem(shop1, 0, 0);
            SetShopItem(shop1, 1, 5);
            SetShopItem(shop1, 2, 1);
            SetShopItem(shop1, 3, 2);
            SetShopItem(shop1, 4, 3);
            SetShopItem(shop1, 5, 7);
            SetShopItem(shop1, 6, 10);
            SetShopItem(shop1, 7, 11);
            SetShopItem(shop1, 8, 14);
            SetShopItem(shop1, 9, 12);
            SetShopItem(shop1, 10, 13);
            SetShopItem(shop1, 11, 15);

            int counter2 = 0;
            foreach (Item currentItem in shop2)
            {
                shop2[counter2] = new Item();
                counter2++;
            }
            // Shop 2 is the only list with Body Armor (9), and one of two with Catnip (16).
            SetShopItem(shop2, 0, 3);
            SetShopItem(shop2, 1, 6);
            SetShopItem(shop2, 2, 1);
            SetShopItem(shop2, 3, 2);
            SetShopItem(shop2, 4, 4);
            SetShopItem(shop2, 5, 8);
            SetShopItem(shop2, 6, 9);
            SetShopItem(shop2, 7, 10);
            SetShopItem(shop2, 8, 11);
            SetShopItem(shop2, 9, 14);
            SetShopItem(shop2, 10, 12);
            SetShopItem(shop2, 11, 13);
            SetShopItem(shop2, 12, 15);
            SetShopItem(shop2, 13, 16);

            int counter3 = 0;
            foreach (Item currentItem in shop3)
            {
                shop3[counter3] = new Item();
                counter3++;
            }
            SetShopItem(shop3, 0, 4);
            SetShopItem(shop3, 1, 3);
            SetShopItem(shop3, 2, 2);
            SetShopItem(shop3, 3, 7);
            SetShopItem(shop3, 4, 10);
            SetShopItem(shop3, 5, 11);
            SetShopItem(shop3, 6, 14);
            SetShopItem(shop3, 7, 12);
            SetShopItem(shop3, 8, 13);
            SetShopItem(shop3, 9, 15);

            int counter4 = 0;
            foreach (Item currentItem in shop4)
            {
                shop4[counter4] = new Item();
                counter4++;
            }
            SetShopItem(shop4, 0, 7);
            SetShopItem(shop4, 1, 8);
            SetShopItem(shop4, 2, 4);
            SetShopItem(shop4, 3, 2);
            SetShopItem(shop4, 4, 10);
            SetShopItem(shop4, 5, 11);
            SetShopItem(shop4, 6, 14);
            SetShopItem(shop4, 7, 12);
            SetShopItem(shop4, 8, 13);
            SetShopItem(shop4, 9, 15);

            int counter5 = 0;
            foreach (Item currentItem in shop5)
            {
                shop5[counter5] = new Item();
                counter5++;
            }
            SetShopItem(shop5, 0, 1);
            SetShopItem(shop5, 1, 7);
            SetShopItem(shop5, 2, 10);
            SetShopItem(shop5, 3, 11);
            SetShopItem(shop5, 4, 14);    
            SetShopItem(shop5, 5, 12);   
            SetShopItem(shop5, 6, 15);
            SetShopItem(shop5, 7, 16);
        }

        /// <summary>
        /// Turns the existing entry item[index] into a one-unit entry of type item2Add and fills
        /// its price fields; isOwned and quantity here mark listed stock.
        /// </summary>
        public void SetShopItem(Item[] item, int index, int item2Add)
        {
            item[index].isOwned = true;
            item[index].quantity = 1;
            item[index].type = item2Add;
            ItemManagerStatic.SetItemStats(item[index]);

        }


#endregion



        /// <summary>
        /// Replaces every slot with a new empty Item (type 0, quantity 0, not owned), which wipes
        /// the current inventory.
        /// </summary>
        public void Initilize()
        {
            int counter = 0;
            foreach (Item currentItem in playerOwned)
            {
                playerOwned[counter] = new Item();
                counter++;
            }
           
        }

        /// <summary>
        /// Empties the inventory, then GameManager.saveFromLevel decides between new-game starting
        /// gear and saved per-type quantities.
        /// </summary>
        public void SetItemsLoad()
        {
            Initilize();
            if (!GameManager.saveFromLevel)
            {
                // The slots were just emptied, so these amounts become the final counts.
                PlayerGotItem((int)eeItemType.Shotgun, 1);
                PlayerGotItem((int)eeItemType.CompactPistol, 1);
                PlayerGotItem((int)eeItemType.Buckshot, 50);
                PlayerGotItem((int)eeItemType.NinemmAmmo, 80);
                PlayerGotItem((int)eeItemType.TunaCan, 2);

                ItemManagerStatic.playerMoney = 500;
                ItemManagerStatic.armorEquipped = false;


            }

            if (GameManager.saveFromLevel)
            {
                    // DataStatic.playerOwned holds one quantity per type for types 0 to 16.
                    // PlayerGotItem skips zero amounts, so types with none saved stay unowned.
                    PlayerGotItem(0, DataStatic.playerOwned[0]);
                    PlayerGotItem(1, DataStatic.playerOwned[1]);
                    PlayerGotItem(2, DataStatic.playerOwned[2]);
                    PlayerGotItem(3, DataStatic.playerOwned[3]);
                    PlayerGotItem(4, DataStatic.playerOwned[4]);
                    PlayerGotItem(5, DataStatic.playerOwned[5]);
                    PlayerGotItem(6, DataStatic.playerOwned[6]);
                    PlayerGotItem(7, DataStatic.playerOwned[7]);
                    PlayerGotItem(8, DataStatic.playerOwned[8]);
                    PlayerGotItem(9, DataStatic.playerOwned[9]);
                    PlayerGotItem(10, DataStatic.playerOwned[10]);
                    PlayerGotItem(11, DataStatic.playerOwned[11]);
                    PlayerGotItem(12, DataStatic.playerOwned[12]);
                    PlayerGotItem(13, DataStatic.playerOwned[13]);
                    PlayerGotItem(14, DataStatic.playerOwned[14]);
                    PlayerGotItem(15, DataStatic.playerOwned[15]);
                    PlayerGotItem(16, DataStatic.playerOwned[16]);

                    ItemManagerStatic.armorEquipped = DataStatic.armorEquipped;

            }


        }


        /// <summary>
        /// Adds _quantity to the slot whose index is _type and marks it owned; amounts of zero or
        /// less do nothing. A _type of 25 or more throws IndexOutOfRangeException. Stats are
        /// reapplied on every call, so a slot reset by Initilize regains its price and pack size.
        /// </summary>
        public void PlayerGotItem(int _type, int _quantity)
        {
            if (_quantity > 0)
            {
                playerOwned[_type].type = _type;
                playerOwned[_type].isOwned = true;
                playerOwned[_type].quantity += _quantity;
                ItemManagerStatic.itemIDJustCollected = _type;
                ItemManagerStatic.itemAmountJustCollected = _quantity;
                ItemManagerStatic.SetItemStats(playerOwned[_type]);

            }
        }

        /// <summary>
        /// Reads the price from a temporary Item so the inventory is only touched when the purchase
        /// goes through. The charge is value divided by player.boostSHOP, truncated to int, and it
        /// is taken once whatever _quantity is. For example, a Shotgun (4000) with boostSHOP 2
        /// costs 2000. If money is short or _quantity is not positive, nothing changes and no sound
        /// plays.
        /// </summary>
        public void PlayerPurchasedItem(int _type, int _quantity, Player player)
        {
            

            Item thisItem = new Item();
            thisItem.type = _type;
            ItemManagerStatic.SetItemStats(thisItem);
            if (_quantity > 0 && ItemManagerStatic.playerMoney >= (int)(thisItem.value/player.boostSHOP))
            {
                playerOwned[_type].type = _type;
                playerOwned[_type].isOwned = true;
                playerOwned[_type].quantity += _quantity;
                ItemManagerStatic.itemIDJustCollected = _type;
                ItemManagerStatic.itemAmountJustCollected = _quantity;
                ItemManagerStatic.SetItemStats(playerOwned[_type]);
                ItemManagerStatic.playerMoney -= (int)(thisItem.value / player.boostSHOP);
                SoundManager.AddSound((int)eeSounds.shop);

            }

            
        }

        /// <summary>
        /// Sells one pack. pakSize is removed first, and half the value times player.boostSHOP
        /// (truncated) is paid only if the count stayed non-negative. Example: 80 rounds of 9mm
        /// (value 125, pack 10) become 70 and pay 62 at boostSHOP 1. With only 4 rounds the count
        /// reaches -6, nothing is paid and the slot empties.
        /// </summary>
        public void PlayerSoldItem(int _type, Player player, GunManager gM)
        {
           
                playerOwned[_type].quantity -= playerOwned[_type].pakSize;
            

            if (playerOwned[_type].quantity >= 0)
            {
                ItemManagerStatic.playerMoney += (int)((float)(playerOwned[_type].value / 2f)*player.boostSHOP);
                SoundManager.AddSound((int)eeSounds.shop);
            }

            // Clamping comes before the ownership check, so a partial pack still empties the slot.
            if (playerOwned[_type].quantity < 0)
                playerOwned[_type].quantity = 0;

            if (playerOwned[_type].quantity == 0)
                playerOwned[_type].isOwned = false;

            // Once a type is gone, the gun is unequipped if gM.gunID matches it, and armor is
            // unequipped if it was Body Armor (9).
            if (!playerOwned[_type].isOwned)
            {
                if (gM.gunID == _type)
                {
                    gM.gunIsEquipped = false;
                }
                if (_type == 9)
                    ItemManagerStatic.armorEquipped = false;
            }
            
        }

        /// <summary>
        /// Removes one pack like PlayerSoldItem, but it pays nothing, unequips nothing and never
        /// reads player.
        /// </summary>
        public void PlayerGaveItem(int _type, Player player)
        {

            playerOwned[_type].quantity -= playerOwned[_type].pakSize;

            if (playerOwned[_type].quantity < 0)
                playerOwned[_type].quantity = 0;

            if (playerOwned[_type].quantity == 0)
                playerOwned[_type].isOwned = false;

        }

        /// <summary>
        /// Tuna Can (15) is eaten only below max HP and heals 50, capped at HPMax, so 70 of 100
        /// becomes 100. Catnip (16) works at any HP and resets GameManager.tripOnNipCurrentTime to
        /// 0. isOwned stays set even at quantity 0 until CheckifOwned runs.
        /// </summary>
        public void UseConsumable(int _type, Player player)
        {
            if (playerOwned[_type].quantity >= 1 && player.HPcurrent < player.HPMax && _type == 15)
            {
                playerOwned[_type].quantity--;
                player.HPcurrent += 50;
                SoundManager.AddSound((int)eeSounds.eat);

                if (player.HPcurrent > player.HPMax)
                {
                    player.HPcurrent = player.HPMax;
                }
            }

            if (playerOwned[_type].quantity >= 1 &&  _type == 16)
            {
                playerOwned[_type].quantity--;
                GameManager.tripOnNipCurrentTime = 0;
            }
        }

        /// <summary>
        /// Clears isOwned on every slot of this manager whose quantity is not positive; iM only
        /// decides whether the sweep runs, and its own slots are never read.
        /// </summary>
        public void CheckifOwned(ItemManager iM)
        {
            if (iM != null)
            {
                int counter = 0;
                foreach (Item currentItem in playerOwned)
                {
                    if (!(playerOwned[counter].quantity > 0))
                        playerOwned[counter].isOwned = false;

                    counter++;
                }
            }

            
        }

        /// <summary>
        /// Works by search, not by type index. The first owned slot of the same type gets the
        /// amount added; otherwise the first unowned slot is overwritten with it, and with no free
        /// slot nothing is stored. It sets neither stats nor the just-collected fields, and it does
        /// not filter out amounts of zero or less.
        /// </summary>
        public void PlayerGotItemBad(int _type, int _quantity)
        {
            bool indexFound = false;

            int counter = 0;
            foreach (Item currentItem in playerOwned)
            {
                if (!indexFound)
                {
                    if (playerOwned[counter].type == _type && playerOwned[counter].isOwned)
                    {
                        playerOwned[counter].quantity += _quantity;
                        indexFound = true;
                    }
                }
                counter++;
            }

            counter = 0;
            if (!indexFound)
            {
                foreach (Item currentItem in playerOwned)
                {
                    if (!indexFound)
                    {
                        if (!playerOwned[counter].isOwned)
                        {
                            playerOwned[counter].type = _type;
                            playerOwned[counter].quantity = _quantity;
                            playerOwned[counter].isOwned = true;
                            indexFound= true;
                        }
                    }
                    counter++;
                }
            }

            
        }

        /// <summary>
        /// Packs the owned slot indices in order: owned slots 0, 5 and 10 give [0, 5, 10] with
        /// numItemTypesPlr 3, and entries beyond the count keep old values.
        /// </summary>
        public void UpdatePlayerInvDisplayArray()
        {
            int counter = 0;
            numItemTypesPlr = 0;
            foreach (Item CurrentItem in playerOwned)
            {
                if (CurrentItem.isOwned)
                {
                    itemDisplayArrayPlr[numItemTypesPlr] = counter;
                    numItemTypesPlr++;
                    
                }
                counter++;
            }
           
        }

    }
}

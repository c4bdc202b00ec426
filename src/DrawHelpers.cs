/*
 * Draws the game's menus, shop lists and shadowed text with a SpriteBatch, along with helpers for
 * placing sprites and tiles. Each text draw writes the string first in a shadow color one pixel
 * down and right, then in its real color on top, so those two calls must stay in that order. The
 * list drawers share one static label texture, read the selected row from MenuManager, and look up
 * icons, quantities and descriptions in ItemManager and ItemManagerStatic by item id. Every method
 * draws into a batch the caller has already begun, and none of them begins or ends it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCatVsZombies
{
    public static class DrawHelpers
    {
        /// <summary>
        /// Shared backdrop drawn behind the selected entry and the stats panels; every menu method
        /// reads it, so it must be assigned before any of them run.
        /// </summary>
        public static Texture2D texLabel = null;
        /// <summary>
        /// Draws every string in text as a fixed, non-scrolling list, with row n placed at posBase
        /// + posInc * n. The row whose index equals menuManager.currentSelection gets the label
        /// backdrop and colorSelect; the other rows use colorTop.
        /// </summary>
        public static void DrawMenu(SpriteBatch sb, SpriteFont sf, MenuManager menuManager, string[] text, Color colorTop, Color colorSelect, Vector2 posBase, Vector2 posInc)
        {
            int n = 0;
            foreach (string s in text)
            {

                if (menuManager.currentSelection == n)
                {
                    // The label is placed 9 px left of and 2 px below the shadow; with posInc
                    // (0,40) and n 2, the text lands at posBase+(0,80), its shadow at (1,81) and
                    // the label at (-8,83).
                    sb.Draw(texLabel, posBase + new Vector2((posInc.X * n + 1) - 12 + 3, (posInc.Y * n + 1) + 5 - 3),Color.White);
                    sb.DrawString(sf, text[n], posBase + new Vector2((posInc.X * n + 1), (posInc.Y * n + 1)), Color.Black);
                    sb.DrawString(sf, text[n], posBase + new Vector2(posInc.X * n, posInc.Y * n), colorSelect);
                }
                else
                {
                    sb.DrawString(sf, text[n], posBase + new Vector2(posInc.X * n + 1, posInc.Y * n + 1), Color.Black);
                    sb.DrawString(sf, text[n], posBase + new Vector2(posInc.X * n, posInc.Y * n), colorTop);
                }
                n++;

            }
        }


        /// <summary>
        /// Draws the first maxDraw rows of a scrolling inventory list, where indexOfindex[n] is the
        /// item id shown in row n and indexes text, item textures, owned quantities and
        /// descriptions. Each row's Y is shifted by -posInc.Y * currentSelection so the selected
        /// row sits at posBase; with posInc.Y 40 and selection 3, row 5 draws at Y 80 and row 1 at
        /// Y -80. maxDraw must not exceed the length of indexOfindex.
        /// </summary>
        public static void DrawMenuWhile(SpriteBatch sb, SpriteFont sf, MenuManager menuManager, string[] text, Color colorTop, Color colorSelect, Vector2 posBase, Vector2 posInc, int[] indexOfindex, int maxDraw, ItemManager im, GunManager gM)
        {
            int n = 0;
            while (n < maxDraw)
            {

                if (menuManager.currentSelection == n)
                {
                    // The selected row's icon gets a 40% opaque white backing; both icon draws sit
                    // 59 px left of the shadow's X and 5 px above its scrolled Y.
                    sb.Draw(im.itemBack, posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.Lerp(Color.White, Color.Transparent, .6f));
                    sb.Draw(im.itemTex[indexOfindex[n]], posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.White);
                    // Selected text is pinned to Y 0 (shadow at 1), which matches the scrolled
                    // formula because n equals currentSelection.
                    sb.Draw(texLabel, posBase + new Vector2((posInc.X * n + 1) - 12 + 3, 3), Color.White);
                    sb.DrawString(sf, text[indexOfindex[n]] + " x " + im.playerOwned[indexOfindex[n]].quantity, posBase + new Vector2((posInc.X * n + 1), 1), Color.Black);
                    sb.DrawString(sf, text[indexOfindex[n]] + " x " + im.playerOwned[indexOfindex[n]].quantity, posBase + new Vector2(posInc.X * n, 0), colorSelect);
                    // A second panel 400 px left of posBase shows the selected item's description
                    // under an "Item Stats:" heading.
                    Vector2 lOS = posBase + new Vector2(-400, 3);
                    
                    sb.Draw(texLabel,lOS, Color.White);
                    sb.DrawString(sf, "Item Stats:\n"+ItemManagerStatic.descriptions[indexOfindex[n]], posBase + new Vector2(-399, 1), Color.Black);
                    sb.DrawString(sf, "Item Stats:\n" + ItemManagerStatic.descriptions[indexOfindex[n]], posBase + new Vector2(-400, 0), colorSelect);
                }
                else
                {
                    // Unselected rows show a gray-tinted icon and their name at half opacity.
                    sb.Draw(im.itemTex[indexOfindex[n]], posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.Gray);
                    sb.DrawString(sf, text[indexOfindex[n]] + " x " + im.playerOwned[indexOfindex[n]].quantity, posBase + new Vector2(posInc.X * n + 1, posInc.Y * n + 1 - posInc.Y * menuManager.currentSelection), Color.Black);
                    sb.DrawString(sf, text[indexOfindex[n]] + " x " + im.playerOwned[indexOfindex[n]].quantity, posBase + new Vector2(posInc.X * n, posInc.Y * n - posInc.Y * menuManager.currentSelection), Color.Lerp(colorTop, Color.Transparent, .5f));
                }
                // While a gun is equipped, the row whose item id matches gM.gunID gets a faded "E"
                // 60 px left of its text, whether or not that row is selected.
                if (gM.gunIsEquipped)
                    if (indexOfindex[n] == gM.gunID)
                    {
                        sb.DrawString(sf, "E", posBase + new Vector2(-60 + posInc.X * n + 1, posInc.Y * n + 1 - posInc.Y * menuManager.currentSelection), Color.Lerp(Color.Black, Color.Transparent, .6f));
                        sb.DrawString(sf, "E", posBase + new Vector2(-60 + posInc.X * n, posInc.Y * n - posInc.Y * menuManager.currentSelection), Color.Lerp(Color.White, Color.Transparent, .6f));

                    }
                // Item id 9 gets the same marker whenever ItemManagerStatic.armorEquipped is set.
                if (ItemManagerStatic.armorEquipped)
                    if (indexOfindex[n] == 9)
                    {
                        sb.DrawString(sf, "E", posBase + new Vector2(-60 + posInc.X * n + 1, posInc.Y * n + 1 - posInc.Y * menuManager.currentSelection), Color.Lerp(Color.Black, Color.Transparent, .6f));
                        sb.DrawString(sf, "E", posBase + new Vector2(-60 + posInc.X * n, posInc.Y * n - posInc.Y * menuManager.currentSelection), Color.Lerp(Color.White, Color.Transparent, .6f));
                    }
                n++;

            }
        }

        /// <summary>
        /// Text-only form of the scrolling list, using the same row mapping through indexOfindex
        /// and the same scroll offset, with no icons, backdrops or panels.
        /// </summary>
        public static void DrawMenuWhile2(SpriteBatch sb, SpriteFont sf, MenuManager menuManager, string[] text, Color colorTop, Color colorSelect, Vector2 posBase, Vector2 posInc, int[] indexOfindex, int maxDraw)
        {
            int n = 0;
            while (n < maxDraw)
            {
                if (menuManager.currentSelection == n)
                {
                    sb.DrawString(sf, text[indexOfindex[n]], posBase + new Vector2((posInc.X * n + 1), 1), Color.Black);
                    sb.DrawString(sf, text[indexOfindex[n]], posBase + new Vector2(posInc.X * n, 0), colorSelect);
                }
                else
                {
                    sb.DrawString(sf, text[indexOfindex[n]], posBase + new Vector2(posInc.X * n + 1, posInc.Y * n + 1 - posInc.Y * menuManager.currentSelection), Color.Black);
                    sb.DrawString(sf, text[indexOfindex[n]], posBase + new Vector2(posInc.X * n, posInc.Y * n - posInc.Y * menuManager.currentSelection), colorTop);
                }
                n++;

            }
        }

        /// <summary>
        /// Same scrolling inventory view as DrawMenuWhile, without equip markers, plus a sell price
        /// beside the selected row.
        /// </summary>
        public static void DrawMenuWhileShopSell(SpriteBatch sb, SpriteFont sf, MenuManager menuManager, string[] text, Color colorTop, Color colorSelect, Vector2 posBase, Vector2 posInc, int[] indexOfindex, int maxDraw, ItemManager im, Player player)
        {
            int n = 0;
            while (n < maxDraw)
            {

                if (menuManager.currentSelection == n)
                {
                    sb.Draw(im.itemBack, posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.Lerp(Color.White, Color.Transparent, .6f));
                    sb.Draw(im.itemTex[indexOfindex[n]], posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.White);
                    sb.Draw(texLabel, posBase + new Vector2((posInc.X * n + 1) - 12 + 3, 3), Color.White);
                    sb.DrawString(sf, text[indexOfindex[n]] + " x " + im.playerOwned[indexOfindex[n]].quantity, posBase + new Vector2((posInc.X * n + 1), 1), Color.Black);
                    sb.DrawString(sf, text[indexOfindex[n]] + " x " + im.playerOwned[indexOfindex[n]].quantity, posBase + new Vector2(posInc.X * n, 0), colorSelect);
                    Vector2 lOS = posBase + new Vector2(-400, 3);
                    
                    sb.Draw(texLabel,lOS, Color.White);
                    sb.DrawString(sf, "Item Stats:\n" + ItemManagerStatic.descriptions[indexOfindex[n]], posBase + new Vector2(-399, 1), Color.Black);
                    sb.DrawString(sf, "Item Stats:\n" + ItemManagerStatic.descriptions[indexOfindex[n]], posBase + new Vector2(-400, 0), colorSelect);

                    // Sell price is half the owned item's value times player.boostSHOP, truncated
                    // toward zero, and it appears 325 px right of the row text; value 100 with
                    // boost 1.2 shows 60.
                    sb.DrawString(sf, "Sell Value: "  + (int)(im.playerOwned[indexOfindex[n]].value/2f *player.boostSHOP), posBase + new Vector2((posInc.X * n + 1) + 325, 1), Color.Black);
                    sb.DrawString(sf, "Sell Value: " + (int)(im.playerOwned[indexOfindex[n]].value / 2f * player.boostSHOP), posBase + new Vector2(posInc.X * n + 325, 0), colorSelect);
                }
                else
                {
                    sb.Draw(im.itemTex[indexOfindex[n]], posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.Gray);
                    sb.DrawString(sf, text[indexOfindex[n]] + " x " + im.playerOwned[indexOfindex[n]].quantity, posBase + new Vector2(posInc.X * n + 1, posInc.Y * n + 1 - posInc.Y * menuManager.currentSelection), Color.Black);
                    sb.DrawString(sf, text[indexOfindex[n]] + " x " + im.playerOwned[indexOfindex[n]].quantity, posBase + new Vector2(posInc.X * n, posInc.Y * n - posInc.Y * menuManager.currentSelection), Color.Lerp(colorTop, Color.Transparent, .5f));
                }
                n++;

            }
        }

        /// <summary>
        /// Shop buy list whose rows come straight from shop. Each item's type indexes text,
        /// textures, descriptions and the player's owned stock, and each row shows pakSize as its
        /// pack quantity. maxDraw must not exceed the length of shop.
        /// </summary>
        public static void DrawMenuWhileShopBuy(SpriteBatch sb, SpriteFont sf, MenuManager menuManager, string[] text, Color colorTop, Color colorSelect, Vector2 posBase, Vector2 posInc, Item[] shop, int maxDraw, ItemManager im, Player player)
        {
            int n = 0;
            while (n < maxDraw)
            {

                if (menuManager.currentSelection == n)
                {
                    sb.Draw(im.itemBack, posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.Lerp(Color.White, Color.Transparent, .6f));
                    sb.Draw(im.itemTex[shop[n].type], posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.White);
                    sb.Draw(texLabel, posBase + new Vector2((posInc.X * n + 1) - 12 + 3, 3), Color.White);
                    sb.DrawString(sf, text[shop[n].type] + " x " + shop[n].pakSize, posBase + new Vector2((posInc.X * n + 1), 1), Color.Black);
                    sb.DrawString(sf, text[shop[n].type] + " x " + shop[n].pakSize, posBase + new Vector2(posInc.X * n, 0), colorSelect);

                    // Cost divides value by player.boostSHOP and truncates, so a higher boost
                    // lowers the price; value 100 with boost 1.25 shows 80.
                    sb.DrawString(sf, "Cost: " + (int)(shop[n].value/player.boostSHOP), posBase + new Vector2((posInc.X * n + 1) + 325, 1), Color.Black);
                    sb.DrawString(sf, "Cost: " + (int)(shop[n].value / player.boostSHOP), posBase + new Vector2(posInc.X * n + 325, 0), colorSelect);

                    Vector2 lOS = posBase + new Vector2(-400,3);
                    
                    sb.Draw(texLabel,lOS, Color.White);
                    sb.DrawString(sf, "Item Stats:\n" + ItemManagerStatic.descriptions[shop[n].type], posBase + new Vector2(-399, 1), Color.Black);
                    sb.DrawString(sf, "Item Stats:\n" + ItemManagerStatic.descriptions[shop[n].type], posBase + new Vector2(-400, 0), colorSelect);

                    // A third panel, below the stats panel, reports how many of this item type the
                    // player already owns.
                    Vector2 lOS2 = posBase + new Vector2(-412, 200);
                    
                    sb.Draw(texLabel,lOS2, Color.White);
                    sb.DrawString(sf, "Amount You Own:\n" + im.playerOwned[shop[n].type].quantity.ToString(), posBase + new Vector2(-407, 201), Color.Black);
                    sb.DrawString(sf, "Amount You Own:\n" + im.playerOwned[shop[n].type].quantity.ToString(), posBase + new Vector2(-408, 200), colorSelect);

                }
                else
                {
                    sb.Draw(im.itemTex[shop[n].type], posBase + new Vector2((posInc.X * n + 1) - 12 + 3 - 50, -5 + (posInc.Y * n + 1) - posInc.Y * menuManager.currentSelection), Color.Gray);
                    sb.DrawString(sf, text[shop[n].type] + " x " + shop[n].pakSize, posBase + new Vector2(posInc.X * n + 1, posInc.Y * n + 1 - posInc.Y * menuManager.currentSelection), Color.Black);
                    sb.DrawString(sf, text[shop[n].type] + " x " + shop[n].pakSize, posBase + new Vector2(posInc.X * n, posInc.Y * n - posInc.Y * menuManager.currentSelection), Color.Lerp(colorTop, Color.Transparent, .5f));
                }
                n++;

            }
        }

        /// <summary>
        /// Two-layer text like DrawTxtSingle, except that the caller picks the shadow color.
        /// </summary>
        public static void DrawTxtSingleClosing(SpriteBatch sb, SpriteFont sf, MenuManager menuManager, string text, Color color, Color colorB, Vector2 posBase)
        {
            sb.DrawString(sf, text, posBase + new Vector2(1, 1), colorB);
            sb.DrawString(sf, text, posBase, color);
        }

        public static void DrawTxtSingle(SpriteBatch sb, SpriteFont sf, MenuManager menuManager, string text, Color color, Vector2 posBase)
        {
                sb.DrawString(sf, text, posBase + new Vector2(1, 1), Color.Black);
                sb.DrawString(sf, text, posBase, color);
        }

        /// <summary>
        /// tranny fades both layers toward transparent: 0 draws at full strength, 0.5 at half, and
        /// 1 draws nothing visible.
        /// </summary>
        public static void DrawTxtSingleTran(SpriteBatch sb, SpriteFont sf, MenuManager menuManager, string text, Color color, Vector2 posBase, float tranny)
        {
            sb.DrawString(sf, text, posBase + new Vector2(1, 1), Color.Lerp(Color.Black, Color.Transparent, tranny));
            sb.DrawString(sf, text, posBase, Color.Lerp(color, Color.Transparent, tranny));
        }


        /// <summary>
        /// Returns globalOffset minus the given point on both axes; globalOffset (500,300) with
        /// _offset (200,100) gives (300,200).
        /// </summary>
        public static Vector2 ConvertToScreenPos(Vector2 _offset)
        {

            Vector2 convertedToScreenPos = _offset;
            convertedToScreenPos.X = -(convertedToScreenPos.X - LevelGridStatic.globalOffset.X);
            convertedToScreenPos.Y = -(convertedToScreenPos.Y - LevelGridStatic.globalOffset.Y);

           return convertedToScreenPos;
        }

        /// <summary>
        /// Draws the whole texture with its center at offset, rotated by rotation radians around
        /// that center at scale 1.
        /// </summary>
        public static void DrawWithOffset(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, float rotation, Color color)
        {
            sb.Draw(texture, offset, new Rectangle(0, 0, texture.Width, texture.Height), color, rotation, new Vector2(texture.Width, texture.Height) / 2, 1f, SpriteEffects.None, 0f);
       }

        /// <summary>
        /// Issues the same Draw call as DrawWithOffset, centered on offset at scale 1.
        /// </summary>
        public static void DrawWithOffsetANDSize(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, float rotation, Color color)
        {
            sb.Draw(texture, offset, new Rectangle(0, 0, texture.Width, texture.Height), color, rotation, new Vector2(texture.Width, texture.Height) / 2, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Centered draw like DrawWithOffset, with se choosing horizontal or vertical flipping.
        /// </summary>
        public static void DrawWithOffsetSE(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, float rotation, Color color, SpriteEffects se)
        {
            sb.Draw(texture, offset, new Rectangle(0, 0, texture.Width, texture.Height), color, rotation, new Vector2(texture.Width, texture.Height) / 2, 1f, se, 0f);
        }

        /// <summary>
        /// Casting to int truncates the position toward zero, snapping it to whole pixels;
        /// (10.7,-3.2) becomes (10,-3).
        /// </summary>
        public static void DrawWithOffset2(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, float rotation, Color color)
        {
            sb.Draw(texture, new Vector2((int)offset.X, (int)offset.Y), new Rectangle(0, 0, texture.Width, texture.Height), color, rotation, new Vector2(texture.Width, texture.Height) / 2, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// The origin is the texture's bottom-right corner, so that corner lands on the truncated
        /// offset and the sprite rotates around it.
        /// </summary>
        public static void DrawWithOffset3(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, float rotation, Color color,Vector2 gunOffset)
        {
            sb.Draw(texture, new Vector2((int)offset.X, (int)offset.Y), new Rectangle(0, 0, texture.Width, texture.Height), color, rotation, new Vector2(texture.Width, texture.Height), 1f, SpriteEffects.None, 0f);

        }

        /// <summary>
        /// Draws a size-sized region starting at texel (50,50), rotated around the full texture's
        /// center. The halves use integer division, so a 101-px-wide texture gets origin X 50.
        /// </summary>
        public static void DrawWithOffset4(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, float rotation, Color color, Vector2 gunOffset)
        {

            sb.Draw(texture, new Vector2((int)offset.X, (int)offset.Y), new Rectangle(50, 50, (int)size.X, (int)size.Y), color, rotation, new Vector2(texture.Width / 2, texture.Height / 2), 1f, SpriteEffects.None, 0f);

        }

        /// <summary>
        /// Draws at native size with the top-left corner at offset.
        /// </summary>
        public static void DrawLevelTile(SpriteBatch sb, Texture2D texture, Vector2 offset, Color color)
        {
            sb.Draw(texture, offset, color);
        }

        /// <summary>
        /// Stretches the texture into a rectangle whose corner and size are truncated to ints; size
        /// (32.9,32.9) fills 32 by 32.
        /// </summary>
        public static void DrawLevelTile2(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, Color color)
        {
           sb.Draw(texture, new Rectangle((int)offset.X, (int)offset.Y, (int)size.X, (int)size.Y), color);
        }

        /// <summary>
        /// Issues the same stretched draw as DrawLevelTile2, with no rotation applied.
        /// </summary>
        public static void DrawLevelTile2Rot(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, Color color)
        {
            sb.Draw(texture, new Rectangle((int)offset.X, (int)offset.Y, (int)size.X, (int)size.Y), color);
        }

        /// <summary>
        /// Draws at native size with the top-left corner at offset, the same call as DrawLevelTile.
        /// </summary>
        public static void DrawLevelTile2WScale(SpriteBatch sb, Texture2D texture, Vector2 offset, Vector2 size, Color color)
        {
            sb.Draw(texture, offset, color);
        }

        


    }
}

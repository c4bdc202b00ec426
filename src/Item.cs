/*
 * Plain item record holding a type number, category, count, owned flag, price and pack size.
 */
namespace MyCatVsZombies
{
    public class Item
    {

        #region variables

        public int type = 0;
        public int subType = 0;
        public int quantity = 0;
        public bool isOwned = false;

        public int value = 0;
        public int pakSize = 0;
        #endregion 

      


    }
}

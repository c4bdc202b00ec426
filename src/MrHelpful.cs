/*
 * Static helper that clamps a value so that the value plus an offset stays inside a range.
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
    public static class MrHelpful
    {
#region collision functions
        /// <summary>
        /// Returns _num unless _num + centerPoint falls outside [limitL, limitH]; in that case it
        /// returns the nearest in-range value, so _num 95 with centerPoint 10 and limitH 100 gives
        /// 90. The upper limit is tested first.
        /// </summary>
        public static float NumLimiter(float _num, float limitL, float limitH, float centerPoint)
        {

            float returned = _num;

            if (returned + centerPoint > limitH)
            {
                returned = limitH - centerPoint;
                return returned;
            }

            else if (returned + centerPoint < limitL)
            {
                returned = limitL - centerPoint;
                return returned;
            }
            else
                return returned;

        }
#endregion
    }
}

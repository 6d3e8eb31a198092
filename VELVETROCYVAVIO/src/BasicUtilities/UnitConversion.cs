/*
 * Degree-to-radian conversion as an extension on double; for example, 180 gives π.
 */
using System;

namespace VELVETRO.CYVAVIO.BasicUtilities
{
    public static class UnitConversion
    {
        public static double ToRadians(this double angle)
        {
            return angle * Math.PI / 180.0;
        }
    
    }
}

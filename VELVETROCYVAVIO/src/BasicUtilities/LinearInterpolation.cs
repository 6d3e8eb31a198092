using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.Types;


namespace VELVETRO.CYVAVIO.BasicUtilities
{
    public static class LinearInterpolation
    {
        /// <summary>
        /// Straight-line interpolation between (x1,y1) and (x2,y2), evaluated at xq. Extrapolation
        /// is allowed because xq is not checked against the two x values.
        /// </summary>
        public static double Interpolate(double x1, double y1, double x2, double y2, double xq)
        {
            //Evalaute whether the two values are the same to avoid divide by zero
            if (y2 == y1) return y1; //nothing to interpolate, same results all along the line

            // Points with equal x and different y have no single value to return.
            if (x2 == x1) throw new Exception("Interpolation vertical line");

            //interpolation calculation
            return (y2 - y1) / (x2 - x1) * (xq - x1) + y1;
        }

        /// <summary>
        /// Table lookup: x must be non-decreasing, have the same length as y, and contain xq. An
        /// empty array throws an IndexOutOfRangeException at x[0].
        /// </summary>
        public static double Interpolate(double[] x, double[] y, double xq)
        {
            int i;
            int i1;
            int i2;

            if (x.Length != y.Length) throw new Exception("Different length x and y entered");

            // Checks only that x does not decrease. Repeated x values pass this check.
            for (i = 1; i < x.Length; i++)
            {
                if (x[i - 1] > x[i])
                {
                    throw new Exception("Data not increasing along X axis");
                }
            }
            //Determine whether the desired valued in within the data
            if (xq < x[0] || xq > x[x.Length - 1]) throw new Exception("Value requested is out of bounds of input vectors");

            // An i2 left at 0 means no upper point has been found yet. Index 0 can never be the
            // upper point, because xq >= x[0] and an exact match returns early.
            i1 = 0;
            i2 = 0;
            //locate the lower and upper limits along the curve
            for (i = 0; i < x.Length; i++)
            {                
                // An exact match on any tabulated x returns its y directly. With duplicate x
                // values, the first of them wins.
                if (xq == x[i])
                {
                    return y[i];
                }
                else
                {
                    // i1 ends up as the last index whose x is below xq.
                    if (x[i] < xq) i1 = i;
                    // i2 is the first index whose x is above xq. It is set once and then kept.
                    if ((xq < x[i]) & (i2 == 0)) i2 = i;
                }
            }

            // For example, with x={0,2,4}, y={0,10,30} and xq=3, i1=1 and i2=2, which gives 10 +
            // (20/2)*1 = 20.
            return Interpolate(x[i1], y[i1], x[i2], y[i2], xq);
        }

        /// <summary>
        /// Looks up Kr on a FAD curve sorted by Lr. Below the first Lr it throws. Beyond the last
        /// Lr it returns Kr = 0.
        /// </summary>
        public static double Interpolate(List<FADPoint> fad, double xq)
        {
            //Determine whether the desired valued in within the FAD data
            if ((xq < fad[0].Lr))
            {
                throw new Exception("Value requested is out of bounds of input vectors");
            }
            else if (xq > fad[fad.Count - 1].Lr)
            {
                //  assume it's beyond the failure line
                return 0;
            }

            // The same bracket search as the array overload, using Lr as x and Kr as y.
            int i1 = 0;
            int i2 = 0;
            //locate the lower and upper limits along the curve
            for (int i = 0; i < fad.Count; i++)
            {
                if (xq == fad[i].Lr)
                {
                    return fad[i].Kr; //return the exact result for that point
                }
                else
                {
                    if (fad[i].Lr < xq) i1 = i;
                    if (xq < fad[i].Lr & i2 == 0) i2 = i;
                }
            }

            return Interpolate(fad[i1].Lr, fad[i1].Kr, fad[i2].Lr, fad[i2].Kr,  xq);
        
        }

        /// <summary>
        /// Looks up toughness against tearing. Unlike the FAD overload, values outside the table at
        /// either end throw.
        /// </summary>
        public static double Interpolate(List<TearingToughnessPoint> tough, double xq)
        {
            //Determine whether the desired valued in within the toughness data
            if ((xq < tough[0].Tearing))
            {
                throw new Exception("Value requested is out of bounds of input vectors");
            }
            else if (xq > tough[tough.Count - 1].Tearing)
            {
                throw new Exception("Value requested is out of bounds of input vectors");
            }

            int i1 = 0;
            int i2 = 0;
            //locate the lower and upper limits along the curve
            for (int i = 0; i < tough.Count; i++)
            {
                if (xq == tough[i].Tearing)
                {
                    return tough[i].Toughness; //return the exact result for that point
                }
                else
                {
                    if (tough[i].Tearing < xq) i1 = i;
                    if (xq < tough[i].Tearing & i2 == 0) i2 = i;
                }
            }

            return Interpolate(tough[i1].Tearing, tough[i1].Toughness, tough[i2].Tearing, tough[i2].Toughness, xq);

        }
       
    }
}

/*
 * Validates CTOD toolkit inputs one field at a time and converts a CTOD value (DeltaMat) into a
 * toughness KMat using the material's yield strength, UTS, Young's modulus and Poisson's ratio.
 * CheckParameter returns a formatted error message or null. Calculate reads the same
 * CTODToolkitData object and writes m, KMat and the optional user-defined-m result back into it.
 * Calculate performs no checks of its own.
 */
using System;
using System.ComponentModel;
using VELVETRO.CYVAVIO.DataModel.Toolkit;

namespace VELVETRO.CYVAVIO.Toolkit
{
    /// <summary>
    /// CTOD to KMat toolkit Logic Class
    /// </summary>
    public class CTODToKMat: INotifyPropertyChanged
    {
        #region Public Methods

        /// <summary>
        /// Check toolkit parameters
        /// </summary>
        public static string CheckParameter(string parameter, CTODToolkitData tkData)
        {
            // Each field is matched by either its "tbx"-prefixed name or its plain name; an
            // unrecognised name matches no case and falls through to the null result.
            switch (parameter)
            {
                case "tbxYield":
                case "Yield":
                    if (tkData.YieldStrength <= 0)
                        return string.Format(VELVETRO.CYVAVIO.CommonStrings.STR_ErrorYield, tkData.YieldStrength);

                    // The yield-above-UTS check appears under both the yield and the UTS cases, so
                    // editing either field reports the conflict.
                    if (tkData.YieldStrength > tkData.UltimateTensileStrength)
                        return string.Format(VELVETRO.CYVAVIO.CommonStrings.STR_ErrorYieldGtUTS, tkData.YieldStrength, tkData.UltimateTensileStrength);
                    break;

                case "tbxUTS":
                case "UTS":
                    if (tkData.UltimateTensileStrength <= 0)
                        return string.Format(VELVETRO.CYVAVIO.CommonStrings.STR_ErrorUTS, tkData.UltimateTensileStrength);

                    if (tkData.YieldStrength > tkData.UltimateTensileStrength)
                        return string.Format(VELVETRO.CYVAVIO.CommonStrings.STR_ErrorYieldGtUTS, tkData.YieldStrength, tkData.UltimateTensileStrength);
                    break;

                case "tbxE":
                case "E":
                    if (tkData.YoungsModulus <= 0)
                        return string.Format(VELVETRO.CYVAVIO.CommonStrings.STR_ErrorYoungsModulus, tkData.YoungsModulus);
                    break;

                case "tbxV":
                case "V":
                    // Both bounds are inclusive: 0.2 and 0.4 pass, while 0.41 fails.
                    if (tkData.PoissonsRatio < 0.2 || tkData.PoissonsRatio > 0.4)
                        return string.Format(VELVETRO.CYVAVIO.CommonStrings.STR_ErrorPoissonsRatio, tkData.PoissonsRatio);
                    break;

                case "tbxDeltaMat":
                case "DeltaMat":
                    if (tkData.DeltaMat <= 0)
                        return string.Format(VELVETRO.CYVAVIO.CommonStrings.STR_ErrorDeltaMat, tkData.DeltaMat);
                    break;

                case "tbxmUD":
                case "UserDefinedm":
                    // Only an upper limit is enforced, so zero or negative values pass.
                    if (tkData.UserDefinedM > 2.2)
                        return string.Format(VELVETRO.CYVAVIO.CommonStrings.STR_ErrorUserDefinedM, tkData.UserDefinedM);
                    break;
            }

            // Null means the named parameter is acceptable.
            return null;
        }

        /// <summary>
        /// Calculate
        /// </summary>
        /// <param name="tkData"></param>
        public static void Calculate(CTODToolkitData tkData)
        {
            double kMat = 0.0, m;

            // For example, yield 350 and UTS 500 give rYS = 0.7.
            double rYS = tkData.YieldStrength / tkData.UltimateTensileStrength;

            // Tracing rYS = 0.7: 0.7^-0.3188 ≈ 1.120, so m ≈ 1.700; a ratio below 0.3 or at or
            // above 0.98 uses the constant 1.5.
            if (rYS >= 0.3 && rYS < 0.98)
                m = 1.517 * Math.Pow(rYS, -0.3188);
            else
                m = 1.5;

            // KMat = sqrt(m·σY·δ·E/(1−ν²)), expressed in whatever units the inputs use.
            kMat = Math.Sqrt(m
                        * tkData.YieldStrength
                        * tkData.DeltaMat
                        * tkData.YoungsModulus
                        / (1.0 - Math.Pow(tkData.PoissonsRatio, 2.0))
                    );
			
			tkData.m = m;
			// Reset first, so a value from an earlier run is not left behind when the user-defined
			// m is switched off.
			tkData.KMatUserDefinedm = 0.0;
			if (tkData.UseUserdefinedM)
				tkData.KMatUserDefinedm = Math.Sqrt(tkData.UserDefinedM
                        * tkData.YieldStrength
                        * tkData.DeltaMat
                        * tkData.YoungsModulus
                        / (1.0 - Math.Pow(tkData.PoissonsRatio, 2.0))
						);

            tkData.KMat = kMat;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}

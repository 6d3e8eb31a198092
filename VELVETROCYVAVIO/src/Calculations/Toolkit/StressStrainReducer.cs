/*
 * Reduces a lab stress–strain curve to a sparser, strictly rising curve and can shift it to a
 * different yield strength. Calculate sorts the lab points by strain, finds the first point past
 * yield, and writes the origin and an exact yield point. It then keeps points spaced at least one
 * step apart in strain, nudging stress up where it would not rise. Calculate does not run
 * CheckParameters, so callers should check first: it divides by NumberOfPoints and YoungsModulus,
 * which CheckParameters rejects when not positive. Strains are in percent throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class StressStrainReducer
    {
        private readonly StressStrainReducerData _tkData;

        public StressStrainReducer(StressStrainReducerData tkData)
        {
            _tkData = tkData;
        }

        public ErrorList CheckParameters()
        {
            ErrorList el = new ErrorList();
            string errString;
            if ((errString = ValidateYield()) != null)
            {
                el.Add(new ErrorMessage("YieldStrength", errString, 1, ErrorLevel.Error));
            }
            if ((errString = ValidateYoungsModulus()) != null)
            {
                el.Add(new ErrorMessage("YoungsModulus", errString, 1, ErrorLevel.Error));
            }
            if ((errString = ValidateNumberOfPoints()) != null)
            {
                el.Add(new ErrorMessage("NumberOfPoints", errString, 1, ErrorLevel.Error));
            }
            if ((errString = ValidateScalingYield()) != null)
            {
                el.Add(new ErrorMessage("ScalingYield", errString, 1, ErrorLevel.Error));
            }
            if ((errString = ValidateStressStrain()) != null)
            {
                el.Add(new ErrorMessage("StressStrainData", errString, 1, ErrorLevel.Error));
            }

            return el;
        }

        private string ValidateStressStrain()
        {
            if (_tkData.StressStrainDataFromLab == null || _tkData.StressStrainDataFromLab.Count < 1)
            {
                return CommonStrings.STR_ErrorInsufficientStressStrainSourceData;
            }
            return null;
        }

        private string ValidateScalingYield()
        {
            if (_tkData.ScalingYield < 0)
            {
                return CommonStrings.STR_ErrorScalingYield;
            }
            return null;
        }

        private string ValidateNumberOfPoints()
        {
            if (_tkData.NumberOfPoints <= 0)
            {
                return CommonStrings.STR_ErrorInsufficientStressStrainPoints;
            }
            return null;
        }

        private string ValidateYoungsModulus()
        {
            if (_tkData.YoungsModulus <= 0)
            {
                return CommonStrings.STR_ErrorYoungsModulus;
            }
            return null;
        }

        private string ValidateYield()
        {
            if (_tkData.YieldStrength <= 0)
            {
                return CommonStrings.STR_ErrorYield;
            }
            return null;
        }

        /// <summary>
        /// The elastic yield strain in percent is YieldStrength × 100 / YoungsModulus, e.g. 400 ×
        /// 100 / 200000 = 0.2 %. The first point beyond both that strain and the yield stress is
        /// returned, and an exception is thrown if no point qualifies.
        /// </summary>
        private int FindYieldStartPoint(IList<StressStrainPoint> _sorted)
        {
            int yieldStartPoint = -1;
            double startStrain = _tkData.YieldStrength * 100 / _tkData.YoungsModulus;

            yieldStartPoint = -1;
            for (int i = 0; i < _sorted.Count; i++)
            {
                if (_sorted[i].Strain > startStrain && _sorted[i].Stress > _tkData.YieldStrength)
                {
                    yieldStartPoint = i;
                    break;
                }
            }

            if (yieldStartPoint == -1)
            {
                throw new Exception("Incompatible data");
            }

            return yieldStartPoint;
        }

        /// <summary>
        /// Moves every reduced point by the difference between the two yields along the elastic
        /// line: with yield 400, scaling yield 350 and E = 200000, stress drops by 50 and strain by
        /// 0.025, so the yield point (0.2, 400) becomes (0.175, 350).
        /// </summary>
        private void ScaleDataToNewYield()
        {
            double stressShift = _tkData.YieldStrength - _tkData.ScalingYield;
            double strainShift = _tkData.YieldStrength * 100 / _tkData.YoungsModulus
                - _tkData.ScalingYield * 100 / _tkData.YoungsModulus;

            foreach (var sspt in _tkData.ReducedStressStrainData)
            {
                sspt.Strain -= strainShift;
                sspt.Stress -= stressShift;
            }
        }

        public void Calculate()
        {
            IList<StressStrainPoint> sorted = _tkData.OrderedByStrain().ToList();

            int yieldStartPoint = FindYieldStartPoint(sorted);

            // The step is the plastic strain range divided by the requested point count: from 0.3
            // to 20.3 with 100 points it is 0.2.
            double stepsize = (sorted[sorted.Count - 1].Strain - sorted[yieldStartPoint].Strain) / _tkData.NumberOfPoints;

            _tkData.ReducedStressStrainData.Clear();

            _tkData.ReducedStressStrainData.Add(new StressStrainPoint()
            {
                Strain = 0,
                Stress = 0
            });
            // tempstrep holds the last kept point, starting at the first point past yield.
            var tempstrep = sorted[yieldStartPoint];
            for (int i = yieldStartPoint; i < sorted.Count; i++)
            {
                if (i == yieldStartPoint && sorted[i].Stress != _tkData.YieldStrength)
                {
                    _tkData.ReducedStressStrainData.Add(new StressStrainPoint()
                    {
                        Strain = _tkData.YieldStrength * 100 / _tkData.YoungsModulus,
                        Stress = _tkData.YieldStrength
                    });
                }

                // Skips a point that is less than one step beyond the last kept strain.
                if (_tkData.ReducedStressStrainData[_tkData.ReducedStressStrainData.Count - 1].Strain + stepsize > sorted[i].Strain)
                {
                    continue; // step too small
                }

                // Keeps stress strictly rising: a point whose stress does not exceed the last kept
                // stress is stored 0.000001 above it.
                if (tempstrep.Stress < sorted[i].Stress)
                {
                    _tkData.ReducedStressStrainData.Add(new StressStrainPoint()
                    {
                        Strain = sorted[i].Strain,
                        Stress = sorted[i].Stress
                    });
                }
                else
                {
                    _tkData.ReducedStressStrainData.Add(new StressStrainPoint()
                    {
                        Strain = sorted[i].Strain,
                        Stress = tempstrep.Stress + 0.000001
                    });
                }
                tempstrep = _tkData.ReducedStressStrainData[_tkData.ReducedStressStrainData.Count - 1];
            }
            // Closes the curve at the largest lab strain, even if a point at that strain was just
            // kept.
            _tkData.ReducedStressStrainData.Add(new StressStrainPoint()
            {
                Strain = sorted[sorted.Count - 1].Strain,
                Stress = tempstrep.Stress + 0.000001
            });

            // A ScalingYield of 0 means no scaling, and a value equal to YieldStrength would give
            // a zero shift.
            if (_tkData.ScalingYield != 0 && _tkData.ScalingYield != _tkData.YieldStrength)
            {
                ScaleDataToNewYield();
            }
        }
    }
}

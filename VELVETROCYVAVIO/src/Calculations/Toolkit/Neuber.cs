/*
 * Applies Neuber's rule to a user-entered stress–strain curve, with the nominal load amplified by
 * a girth-weld misalignment factor. CheckParameters validates the inputs and, as a side effect,
 * fills in whichever of nominal stress or strain was not given by interpolating on the user curve;
 * misalignment inputs are checked through a VMMisalignmentVesselsGirth view model. Calculate then
 * computes the misalignment factor, builds the Neuber hyperbola (stress × strain = constant) at
 * each user strain, and finds where it crosses the user curve. All results are written back into
 * NeuberData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Misalignment;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class Neuber
    {
        private readonly NeuberData _tkData;
        /// <summary>
        /// Used only to validate the misalignment inputs; its Data is reassigned before each check.
        /// </summary>
        private readonly VMMisalignmentVesselsGirth _vmMisalignment;
        private ILog _logger = LogManager.GetLogger("Neuber");

        public Neuber(NeuberData tkData)
        {
            _tkData = tkData;
            _vmMisalignment = new VMMisalignmentVesselsGirth(_tkData.Misalignment);
        }

        /// <summary>
        /// When NominalStress is nonzero, NominalStrain is overwritten from it on every call, so
        /// once both are set the stress value takes precedence. The range error names only the
        /// nominal fields that are nonzero.
        /// </summary>
        public ErrorList CheckParameters()
        {
            ErrorList el = new ErrorList();

            if (_tkData.NominalStress == 0 && _tkData.NominalStrain == 0)
            {
                el.Add(new ErrorMessage("NominalStress", "Enter either Nominal Stress or Nominal Strain", 1, ErrorLevel.Error));
                el.Add(new ErrorMessage("NominalStrain", "Enter either Nominal Stress or Nominal Strain", 1, ErrorLevel.Error));
            }
            if (!FindAppropriateStressOrStrain())
            {
                if (_tkData.NominalStress != 0)
                {
                    el.Add(new ErrorMessage("NominalStress", "The stress strain data entered does not encompass the nominal values specified", 1, ErrorLevel.Error));
                }
                if (_tkData.NominalStrain != 0)
                {
                    el.Add(new ErrorMessage("NominalStrain", "The stress strain data entered does not encompass the nominal values specified", 1, ErrorLevel.Error));
                }
                el.Add(new ErrorMessage("UserEnteredStressStrainData", "The stress strain data entered does not encompass the nominal values specified", 1, ErrorLevel.Error));
            }
            _vmMisalignment.Data = _tkData.Misalignment;
            el.AddRange(_vmMisalignment.CheckParameters());
            return el;
        }

        public void Calculate()
        {
            if (CheckParameters().Count > 0)
            {
                return;
            }

            _tkData.Misalignment.Result = Calculations.Stresses.Misalignment.VesselGirthWelds.Calculate(_tkData.Misalignment);

            FindAppropriateStressOrStrain();

            // The constant is (1 + km)² × σn × εn: with km = 0.1, σn = 200 and εn = 0.1 it is 1.21
            // × 20 = 24.2, so at strain 0.2 the Neuber stress is 121.
            double elasticConstant = Math.Pow((1 + _tkData.Misalignment.Result), 2) * _tkData.NominalStress * _tkData.NominalStrain;

            _tkData.CalculatedStressStrainData.Clear();

            // Each calculated point uses the strain of the user point at the same index, which
            // lets FindIntersection compare the two curves index by index.
            foreach (var v in _tkData.UserEnteredStressStrainData)
            {
                _tkData.CalculatedStressStrainData.Add(new StressStrainPoint(elasticConstant / v.Strain, v.Strain));
            }

            FindIntersection();
        }

        /// <summary>
        /// Walks the points in stored order, noting whether the user stress has been below the
        /// Neuber stress and whether it has been at or above it; the first index where both have
        /// been seen marks a sign change. The crossing is then taken as the intersection of the two
        /// straight segments running from index-1 to index.
        /// </summary>
        private void FindIntersection()
        {
            try
            {
                bool allCurveAbove = false, allCurveBelow = false;
                int index = 0;
                for (int i = 0; i < _tkData.UserEnteredStressStrainData.Count; i++)
                {
                    if (_tkData.UserEnteredStressStrainData[i].Stress < _tkData.CalculatedStressStrainData[i].Stress)
                    {//curve points are below machine generated line
                        allCurveBelow = true;
                    }
                    else
                    {
                        allCurveAbove = true;
                    }
                    if (allCurveBelow && allCurveAbove)
                    {
                        index = i;
                        break;
                    }
                }
                // index stays 0 if no crossing is found, and also if it would occur at the first
                // point, so the intersection is cleared.
                if (index == 0)
                {
                    _tkData.Intersection = null;
                    return;
                }

                double x1 = _tkData.UserEnteredStressStrainData[index - 1].Strain;
                double x2 = _tkData.UserEnteredStressStrainData[index].Strain;
                double y1 = _tkData.UserEnteredStressStrainData[index - 1].Stress;
                double y2 = _tkData.UserEnteredStressStrainData[index].Stress;

                double x3 = _tkData.CalculatedStressStrainData[index - 1].Strain;
                double x4 = _tkData.CalculatedStressStrainData[index].Strain;
                double y3 = _tkData.CalculatedStressStrainData[index - 1].Stress;
                double y4 = _tkData.CalculatedStressStrainData[index].Stress;

                double x1y2_x2y1 = (x2 * y1 - x1 * y2);
                double y2mY1 = (y2 - y1);
                double x1mX2 = (x1 - x2);
                double y4mY3 = (y4 - y3);
                double x3mX4 = (x3 - x4);
                double x3y4_x4y3 = (x4 * y3 - x3 * y4);
                double denom = (y2mY1 * x3mX4 - y4mY3 * x1mX2);

                // A zero denominator means the two segments are parallel; Intersection then keeps
                // whatever value it already had.
                if (denom != 0)
                {
                    x1 = (x1mX2 * x3y4_x4y3 - x3mX4 * x1y2_x2y1) / denom;
                    y1 = (y4mY3 * x1y2_x2y1 - y2mY1 * x3y4_x4y3) / denom;
                    // StressStrainPoint takes stress first, so y (stress) comes before x (strain).
                    _tkData.Intersection = new StressStrainPoint(y1, x1);
                }
            }
            catch (Exception exc)
            {
                _logger.Error("problem finding intersection", exc);
            }
        }

        /// <summary>
        /// Any exception from the interpolation is logged, the calculated curve and intersection
        /// are cleared, and false is returned so CheckParameters reports the range error.
        /// </summary>
        private bool FindAppropriateStressOrStrain()
        {
            try
            {
                if (_tkData.NominalStress != 0)
                {
                    _tkData.NominalStrain = InterpolatedStressStrain(true, _tkData.NominalStress);
                }
                else
                {
                    _tkData.NominalStress = InterpolatedStressStrain(false, _tkData.NominalStrain);
                }
            }
            catch (Exception exc)
            {
                _logger.Error("problem finding appropriate stress strain", exc);
                _tkData.CalculatedStressStrainData.Clear();
                _tkData.Intersection = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds parallel arrays sorted by the known quantity so that X ascends, then interpolates
        /// the other quantity at x: stress to strain when fromStress is true, strain to stress
        /// otherwise.
        /// </summary>
        private double InterpolatedStressStrain(bool fromStress, double x)
        {
            double[] X = new double[_tkData.UserEnteredStressStrainData.Count];
            double[] Y = new double[_tkData.UserEnteredStressStrainData.Count];

            if (fromStress)
            {
                SortByStress(X, Y);
            }
            else
            {
                SortByStrain(X, Y);
            }

            return LinearInterpolation.Interpolate(X, Y, x);
        }

        private void SortByStress(double[] X, double[] Y)
        {
            int i = 0;

            foreach (StressStrainPoint item in _tkData.UserEnteredStressStrainData.OrderBy(x => x.Stress))
            {
                X[i] = item.Stress;
                Y[i] = item.Strain;
                i++;
            }
        }

        private void SortByStrain(double[] X, double[] Y)
        {
            int i = 0;

            foreach (StressStrainPoint item in _tkData.UserEnteredStressStrainData.OrderBy(x => x.Strain))
            {
                Y[i] = item.Stress;
                X[i] = item.Strain;
                i++;
            }
        }
    }
}

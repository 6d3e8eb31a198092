/*
 * Supplies Mkm and Mkb by interpolating a user-entered table of points keyed by x/B, instead of
 * using fitted formulas. SetupMk sorts the flaw's table in place and copies it into parallel
 * arrays. Mkm and Mkb then divide the view model's ParametricDepth(true) by B and linearly
 * interpolate the matching column. Calculate stops on any flaw parameter error; otherwise each
 * result is logged unclamped and then floored at DBL_MkMinimum.
 */
using System;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.Mk {
    /// <summary>
    /// Mk factors taken from user-supplied tables and linearly interpolated at the flaw's
    /// parametric depth over B. The table is read at construction and again when an assessment
    /// case is checked, so other later edits to the flaw's table are not seen.
    /// </summary>
    public class MkUserDefined : BaseMk, ICalculation {
        private readonly IVMFlaw _vmflaw;
        private const double DBL_MkMinimum = 1.0;
        // Data already sorted:
        private double[] _xoverB;
        private double[] _Mkm;
        private double[] _Mkb;
        /// <summary>
        /// _Mkmc and _Mkbc are allocated only when the flaw asks for distinct values and the view
        /// model allows multiple Mk; otherwise SetupMk sets them to null.
        /// </summary>
        private double[] _Mkmc;    // For Corner Flaws
        private double[] _Mkbc;    // For Corner Flaws

        public MkUserDefined(IVMFlaw vmflaw) {
            this._vmflaw = vmflaw;
            this.SetupMk(vmflaw);
        }

        private MkUserDefined() { }
        #region ICalculation Members

        public void Calculate() {
            this.Results.Clear();
            this.Results.AddErrors(this.CheckValues());
            if (this.Results.Errors.Count > 0) return; //check values did not pass

            this.Results.AddResult("Mkm({0})", this._vmflaw.Flaw.Theta, this.Mkm(), false);
            this.Results.AddResult("Mkb({0})", this._vmflaw.Flaw.Theta, this.Mkb(), false);
            this.OnResultsReady();
        }

        public ErrorList CheckValues(AssessmentCase acase) {
            this._vmflaw.Flaw = acase.GeometryData;
            this.SetupMk(this._vmflaw);
            return this.CheckValues();
        }

        public override ErrorList CheckValues() {
            ErrorList result = new ErrorList();
            ErrorList flawOK = this._vmflaw.CheckParameters();
            if (flawOK != null) result.AddRange(flawOK);
            double lB = this._vmflaw.Flaw.L / this._vmflaw.Flaw.B;
            return result;
        }

        private void SetupMk(IVMFlaw _vm) {
            VELVETRO.CYVAVIO.DataModel.Geometry.Flaw.FlawData d = _vm.Flaw;
            // For a null flaw or a null or empty table the arrays are left as they were, so the
            // previous case's values remain, or the arrays stay null if none was ever loaded.
            if (d == null || d.UserDefinedMk == null || d.UserDefinedMk.Count == 0) return;
            int count = d.UserDefinedMk.Count;
            this._xoverB = new double[count];
            this._Mkm = new double[count];
            this._Mkb = new double[count];
            if ((d.UseDistinctMkValues) && (_vm.CanUseMultipleMk)) {
                this._Mkmc = new double[count];
                this._Mkbc = new double[count];
            } else {
                this._Mkmc = null;
                this._Mkbc = null;
            }
            int j = 0;
            // have to sort the data to make sure that the lowest xOverB is first:
            d.UserDefinedMk.Sort(delegate (VELVETRO.CYVAVIO.Types.MKPoint x, VELVETRO.CYVAVIO.Types.MKPoint y) {
                return x.xOverB.CompareTo(y.xOverB);
            });
            foreach (VELVETRO.CYVAVIO.Types.MKPoint mk in d.UserDefinedMk) {
                this._xoverB[j] = mk.xOverB;
                this._Mkm[j] = mk.Mkm;
                this._Mkb[j] = mk.Mkb;
                if ((d.UseDistinctMkValues) && (_vm.CanUseMultipleMk)) {
                    this._Mkmc[j] = mk.Mkmc;
                    this._Mkbc[j] = mk.Mkbc;
                }
                j++;
            }
        }

        private double Mkm() {
            double mkm = 0.0;
            double xOverB = _vmflaw.ParametricDepth(true) / _vmflaw.Flaw.B;
            // The flags are read from the current flaw here, but the corner arrays exist only if
            // the flags were true when SetupMk last ran.
            if ((_vmflaw.Flaw.UseDistinctMkValues) && (_vmflaw.CanUseMultipleMk)) {
                // In distinct mode the lookup position is the depth taken at Theta 90, for both
                // the corner column (Theta 0.0) and the plain column.
                xOverB = ModifyThetaForUseDefinedMk(xOverB);
                if (_vmflaw.Flaw.Theta == 0.0) {
                    mkm = LinearInterpolation.Interpolate(_xoverB, _Mkmc, xOverB);
                } else {
                    mkm = LinearInterpolation.Interpolate(_xoverB, _Mkm, xOverB);
                }
            } else {
                mkm = LinearInterpolation.Interpolate(_xoverB, _Mkm, xOverB);
            }
            this.Results.AddResult("Mkm({0})-unrestricted", this._vmflaw.Flaw.Theta, mkm);
            // For example, an interpolated 0.9 is logged as 0.9 but returned as 1.0.
            if (mkm >= DBL_MkMinimum) return mkm;
            else {
                mkm = DBL_MkMinimum;
                return mkm;
            }
        }

        private double ModifyThetaForUseDefinedMk(double xb) {
            // xb is returned only when the location is FlawLocation.other. Otherwise Theta is set
            // to 90 just for the ParametricDepth call and restored in finally, so even a throwing
            // call leaves the flaw's Theta as it was.
            if (_vmflaw.Flaw.FlawLocation == Types.FlawLocation.other) return xb;
            double theta_holder = _vmflaw.Flaw.Theta;
            try {
                _vmflaw.Flaw.Theta = 90.0;
                xb = _vmflaw.ParametricDepth(true) / _vmflaw.Flaw.B;
            } finally {
                _vmflaw.Flaw.Theta = theta_holder;
            }
            return xb;
        }

        private double Mkb() {
            double mkb = 0.0;
            double xOverB = _vmflaw.ParametricDepth(true) / _vmflaw.Flaw.B;
            // Same lookup as Mkm, using the Mkb column and the corner Mkbc column.
            if ((_vmflaw.Flaw.UseDistinctMkValues) && (_vmflaw.CanUseMultipleMk)) {
                xOverB = ModifyThetaForUseDefinedMk(xOverB);
                if (_vmflaw.Flaw.Theta == 0.0) {
                    mkb = LinearInterpolation.Interpolate(_xoverB, _Mkbc, xOverB);
                } else {
                    mkb = LinearInterpolation.Interpolate(_xoverB, _Mkb, xOverB);
                }
            } else {
                mkb = LinearInterpolation.Interpolate(_xoverB, _Mkb, xOverB);
            }
            this.Results.AddResult("Mkb({0})-unrestricted", this._vmflaw.Flaw.Theta, mkb);
            if (mkb >= DBL_MkMinimum) return mkb;
            else {
                mkb = DBL_MkMinimum;
                return mkb;
            }
        }
        #endregion
    }
}

/*
 * Presents an axial internal-surface flaw in a pipe or cylinder for editing and assessment,
 * working on the Flaw data that Initialize binds. The parameterless constructor sets the field
 * names that the IDataErrorInfo indexer checks. It also registers the sensitivity and criticality
 * parameters, each as a getter and a setter on an AssessmentCase's GeometryData. During automatic
 * growth, Grow advances a, c or both, and ParametricDepth picks a depth from the flaw location.
 * Validation runs through GetValidationError, which sends each field name to one private check
 * that returns a formatted message or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.PipesCylinders
{
    public class VMPipesCylindersAxialInternalSurface : AbstractVMFlaw, IDataErrorInfo
    {
        #region Constructor

        /// <summary>
        /// Runs the parameterless constructor first, so the name list and parameter tables exist
        /// before Initialize binds the flaw data.
        /// </summary>
        public VMPipesCylindersAxialInternalSurface(DataModel.Geometry.Flaw.FlawData _flaw)
            : this()
        {
            Initialize(_flaw);
        }
        public VMPipesCylindersAxialInternalSurface()
        {
            // Only these names reach the checks in GetValidationError; any other property name is
            // reported as valid.
            ValidatedProperties = new string[] { "a", "c", "B", "W", "L", "R", "User Defined Mk" };

            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

            // Each registration passes a label, a getter that reads the value from the case's
            // GeometryData and a setter that writes it back.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)",
                (AssessmentCase c) => { return c.GeometryData.a; },
                (AssessmentCase c, double x) => { c.GeometryData.a = x; });

            // The user sees the full length 2c while c is stored as the half-length: entering 40
            // stores c = 20.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength, "Flaw Length (2c)",
                (AssessmentCase c) => { return 2 * c.GeometryData.c; },
                (AssessmentCase c, double x) => { c.GeometryData.c = x / 2; });

            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)",
                (AssessmentCase c) => { return c.GeometryData.B; },
                (AssessmentCase c, double x) => { c.GeometryData.B = x; });

            AddSensCritParameter(SensitiveCriticalParameter.SectionWidth, "Section Width (W)",
                (AssessmentCase c) => { return c.GeometryData.W; },
                (AssessmentCase c, double x) => { c.GeometryData.W = x; });

            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)",
                (AssessmentCase c) => { return c.GeometryData.L; },
                (AssessmentCase c, double x) => { c.GeometryData.L = x; });

            // R is held as the mid-wall radius, so the outer radius is R + B/2. With R = 100 and B
            // = 10 the getter shows 105, and entering 120 sets R = 115.
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius, "Section Radius (Ro)",
                (AssessmentCase c) => { return c.GeometryData.R + c.GeometryData.B / 2; },
                (AssessmentCase c, double x) => { c.GeometryData.R = x - c.GeometryData.B / 2; });


            // Keeps the aspect ratio: with a = 5 and c = 20, entering 10 sets c = 10 * (20/5) = 40
            // and then a = 10. c must be scaled before a is overwritten, because the ratio is read
            // from the old a, and it needs that a to be nonzero.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a, "constant a/c, entering a",
                (AssessmentCase c) => { return c.GeometryData.a; },
                (AssessmentCase c, double x) => { c.GeometryData.c = x * (c.GeometryData.c / c.GeometryData.a); c.GeometryData.a = x; });

            // Mirror of the previous entry: with a = 5 and c = 20, entering 40 sets a = 40 *
            // (5/20) = 10 before c becomes 40.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c, "constant a/c, entering c",
                (AssessmentCase c) => { return c.GeometryData.c; },
                (AssessmentCase c, double x) => { c.GeometryData.a = x * (c.GeometryData.a / c.GeometryData.c); c.GeometryData.c = x; });

            // Entering a ratio of 0.2 with B = 10 sets a = 2; B itself is left unchanged.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B, "a/B ratio, varying a, enter ratios",
                (AssessmentCase c) => { return c.GeometryData.a / c.GeometryData.B; },
                (AssessmentCase c, double x) => { c.GeometryData.a = x * c.GeometryData.B; });

            // Entering 0.1 with W = 200 sets c = 0.1 * 200 / 2 = 10, so 2c = 20.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength_c_Vs_SectionWidth_W, "2c/W ratio, varying c, enter ratios ",
                (AssessmentCase c) => { return 2 * c.GeometryData.c / c.GeometryData.W; },
                (AssessmentCase c, double x) => { c.GeometryData.c = x * c.GeometryData.W / 2; });

            // Entering 20 with B = 10 gives R = 20 * 10 - 5 = 195, which is an outer radius of
            // 200.
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B, "Ro/B ratio, varying Ro, enter ratios ",
                (AssessmentCase c) => { return (c.GeometryData.R + c.GeometryData.B / 2) / c.GeometryData.B; },
                (AssessmentCase c, double x) => { c.GeometryData.R = x * c.GeometryData.B - c.GeometryData.B / 2; });
        }
        #endregion

        #region AutoGrow
        /// <summary>
        /// Adds the growth step to the flaw dimensions for the chosen tearing direction; any
        /// direction not handled here throws NotImplementedException.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.DepthOnly)
                Flaw.a += dx;
            else if (direction == TearingDirection.LengthOnly)
                Flaw.c += dx;
            else if (direction == TearingDirection.LengthAndDepth)
            {
                // Both dimensions take the same dx, so the full length 2c grows by 2dx while the
                // depth grows by dx.
                Flaw.a += dx;
                Flaw.c += dx;
            }
            else throw new NotImplementedException();
        }
        #endregion

        #region Public Properties
        public override bool MkPossible { get { return true; } }
        public override bool Possible2DFillet { get { return false; } }
        public override bool Possible2DFullPenetration { get { return true; } }
        public override bool PossibleToUse3D { get { return true; } }
        public override bool UsesA { get { return true; } }
        public override bool UsesC { get { return true; } }
        public override bool View2c { get { return true; } }
        public override bool UsesTheta { get { return false; } }

        /// <summary>
        /// Returns the limit, or 0 when bypassZLimit is set. The result is raised to a when the
        /// flaw is at the deepest point, or at another location with a nonzero Theta. With the
        /// bypass on, a = 3 at the deepest point gives 3.
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            double limit = ZeroPoint15Length;
            if (bypassZLimit) limit = 0;
            if (Flaw.FlawLocation == FlawLocation.other)
            {
                // At another location with Theta equal to zero, the depth stays at the limit and a
                // is ignored.
                if ((double)Flaw.Theta == 0) return limit;
                else return Math.Max(limit, Flaw.a);
            }
            if (Flaw.FlawLocation == FlawLocation.deepest)
                return Math.Max(limit, Flaw.a);
            return limit;
        }

        // For pressure loading, some of the methods use a default diameter in their calculation. Most of them use Ri but one
        // (the CYLINDER solution) uses Ro. To get around this, the pressure loading class looks to see what the value of the R property
        // of the VM is and uses that in place of the default if it is >0. So we need to set this property appropraitely for this
        // geometry
        public override double R { get { return Flaw.R; } }
        public override bool WeightFunctionPossible { get { return true; } }
        public override bool IsDepthVisible { get { return true; } }
        public override bool IsLengthVisible { get { return true; } }
        #endregion

        #region Data Validation
        /// <summary>
        /// Returns null, so no object-level error is shown and all messages come from the
        /// per-property indexer.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        /// <summary>
        /// WPF binding with data-error validation queries this indexer with the bound property
        /// name; the call is forwarded to GetValidationError.
        /// </summary>
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                return GetValidationError(propertyName);
            }
        }

        protected override string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            string result = null;
            switch (propertyName)
            {
                case "a":
                    result = Validatea();
                    break;
                case "c":
                    result = Validatec();
                    break;
                case "B":
                    result = ValidateB();
                    break;
                case "W":
                    result = ValidateW();
                    break;
                case "L":
                    result = ValidateL();
                    break;
                case "R":
                    result = ValidateR();
                    break;
                case "User Defined Mk":
                    result = ValidateUDMk();
                    break;
            }
            return result;
        }

        /// <summary>
        /// A valid depth lies strictly between 0 and B, so a = B is rejected as well.
        /// </summary>
        private string Validatea()
        {
            if (Flaw.a <= 0d)
                return String.Format(CommonStrings.STR_Errora, Flaw.a);

            if (Flaw.a >= Flaw.B)
                return String.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);

            return null;
        }

        private string Validatec()
        {
            // The comparison is done in decimal; a NaN, infinite or out-of-range double makes
            // these casts throw OverflowException.
            decimal c = (decimal)Flaw.c;
            decimal W = (decimal)Flaw.W;
            if (c <= 0m)
                return String.Format(CommonStrings.STR_Errorc, Flaw.c);

            // With W = 100, a half-length of 50 gives 2c = 100 and is rejected, so c must stay
            // below W/2.
            if (2m * c >= W)
                return String.Format(CommonStrings.STR_Error2cgtW, 2 * Flaw.c, Flaw.W);

            return null;
        }

        private string ValidateB()
        {
            if (Flaw.B <= 0d)
                return String.Format(CommonStrings.STR_ErrorB, Flaw.B);

            // Repeats the a < B check so that editing B also flags a depth that no longer fits.
            if (Flaw.a >= Flaw.B)
                return String.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);

            return null;
        }

        private string ValidateW()
        {
            decimal c = (decimal)Flaw.c;
            decimal W = (decimal)Flaw.W;
            if (W <= 0m)
                return String.Format(CommonStrings.STR_ErrorW, Flaw.W);

            // Repeats the 2c < W check so that changing W also flags the length conflict.
            if (2m * c >= W)
                return String.Format(CommonStrings.STR_Error2cgtW, 2 * Flaw.c, Flaw.W);

            return null;
        }

        private string ValidateL()
        {
            // L is required to be positive only for these two Mk solutions; for any other solution
            // every L is accepted.
            if (Flaw.MkSolution == MkType.MK2DFullPenetrationNonLoadBearing ||
                Flaw.MkSolution == MkType.MK3D)
            {
                if (Flaw.L <= 0d)
                    return String.Format(CommonStrings.STR_ErrorL, Flaw.L);
            }
            return null;
        }

        private string ValidateR()
        {
            decimal R = (decimal)Flaw.R;
            decimal B = (decimal)Flaw.B;
            // The inner radius is the mid-wall radius less half the thickness: R = 4 with B = 10
            // gives Ri = -1, which is rejected.
            decimal Ri = R - B / 2m;
            if (Ri <= 0m)
                return String.Format(CommonStrings.STR_ErrorRi, Ri, Flaw.R + Flaw.B / 2, Flaw.B);

            return null;
        }
        #endregion
    }
}

/*
 * Gives a flaw in a cruciform joint a view-model whose flaw size a is studied as a length 2a,
 * alongside B and h. The parameterless constructor sets the validated names and three study
 * parameters. The FlawData constructor runs it, calls Initialize and then assigns Flaw directly.
 * Grow always changes a and logs any direction other than LengthOnly. W is derived from B and h,
 * and ParametricDepth returns a fixed value unless the caller bypasses it.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Cruciform
{
    /// <summary>
    /// View-Model class for a through-thickness flaw in a cruciform joint.
    /// </summary>
    public class VMCruciformThroughThickness : AbstractVMFlaw, System.ComponentModel.IDataErrorInfo, IViewModel
    {
        /// <summary>
        /// The direct assignment comes last, after Initialize has run with the same object.
        /// </summary>
        public VMCruciformThroughThickness(DataModel.Geometry.Flaw.FlawData Flaw) : this() { Initialize(Flaw); this.Flaw = Flaw; }

        private readonly Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("VMCruciformThroughThickness");

        public VMCruciformThroughThickness() : base()
        {
            ValidatedProperties = new string[] { "a", "B", "h" };

            SensitivityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();

            // Here a is doubled for the study: a = 6 reads as 12, and writing 12 stores a = 6.
            this.AddSensCritParameter(Types.SensitiveCriticalParameter.FlawLength, "Flaw Length (2a)" ,
                                            
                                        c => 2*c.GeometryData.a,
                                        (c,x) => c.GeometryData.a = x/2);

            this.AddSensCritParameter(Types.SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)",

                                            c => c.GeometryData.B,
                                            (c, x) => c.GeometryData.B = x);

            this.AddSensCritParameter(Types.SensitiveCriticalParameter.WeldLegLength, "Weld leg length (h)",

                                            c => c.GeometryData.h,
                                            (c, x) => c.GeometryData.h = x);
        }

        /// <summary>
        /// Every direction still adds dx to a, so depth-only or combined requests do not throw.
        /// Instead they are logged at info level with the requested direction.
        /// </summary>
        protected override void Grow(double dx, Types.TearingDirection direction)
        {
            if (direction == Types.TearingDirection.LengthOnly) { this.Flaw.a += (dx); }
            else
            {
                this.Flaw.a += (dx);

                _logger.InfoFormat("(only 1 option possible) : Requested {0}", direction);
            }
        }


        /// <summary>
        /// Returns ZeroPoint15Length by default, and 0.0 when bypassZLimit is true.
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            double depth = ZeroPoint15Length;

            if (bypassZLimit) depth = 0.0;

            return depth;
        }

        
        public override bool UsesA { get { return true; } }

        public override bool View2a { get { return true; } }

        /// <summary>
        /// W is computed, not stored: B = 20 and h = 8 give W = 20 + 2 * 8 = 36.
        /// </summary>
        public override double W { get { return this.Flaw.B + 2 * this.Flaw.h; } }

        /// <summary>
        /// The value a is presented only through the length field, which is shown as 2a.
        /// </summary>
        public override bool IsDepthVisible { get { return false; } }

        public override bool IsLengthVisible { get { return true; } }

        #region Validation

        string System.ComponentModel.IDataErrorInfo.Error
        {
            get { return null; }
        }

        string System.ComponentModel.IDataErrorInfo.this[string propertyName]
        {
            get { return this.GetValidationError(propertyName); }
        }

        protected override string GetValidationError(string propertyName)
        {
            // Only a, B and h pass this check; any other name returns null before the switch.
            if (Array.IndexOf(this.ValidatedProperties, propertyName) < 0) return null;

            string error = null;

            switch (propertyName)
            {
                case "a"://fall through
                case "FlawLength": error = Validatea(); break;

                case "B"://fall through
                case "SectionThickness": error = ValidateB(); break;

                case "h": error = Validateh(); break;

                default: break;
            }

            return error;
        }

        private string Validatea()
        {
            if (Flaw.a <= 0) return string.Format(CommonStrings.STR_Errora, Flaw.a);
            return null;
        }

        private string ValidateB()
        {
            if (Flaw.B <= 0) return string.Format(CommonStrings.STR_ErrorB, Flaw.B);
            return null;
        }

        private string Validateh()
        {
            // STR_ErrorH is formatted with h whenever h is zero or negative.
            if (Flaw.h <= 0) return string.Format(CommonStrings.STR_ErrorH, Flaw.h);
            return null;
        }

        #endregion
    }
}

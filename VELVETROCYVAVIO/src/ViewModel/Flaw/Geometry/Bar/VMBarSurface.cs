/*
 * Wraps a flaw as a view-model that exposes only a and R for editing, validation and sensitivity
 * or criticality studies. The parameterless constructor registers the validated names and two
 * study parameters, and the FlawData constructor runs it before Initialize. Grow changes only a,
 * and IDataErrorInfo lookups go to GetValidationError, which rejects values of zero or below.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Bar
{
    /// <summary>
    /// View-Model class for a surface flaw in a bar, defined by its depth only.
    /// </summary>
    public class VMBarSurface : AbstractVMFlaw, System.ComponentModel.IDataErrorInfo
    {
        public VMBarSurface(DataModel.Geometry.Flaw.FlawData Flaw) : this() { Initialize(Flaw); }

        private readonly Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("VMBarSurface");

        public VMBarSurface() : base()
        {
            // c is absent from this list, so GetValidationError returns null for it without
            // checking.
            ValidatedProperties = new string[] { "a", "R" };

            SensitivityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();

            // Only a and R are registered, so the studies are offered no length parameter for this
            // flaw.
            this.AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)",
                                    c => c.GeometryData.a,
                                    (c, x) => c.GeometryData.a = x);

            this.AddSensCritParameter(Types.SensitiveCriticalParameter.SectionRadius, "Radius (R)",

                                            c => c.GeometryData.R,
                                            (c, x) => c.GeometryData.R = x);
        }

        /// <summary>
        /// Every direction, LengthOnly included, adds dx to a alone: a = 3 with dx = 0.5 becomes
        /// 3.5, and no direction throws.
        /// </summary>
        protected override void Grow(double dx, Types.TearingDirection direction)
        {
            if (direction == Types.TearingDirection.DepthOnly) { this.Flaw.a += (dx); }
            else
            {
                this.Flaw.a += (dx);
            }
        }

        public override bool UsesA { get { return true; } }

        public override double R { get { return this.Flaw.R; } }

        public override bool IsDepthVisible { get { return true; } }

        /// <summary>
        /// The length input is hidden while the depth input stays visible.
        /// </summary>
        public override bool IsLengthVisible { get { return false; } }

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
            // Names outside ValidatedProperties, such as c, return null here, so bindings on them
            // never show an error.
            if (Array.IndexOf(this.ValidatedProperties, propertyName) < 0) return null;

            string error = null;

            switch (propertyName)
            {
                case "a": error = Validatea(); break;
                case "R": error = ValidateR(); break;

                default: break;
            }

            return error;
        }

        private string Validatea()
        {
            if (Flaw.a <= 0) return string.Format(CommonStrings.STR_Errora, Flaw.a);
            return null;
        }

        private string ValidateR()
        {
            if (Flaw.R <= 0) return string.Format(CommonStrings.STR_ErrorR, Flaw.R);
            return null;
        }

        #endregion
    }
}

/*
 * Holds the view-model for a flaw in a bolt whose editable values are a, c and R, with Theta also
 * open to sensitivity and criticality studies. The parameterless constructor fills the validated
 * names and four study parameters, and the FlawData constructor runs it before Initialize. Grow
 * steps a, c or both by dx. The explicit IDataErrorInfo indexer hands each property name to
 * GetValidationError, which rejects non-positive values.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Bar
{
    /// <summary>
    /// View-Model class for a surface flaw in a bolt.
    /// </summary>
    public class VMBoltSurface : AbstractVMFlaw, System.ComponentModel.IDataErrorInfo
    {
        public VMBoltSurface(FlawData Flaw) : this() { Initialize(Flaw); }

        public VMBoltSurface() : base()
        {
            // Theta is registered for studies below but is not in this list, so GetValidationError
            // returns null for it.
            ValidatedProperties = new string[] { "a", "c", "R" };

            SensitivityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();

            this.AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)",
                                        c => c.GeometryData.a,
                                        (c, x) => c.GeometryData.a = x);

            // Studies vary 2c while c is stored: c = 4 reads as 8, and writing 10 stores c = 5.
            this.AddSensCritParameter(Types.SensitiveCriticalParameter.FlawLength, "Flaw Length (2c)",

                                            c => c.GeometryData.c * 2,
                                            (c, x) => c.GeometryData.c = x / 2);
            
            this.AddSensCritParameter(Types.SensitiveCriticalParameter.SectionRadius, "Radius (R)",

                                            c => c.GeometryData.R,
                                            (c, x) => c.GeometryData.R = x);

            // The label states degrees, and the value is written to Theta as given, with no
            // conversion.
            this.AddSensCritParameter(Types.SensitiveCriticalParameter.ParametricAngle, "Parametric Angle (θ) degrees",

                            c => c.GeometryData.Theta,
                            (c, x) => c.GeometryData.Theta = x);
        }

        /// <summary>
        /// With a = 1, c = 3 and dx = 0.2, LengthOnly gives c = 3.2, while LengthAndDepth gives a =
        /// 1.2 and c = 3.2. A direction outside the three handled throws NotImplementedException
        /// before any change.
        /// </summary>
        protected override void Grow(double dx, Types.TearingDirection direction)
        {
            if (direction == Types.TearingDirection.DepthOnly) { this.Flaw.a += (dx); }
            else if (direction == Types.TearingDirection.LengthOnly) { this.Flaw.c += (dx); }
            else if(direction == Types.TearingDirection.LengthAndDepth) 
            {
                this.Flaw.a += (dx);
                this.Flaw.c += (dx);
            }
            else { throw new NotImplementedException(); }
        }

        public override bool UsesA { get { return true; } }

        public override bool UsesC { get { return true; } }

        /// <summary>
        /// View2a false and View2c true match the study labels, which show a as entered and the
        /// length as 2c.
        /// </summary>
        public override bool View2a { get { return false; } }

        public override bool View2c { get { return true; } }

        public override double R { get { return this.Flaw.R; } }

        public override bool IsDepthVisible { get { return true; } }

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
            // Unlisted names return null at once, so the switch only ever sees a, R or c.
            if (Array.IndexOf(this.ValidatedProperties, propertyName) < 0) return null;

            string error = null;

            switch (propertyName)
            {
                case "a": error = Validatea(); break;
                case "R": error = ValidateR(); break;
                case "c": error = Validatec(); break;

                default: break;
            }

            return error;
        }

        private string Validatea()
        {
            // Zero counts as an error, so a must be strictly positive to pass.
            if (Flaw.a <= 0) return string.Format(CommonStrings.STR_Errora, Flaw.a);
            return null;
        }

        private string Validatec()
        {
            if (Flaw.c <= 0) return string.Format(CommonStrings.STR_Errorc, Flaw.c);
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

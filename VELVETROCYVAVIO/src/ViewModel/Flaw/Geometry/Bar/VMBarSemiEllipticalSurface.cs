/*
 * Presents a flaw as a view-model whose editable values a, c and R are checked for validity and
 * registered for sensitivity and criticality studies. The parameterless constructor sets the
 * validated names and the study registrations, and the FlawData constructor runs it before calling
 * Initialize. Grow changes a and c in place by a step chosen by tearing direction. Validation
 * reaches GetValidationError through the explicit IDataErrorInfo indexer, which rejects any value
 * of zero or below.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Bar
{
    /// <summary>
    /// View-Model class for a Semi-elliptical surface flaw in a Bar.
    /// </summary>
    public class VMBarSemiEllipticalSurface : AbstractVMFlaw, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Chaining to this() means the validated names and study parameters already exist when
        /// Initialize receives the flaw.
        /// </summary>
        public VMBarSemiEllipticalSurface(DataModel.Geometry.Flaw.FlawData Flaw) : this() { Initialize(Flaw); }

        public VMBarSemiEllipticalSurface() : base()
        {
            // GetValidationError returns null for any name missing from this array, so a property
            // is only checked if it appears here and in its switch.
            ValidatedProperties = new string[] { "a", "R", "c" };

            // Both maps start empty here and are filled by the AddSensCritParameter calls below.
            SensitivityParameters = new System.Collections.Generic.Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();
            CriticalityParameters = new System.Collections.Generic.Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();

            this.AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)", 
                                    
                                    c => c.GeometryData.a,
                                        (c, x) => c.GeometryData.a = x);

            // Studies work on the full length 2c while c is stored: c = 5 reads as 10, and writing
            // 12 stores c = 6, so a read followed by a write leaves c unchanged.
            this.AddSensCritParameter(Types.SensitiveCriticalParameter.FlawLength, "Flaw Length (2c)",
                                            
                                            c => c.GeometryData.c*2,
                                              (c, x) => c.GeometryData.c = x/2);

            this.AddSensCritParameter(Types.SensitiveCriticalParameter.SectionRadius, "Radius (R)",
                                            
                                            c => c.GeometryData.R,
                                            (c, x) => c.GeometryData.R = x);
        }

        /// <summary>
        /// dx is added unscaled: with a = 2, c = 5 and dx = 0.1, LengthAndDepth gives a = 2.1 and c
        /// = 5.1, so the reported 2c rises by 0.2. Any other direction throws
        /// NotImplementedException before anything changes.
        /// </summary>
        protected override void Grow(double dx, Types.TearingDirection direction)
        {
            if (direction == Types.TearingDirection.DepthOnly) { this.Flaw.a += (dx); }
            else if (direction == Types.TearingDirection.LengthOnly) { this.Flaw.c += (dx); }
            else if (direction == Types.TearingDirection.LengthAndDepth) 
            {
                this.Flaw.a += (dx);
                this.Flaw.c += (dx);
            }
            else { throw new NotImplementedException(); }
        }

        public override bool UsesA { get { return true; } }
        
        public override bool UsesC { get { return true; } }

        public override bool View2c { get { return true; } }

        public override double R { get { return this.Flaw.R; } }

        public override bool IsDepthVisible { get { return true; } }

        public override bool IsLengthVisible { get { return true; } }

        #region Validation

        string System.ComponentModel.IDataErrorInfo.Error
        {
            // No object-level error is reported; every message comes per property from the
            // indexer.
            get { return null; }
        }

        string System.ComponentModel.IDataErrorInfo.this[string propertyName]
        {
            get { return GetValidationError(propertyName); }
        }

        protected override string GetValidationError(string propertyName)
        {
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
            // Zero is rejected along with negatives, and the message is formatted with the
            // offending value.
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

using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.TensileProperties
{
    /// <summary>
    /// View model of the tensile properties of the parent (base) and weld materials and of the
    /// FAD drawn from them. The limit-load solutions read the strengths from it; a null weld
    /// material means no strength mismatch is assessed. The FAD settings are taken with the
    /// materials, but nothing here reads them.
    /// </summary>
    public class VMTensileProperties : ParameterViewModel
    {
        private static readonly string[] Properties = { "YieldStrength", "UTS" };

        protected override string[] ValidatedProperties => Properties;

        public VMTensileProperties(MaterialProperties baseMaterial, MaterialProperties weldMaterial, FADProperties baseFad, FADProperties weldFad)
        {
            BaseMaterial = baseMaterial;
            WeldMaterial = weldMaterial;

            AddParameter(SensitiveCriticalParameter.YieldStrength, "Yield strength",
                c => c.BaseMaterial.YieldStrength, (c, x) => c.BaseMaterial.YieldStrength = x);
            AddParameter(SensitiveCriticalParameter.UTS, "Tensile strength (UTS)",
                c => c.BaseMaterial.UTS, (c, x) => c.BaseMaterial.UTS = x);
            // Both keep the ratio of yield to UTS: the other strength is rescaled with the old
            // ratio before the entered one is stored. With 300/500, entering a yield of 360 sets
            // the UTS to 600.
            AddParameter(SensitiveCriticalParameter.Yield_Vs_UTS_yield, "constant yield/UTS, entering yield",
                c => c.BaseMaterial.YieldStrength,
                (c, x) => { c.BaseMaterial.UTS = x * (c.BaseMaterial.UTS / c.BaseMaterial.YieldStrength); c.BaseMaterial.YieldStrength = x; });
            AddParameter(SensitiveCriticalParameter.Yield_Vs_UTS_uts, "constant yield/UTS, entering UTS",
                c => c.BaseMaterial.UTS,
                (c, x) => { c.BaseMaterial.YieldStrength = x * (c.BaseMaterial.YieldStrength / c.BaseMaterial.UTS); c.BaseMaterial.UTS = x; });
            AddParameter(SensitiveCriticalParameter.AppropriateYieldAT, "Appropriate yield strength at assessment temperature",
                c => c.SecondaryStresses.AppropriateYieldAT, (c, x) => c.SecondaryStresses.AppropriateYieldAT = x);
        }

        public MaterialProperties BaseMaterial { get; }

        public MaterialProperties WeldMaterial { get; }

        /// <summary>
        /// The FAD the case is assessed with; whoever builds this view model for a case sets it
        /// from the case, and the solver hands it back to the case before the FAD is made.
        /// </summary>
        public FADType TypeOfFad { get; set; }

        /// <summary>
        /// The parent material needs a positive yield strength and UTS, the yield no higher than
        /// the UTS.
        /// </summary>
        public override string GetValidationError(string propertyName)
        {
            var m = BaseMaterial;
            switch (propertyName)
            {
                case "YieldStrength":
                    if (m.YieldStrength <= 0)
                        return String.Format(CommonStrings.STR_ErrorYield, m.YieldStrength);
                    break;
                case "UTS":
                    if (m.UTS <= 0)
                        return String.Format(CommonStrings.STR_ErrorUTS, m.UTS);
                    break;
            }
            if (Array.IndexOf(ValidatedProperties, propertyName) >= 0 && m.YieldStrength > m.UTS)
                return String.Format(CommonStrings.STR_ErrorYieldGtUTS, m.YieldStrength, m.UTS);
            return null;
        }
    }
}

/*
 * Adapts the plate surface-flaw view-model to a load-carrying cruciform weld toe, switching off
 * the weight-function option and registering six study parameters. Unlike the sibling classes, the
 * constructor assigns Flaw straight from its argument rather than calling Initialize, and then
 * builds the study maps. Its validated names add Theta, B, W and tw to a and c.
 */
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Cruciform
{
    public class VMCruciformWeldToeLoadCarryingAttachment : VMFlawSurface
    {
        /// <summary>
        /// Returning false reports that no weight-function solution is available for this geometry.
        /// </summary>
        public override bool WeightFunctionPossible { get { return false; } }

        /// <summary>
        /// Unlike the through-thickness model, Initialize is not called here; Flaw is
        /// assigned and the study parameters are registered.
        /// </summary>
        public VMCruciformWeldToeLoadCarryingAttachment(FlawData _flaw) : base()
        {
            this.Flaw = _flaw;
            // Assigned after base() has run, so this list replaces any array the base constructor
            // set.
            ValidatedProperties = new string[] { "a", "c", "Theta", "B", "W", "tw" };
            RegisterSensCritParameters();
        }

        /// <summary>
        /// Chains with null, so Flaw stays null until it is assigned later.
        /// </summary>
        public VMCruciformWeldToeLoadCarryingAttachment() :this(null)
        {
        }

        private void RegisterSensCritParameters()
        {
            // Fresh maps are assigned first, so any entries the base constructor left are dropped
            // and only the six below remain.
            SensitivityParameters = new System.Collections.Generic.Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();
            CriticalityParameters = new System.Collections.Generic.Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();

            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)",
                            c => c.GeometryData.a,
                            (c, x) => c.GeometryData.a = x);

            // Stored c is half the studied length: c = 7 reads as 14, and writing 14 stores c = 7.
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawLength, "Flaw Length (2c)",
                            c => 2 * c.GeometryData.c,
                            (c, x) => c.GeometryData.c = x / 2);

            AddSensCritParameter(Types.SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)",
                            c => c.GeometryData.B,
                            (c, x) => c.GeometryData.B = x);

            AddSensCritParameter(Types.SensitiveCriticalParameter.ParametricAngle, "Parametric Angle (θ) degrees",
                            c => c.GeometryData.Theta,
                            (c, x) => c.GeometryData.Theta = x);

            // W is read and written as stored here, unlike the sibling cruciform model, which
            // derives W from B and h.
            AddSensCritParameter(Types.SensitiveCriticalParameter.SectionWidth, "Section Width (W)",
                            
                            c => c.GeometryData.W,
                            (c, x) => c.GeometryData.W=x);

            AddSensCritParameter(Types.SensitiveCriticalParameter.WeldThroat, "Throat width (tw)",

                            c => c.GeometryData.tw,
                            (c, x) => c.GeometryData.tw = x);

        }
    }
}

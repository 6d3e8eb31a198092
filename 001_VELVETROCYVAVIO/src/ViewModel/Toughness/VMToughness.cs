using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Toughness
{
    /// <summary>
    /// View model of the fracture toughness: the toughness a study can vary and the checks of the
    /// toughness data. The geometry and units are taken with the toughness, but the checks do not
    /// depend on them.
    /// </summary>
    public class VMToughness : IViewModel
    {
        private readonly ToughnessProperties _toughness;

        public VMToughness(ToughnessProperties toughness, FlawMixin geometry, UnitSystem units)
        {
            _toughness = toughness;

            var table = SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            ViewModelHelper.AddParameter(table, SensitiveCriticalParameter.Toughness, "Fracture toughness",
                c => c.Toughness.ToughMat, (c, x) => c.Toughness.ToughMat = x);
        }

        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> SensitivityParameters { get; }

        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> CriticalityParameters => SensitivityParameters;

        public ErrorList CheckParameters()
        {
            return _toughness.CheckParameters();
        }

        public bool IsValid => CheckParameters().Count == 0;
    }
}

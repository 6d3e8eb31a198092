using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Toughness
{
    /// <summary>
    /// View model of the fracture toughness: the toughness a study can vary and the checks of the
    /// toughness data. The geometry and units are taken with the toughness, but the checks do not
    /// depend on them.
    /// </summary>
    public class VMToughness : ParameterViewModel
    {
        private readonly ToughnessProperties _toughness;

        public VMToughness(ToughnessProperties toughness, FlawMixin geometry, UnitSystem units)
        {
            _toughness = toughness;

            AddParameter(SensitiveCriticalParameter.Toughness, "Fracture toughness",
                c => c.Toughness.ToughMat, (c, x) => c.Toughness.ToughMat = x);
        }

        public override ErrorList CheckParameters()
        {
            return _toughness.CheckParameters();
        }
    }
}

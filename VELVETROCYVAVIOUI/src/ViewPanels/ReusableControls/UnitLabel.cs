using System.Windows.Forms;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls
{
    /// <summary>
    /// A label that shows the unit of a quantity in the chosen unit system.
    /// </summary>
    public class UnitLabel : Label
    {
        private UnitType _units = UnitType.NotSet;
        private UnitSystem _unitScheme = UnitSystem.SI;

        public UnitType Units
        {
            get { return _units; }
            set { _units = value; ShowUnits(); }
        }

        public UnitSystem UnitScheme
        {
            get { return _unitScheme; }
            set { _unitScheme = value; ShowUnits(); }
        }

        private void ShowUnits()
        {
            // A label with no quantity keeps the text it was given.
            if (_units != UnitType.NotSet)
            {
                Text = UnitLabelStrings.GetUnits(_units, _unitScheme);
            }
        }
    }
}

/*
 * Contract for a misalignment panel: it takes MisalignmentData and a unit system on focus,
 * refreshes on UpdatePanel, and returns a bool when left with data.
 */
using System.Windows.Forms;

using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    public interface IViewMisalignmentPanel
    {
        MisalignmentData Data { get; set; }

        void FocusPanel(MisalignmentData _mdata, UnitSystem units);
        void UpdatePanel();
        bool LeavePanel(MisalignmentData _mdata);
    }
}

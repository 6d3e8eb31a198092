using VELVETRO.CYVAVIO.ViewModel;
using VELVETRO.CYVAVIO.DataModel;

namespace VELVETRO.CYVAVIO.UI.ViewPanels
{
    /// <summary>
    /// Interface for View Panel methods associated with the CrackwiseMainFormClass.
    /// </summary>
    public interface IViewPanel
    {
        IViewModel ViewModel { get; }

        /// <summary>
        /// Name of the Window. This is the descriptive name associated with the view, i.e. Fracture Mechanics.
        /// Every ViewModel should expose the ViewName value.
        /// </summary>
        string PanelName { get; set; }

        /// <summary>
        /// FromPanel names the panel being left; bdm is the shared model shown on entry.
        /// </summary>
        void FocusPanel(string FromPanel, BasicDataModel bdm);

        /// <summary>
        /// ToPanel names the panel being opened. The bool result reports whether leaving completed.
        /// </summary>
        bool LeavePanel(string ToPanel, BasicDataModel bdm);
    }
}

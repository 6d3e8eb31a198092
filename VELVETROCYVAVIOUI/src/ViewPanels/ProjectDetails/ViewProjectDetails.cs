namespace VELVETRO.CYVAVIO.UI.ViewPanels.ProjectDetails
{
    /// <summary>
    /// The project details panel.
    /// </summary>
    public class ViewProjectDetails : DevExpress.XtraEditors.XtraUserControl
    {
    }
}

/*
 * Dialog contract giving a WinForms dialog result and the fitted polynomial parameters.
 */
using System.Windows.Forms;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.Toolkits
{
    public interface ICurveFittingToolkit
    {
        double[] PolynomialParameters { get; }
        DialogResult ShowDialog();
    }
}

using VELVETRO.CYVAVIO.DataModel.Toolkit;

namespace VELVETRO.CYVAVIO.ViewModel.Toolkit
{
    /// <summary>
    /// View model of the elevated-temperature toolkit: the toolkit data the calculation reads its
    /// inputs from and writes its derated strengths to.
    /// </summary>
    public class VMElevatedTemperatureToolkit
    {
        public VMElevatedTemperatureToolkit(ElevatedTemperatureToolkitData tkData)
        {
            TkData = tkData;
        }

        public ElevatedTemperatureToolkitData TkData { get; }
    }
}

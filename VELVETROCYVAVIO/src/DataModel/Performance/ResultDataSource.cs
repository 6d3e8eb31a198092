using System.ComponentModel;

namespace VELVETRO.CYVAVIO.DataModel.Performance
{
    /// <summary>
    /// The list of batch results that the grid binds to.
    /// </summary>
    public class ResultDataSource : BindingList<Results>
    {
    }
}

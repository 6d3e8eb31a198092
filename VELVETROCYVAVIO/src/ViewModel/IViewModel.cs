/*
 * Base view-model contract: getter-only sensitivity and criticality dictionaries keyed by
 * SensitiveCriticalParameter, plus a parameter check and a validity flag.
 */
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel
{
    public interface IViewModel
    { 
        Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> SensitivityParameters
        {
            get;
        }
        Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> CriticalityParameters
        {
            get;
        }
        
        ErrorList CheckParameters();
        bool IsValid
        {
            get;
        }
    }
}

/*
 * Calculation contract: ErrorList input checks, optionally per AssessmentCase, plus Calculate, a
 * Result getter and a ResultsReady event.
 */
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations
{
    public interface ICalculation
    {
        void Calculate();
        ErrorList CheckValues();
        ErrorList CheckValues(AssessmentCase currentCase);
        Result GetResults();
        event System.EventHandler ResultsReady;
    }
}

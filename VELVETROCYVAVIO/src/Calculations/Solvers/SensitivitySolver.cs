/*
 * Runs the known-flaw solver once for every sensitivity value from the view model, setting the
 * value into the case first. Each outcome is added to GlobalResults with its fracture results and
 * no critical parameter, under keys starting at 1. There is no per-value error handling, so any
 * solver exception ends the sweep. Cancellation is checked before each value, and the finally
 * block always restores the original sensitivity value.
 */
using Common.Logging;
using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.SensitivityCriticality;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
	public class SensitivitySolver : BaseSolver, ICalculation
	{
		readonly ILog _logger = LogManager.GetLogger("SensitivitySolver");
		public SensitivitySolver(AssessmentCase currentCase) : base(currentCase) { }
		public override void Calculate()
		{
			double iterationProgress = 0;
			VMSensitiveCritical vmsens = new VMSensitiveCritical(CurrentCase);
			//save the orginal value
			double SaveValue = CurrentCase.SensitivitySolverSettings.GetValue(CurrentCase);

			KnownFlawSolver KFS = new KnownFlawSolver(CurrentCase);
			try
			{
				int count = 1;
				//need to clear the list
				CurrentCase.GlobalResults.Clear();
				int itemCount = vmsens.GetSensitivityValues().Length;

				foreach (double item in vmsens.GetSensitivityValues())
				{
					if (CancelCalculation == true)
					{
						throw new SolverCancelledException();
					}
					iterationProgress = (double)count / (double)itemCount;
					OnProgressUpdate(Math.Ceiling(iterationProgress * 100), string.Empty);
					CurrentCase.SensitivitySolverSettings.SetValue(CurrentCase, item);
					KFS.Calculate();


					// count is also the progress counter, so each key equals the 1-based position
					// of its value.
					CurrentCase.GlobalResults.Add(count++, new SensitiveCriticalResult(CurrentCase.SensitivitySolverSettings.Parameter, CurrentCase.SensitivitySolverSettings.GetValue(CurrentCase), SensitiveCriticalParameter.NotSet, 0d, CurrentCase.FractureResults));
				}

			}
			catch (SolverCancelledException fce)
			{
				_logger.Info(string.Format("Calculation cancelled by user"), fce);
				// Results added before the cancel stay in GlobalResults.
				CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", "Calculation cancelled by user"));
			}
			finally
			{
				//cleanup
				CurrentCase.SensitivitySolverSettings.SetValue(CurrentCase, SaveValue);
			}
		}
	}
}

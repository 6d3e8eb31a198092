/*
 * Runs a criticality search once for every sensitivity value the view model supplies, writing each
 * value into the case before that run. It gathers one result per value: either the critical
 * parameter and value, or the errors raised. Exceptions from a single run are caught and stored,
 * so the sweep continues, while a cancellation request stops it before the next value. The finally
 * block always restores the original sensitivity value and replaces GlobalResults with the
 * gathered results, so partial results survive a cancel.
 */
using Common.Logging;
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.SensitivityCriticality;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
	public class SensitiveCriticalSolver : BaseSolver, ICalculation
	{
		readonly ILog _logger = LogManager.GetLogger("SensitiveCriticalSolver");
		public SensitiveCriticalSolver(AssessmentCase currentCase) : base(currentCase) { }
		public override void Calculate()
		{
			double iterationProgress = 0;
			VMSensitiveCritical vmsens = new VMSensitiveCritical(CurrentCase);

			// Captured so that the finally block can put the case back to its starting value.
			double SaveValue = CurrentCase.SensitivitySolverSettings.GetValue(CurrentCase);


			CriticalitySolver CS = new CriticalitySolver(CurrentCase);

			SerializableDictionary<int, SensitiveCriticalResult> results = new SerializableDictionary<int, SensitiveCriticalResult>();
			try
			{
				int count = 1;
				//need to clear the list
				CurrentCase.GlobalResults.Clear();
				int itemCount = vmsens.GetSensitivityValues().Length;
				foreach (double item in vmsens.GetSensitivityValues())
				{
					bool hadError = false;
					if (CancelCalculation == true)
					{
						throw new SolverCancelledException();
					}
					// Progress is the share of values started, rounded up: with four values it
					// reports 25, 50, 75 and 100.
					iterationProgress = (double)count / (double)itemCount;
					OnProgressUpdate(Math.Ceiling(iterationProgress * 100), string.Empty);
					CurrentCase.SensitivitySolverSettings.SetValue(CurrentCase, item);
					try
					{
						CS.Calculate();
					}
					catch (SolverValidationException sve)
					{
						_logger.Info(sve.Errors.Debug());
						// On failure, the criticality setting's current value is reported in place
						// of a solved critical value.
						results.Add(results.Count, new SensitiveCriticalResult(CurrentCase.SensitivitySolverSettings.Parameter, CurrentCase.SensitivitySolverSettings.GetValue(CurrentCase), CurrentCase.CriticalitySolverSettings.Parameter, CurrentCase.CriticalitySolverSettings.GetValue(CurrentCase)) { Errors = new ErrorList(sve.Errors) });
						hadError = true;
					}
					catch (Exception ex)
					{
						_logger.Info(ex);
						ErrorList errors = new ErrorList();

						errors.Add(new ErrorMessage("", ex.Message, -1));

						results.Add(results.Count, new SensitiveCriticalResult(CurrentCase.SensitivitySolverSettings.Parameter, CurrentCase.SensitivitySolverSettings.GetValue(CurrentCase), CurrentCase.CriticalitySolverSettings.Parameter, CurrentCase.CriticalitySolverSettings.GetValue(CurrentCase)) { Errors = errors });
						hadError = true;
					}
					count++;

					// A successful run that leaves GlobalResults empty adds no entry for this
					// value; otherwise entry 0 supplies the critical parameter, value and errors.
					if (CurrentCase.GlobalResults.Count > 0 && hadError == false)
					{
						// Keys come from results.Count, so they run 0, 1, 2 and so on without
						// gaps, including failed values.
						results.Add(results.Count, new SensitiveCriticalResult(CurrentCase.SensitivitySolverSettings.Parameter, CurrentCase.SensitivitySolverSettings.GetValue(CurrentCase), CurrentCase.GlobalResults[0].CriticalParameter, CurrentCase.GlobalResults[0].CriticalValue, CurrentCase.FractureResults) { Errors = CurrentCase.GlobalResults[0].Errors });
					}

				}

			}
			catch (SolverCancelledException fce)
			{
				_logger.Info(string.Format("Calculation cancelled by user"), fce);
				CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", "Calculation cancelled by user"));
			}
			finally
			{
				CurrentCase.SensitivitySolverSettings.SetValue(CurrentCase, SaveValue);
				CurrentCase.GlobalResults.Clear();
				foreach (KeyValuePair<int, SensitiveCriticalResult> r in results)
				{
					CurrentCase.GlobalResults.Add(r.Key, r.Value);
				}
			}
		}

	}
}

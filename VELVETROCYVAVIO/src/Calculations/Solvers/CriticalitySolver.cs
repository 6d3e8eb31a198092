/*
 * Searches for the critical value of one chosen parameter. From the initial value, it repeatedly
 * sets the parameter on the case, runs KnownFlawSolver and keeps stepping while the overall
 * fracture result stays below the FAD line. An above-line result returns to the last safe value
 * and quarters the step, three safe steps in a row make it eight times larger up to the maximum
 * step, and an on-line result stops at once. The final value is recalculated and stored as a
 * SensitiveCriticalResult before the finally block puts back the parameter's original value.
 * PostCalculateTasks then runs a BackChecker on the case.
 */
using System;
using System.Text;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.ViewModel.SensitivityCriticality;
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
  public class CriticalitySolver : BaseSolver, ICalculation
  {
    /// <summary>
    /// The search ends once the absolute step size is no longer above this.
    /// </summary>
    const double DBL_MinimumDX = 1E-9;
    readonly Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("CriticalitySolver");
    static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger("CriticalitySolver");

    public CriticalitySolver(AssessmentCase currentCase)
      : base(currentCase)
    {
    }


    public override void Calculate()
    {
      VMSensitiveCritical criticalViewModel = new VMSensitiveCritical(CurrentCase);
      double originalXvalue = CurrentCase.CriticalitySolverSettings.GetValue(CurrentCase);
      KnownFlawSolver solver = new KnownFlawSolver(CurrentCase);


      double initialValue = CurrentCase.CriticalitySolverSettings.InitialValue;

      // When the sensitivity parameter is flaw length and the critical one is height, the start
      // height is replaced by the SIF solution's lower bound for it.
      if (CurrentCase.SensitivitySolverSettings != null) //In unit tests this is null
      {
        if (CurrentCase.SensitivitySolverSettings.Parameter == SensitiveCriticalParameter.FlawLength)
        {
          SIF = SIFFactory.SIFSolution(CurrentCase);
          if (CurrentCase.CriticalitySolverSettings.Parameter == SensitiveCriticalParameter.FlawHeight)
          {
            initialValue = SIF.GetLowerBoundHeight(initialValue);
          }
        }
      }

      double x0 = initialValue;
      double dx = CurrentCase.CriticalitySolverSettings.InitialStepSize;
      double maxDx = CurrentCase.CriticalitySolverSettings.MaximumStepSize;
      // For toughness, a positive step and maximum step are made negative, so each safe step
      // lowers the value.
      if (CurrentCase.CriticalitySolverSettings.Parameter == SensitiveCriticalParameter.Toughness)
      {
        if (dx > 0)
        {
          dx = dx * -1;
          if (maxDx > 0)
          {
            maxDx = maxDx * -1;
          }
        }
      }
      bool lastResult = false;
      bool exception = false;
      CurrentCase.GlobalResults.Clear();
      // Counts consecutive safe steps; it triggers step growth and is reset by every unsafe
      // result.
      int stable = 0;
      ErrorList exceptionErrors = new ErrorList();
      int i;
      try
      {
        for (i = 0; (i < CurrentCase.CriticalitySolverSettings.MaximumSteps) && (Math.Abs(dx) > DBL_MinimumDX); i++)
        {
          if (CancelCalculation)
            throw new SolverCancelledException();

          CurrentCase.CriticalitySolverSettings.SetValue(CurrentCase, initialValue);
          exceptionErrors.Clear();
          try
          {
            solver.Calculate();
          }
          catch (Exception ex)
          {
            log.Debug("CriticalitySolver Calculate", ex);
            exception = true;
            // Keeps the errors of the latest failed run. They are reported only if the step later
            // shrinks below the minimum.
            exceptionErrors = CurrentCase.Errors[0].GetUniqueErrors();
            // A failure at i == 0 ends the search, since the first evaluation is the
            // unchanged start value.
            if (i == 0)
              break;
          }

          // On the first point only, logs the names of the intermediate fracture values.
          if (i == 0 && CurrentCase.FractureResults != null && CurrentCase.FractureResults.Count > 0)
          {
            StringBuilder sb = new StringBuilder();
            foreach (string name in CurrentCase.FractureResults[0].IntermediateValues.GetFieldNames())
            {
              sb.AppendFormat("{0}\t", name);
            }
            _logger.DebugFormat("{0} {1}", CurrentCase.FractureResults[0].IntermediateValues.dResults.Count, sb.ToString());
          }

          FADResult overallResult = OverallFractureResult(CurrentCase.FractureResults);
          // A result counts as unsafe when nothing was produced or when the overall outcome is
          // above the line.
          if (CurrentCase.FractureResults.Count == 0 ||
              overallResult == FADResult.AboveLine)
          {
            lastResult = false;
            if (i == 0)
            {

              // Reached at i == 0 because the start value is evaluated there before any step is
              // taken.
              CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Initial point unsafe"));
              break;
            }

          }

          else if (overallResult == FADResult.BelowLine)
          {
            // x0 always holds the most recent value that evaluated as safe or on the line.
            x0 = initialValue;
            lastResult = true;
          }

          else if (overallResult == FADResult.OnLine)
          {
            x0 = initialValue;
            break;
          }

          if (lastResult)
          {
            initialValue += dx;
            stable++;
          }
          else
          {
            //Return to the last safe point and quarter the step length
            stable = 0;
            // Example: x0 12, dx 5 and an unsafe 17 give dx 1.25, and the next try is 12 + 1.25.
            dx /= 4;
            initialValue = x0;
          }
          if (stable > 2)
          {
            // grow step length to speed up convergence
            stable = 0;
            // Example: dx 1 after three safe steps becomes 8, then is capped at a maximum step of
            // 5; for negative steps the maximum is a lower bound.
            dx *= 8;
            if (dx > 0)
            {
              dx = Math.Min(maxDx, dx);
            }
            else
            {
              dx = Math.Max(maxDx, dx);
            }
          }
        }


        // The case is left at the last safe value and recalculated so that its fracture results
        // describe that value; this is skipped when the start point itself failed.
        CurrentCase.CriticalitySolverSettings.SetValue(CurrentCase, x0);
        if (exception && i == 0)
        {
          CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Initial point exceeds limits, the first point must calculate and be Safe"));
        }
        else
        {
          solver.Calculate();
        }

        if (i == 0 && CurrentCase.FractureResults != null &&
            CurrentCase.FractureResults.ContainsKey(0) &&
            CurrentCase.FractureResults[0].Result == FADResult.AboveLine)
        {
          CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Initial point unsafe"));
        }
        // i equals MaximumSteps only when the loop ran out of steps rather than breaking early.
        if (i == CurrentCase.CriticalitySolverSettings.MaximumSteps && Math.Abs(dx) > DBL_MinimumDX)
        {
          CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Ran out of iterations to find converged point"));
        }
        else if (exception && Math.Abs(dx) < DBL_MinimumDX && exceptionErrors.Count > 0)
        {
          CurrentCase.Errors[0].AddRange(exceptionErrors);
          CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Minimum step size reached, but errors thrown getting there"));
        }


        // The result records the parameter with its value as left on the case, together with the
        // current errors and fracture results.
        CurrentCase.GlobalResults.Add(0, new SensitiveCriticalResult(SensitiveCriticalParameter.NotSet, 0,
          CurrentCase.CriticalitySolverSettings.Parameter, CurrentCase.CriticalitySolverSettings.GetValue(CurrentCase),
          CurrentCase.Errors[0], CurrentCase.FractureResults));
      }
      catch (SolverCancelledException x)
      {
        _logger.Info("Calculation cancelled by user", x);
        CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", "Calculation cancelled by user"));

      }
      finally
      {
        // Puts back the value read before the search, even after cancellation or an error.
        CurrentCase.CriticalitySolverSettings.SetValue(CurrentCase, originalXvalue);
      }
    }


    public override void PostCalculateTasks()
    {
      // Runs after Calculate on the same case.
      BackChecker calculator = new BackChecker(CurrentCase);
      calculator.Calculate();
    }
  }
}

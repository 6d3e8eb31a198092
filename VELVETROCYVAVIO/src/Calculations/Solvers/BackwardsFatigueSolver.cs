/*
 * Works a fatigue assessment backwards: the case's current flaw is taken as the final size, and
 * the code searches for an initial flaw that, run through FatigueSolver for the case's cyclic
 * stress blocks, ends within 0.1% of that size in a and c. Calculate clears old results and
 * snapshots geometry and primary stresses. For each SIF location and each starting a/c ratio, it
 * then repeatedly calls RunSolverToFindFinalFlawApproximation, which runs FatigueSolver on
 * CurrentCase while BackwardsFatigueParameters moves the trial flaw. AddResult reruns the forward
 * solve on the flaw found and stores a BackwardsFatigueResult. Because the inner solvers work on
 * CurrentCase itself, the snapshots are written back after every ratio and again on exit.
 */
using System;
using System.Text;
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Stresses.Primary;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
  public class BackwardsFatigueSolver : BaseSolver, ICalculation
  {
    readonly ILog _logger = LogManager.GetLogger("BackwardsFatigueSolver");

    public BackwardsFatigueSolver(AssessmentCase currentCase)
      : base(currentCase)
    {
      // Calculate reads ViewModel.UsesA, UsesC, UsesP and MultipleSIFLocations, so the view model
      // is built here; the parameterless constructor leaves it and CurrentCase unset.
      ViewModel = GeometryFactory.ViewModelFactory(CurrentCase);
    }

    /// <summary>
    /// Constructor for use in Modeler
    /// </summary>
    public BackwardsFatigueSolver()
    {
    }

    #region Implementation of ICalculation

    public override void Calculate()
    {
      _logger.Debug("Calculate started");
      // Emptying every result collection first lets the keys of BackwardsFatigueResults start
      // again at 0 and makes the ReportedFatigueResult null checks below see only this run.
      ClearExistingResults();

      //keep a copy of the original flaw size;
      FlawData currentFlaw = CurrentCase.GeometryData.Clone();
      // These snapshots are restored after each ratio and on exit, so each ratio and each
      // AddResult starts from the same original case.
      PrimaryStressContainer currentPrimaryStresses = CurrentCase.PrimaryStresses.Clone();
      try
      {
        _logger.DebugFormat("Searching for a\t{0:G9}\tc\t{1:G9}\tp\t{2:G9}", currentFlaw.a, currentFlaw.c, currentFlaw.p);
        _logger.DebugFormat("\tai\tci\taf\tcf\tda\tdc\txa\txc");
        // i is both the key of the next BackwardsFatigueResult and the numerator of the progress
        // percentage; only AddResult's return value advances it.
        int i = 0;
        int locations = 1;
        // With one SIF location the ratio loop runs once; otherwise the whole ratio sweep is
        // repeated once per location.
        if (ViewModel.MultipleSIFLocations)
        {
          //required to handle multiple SIF locations
          locations = SIF.SIFLocations.Length;
        }

        int passes = 0;
        // A single 0.0 ratio is the default when a or c is not used or there are no settings;
        // CalculateRatios also returns it for an invalid range.
        double[] ratios = new double[1];

        // An a/c ratio only means something when the flaw uses both a and c.
        if (ViewModel.UsesA && ViewModel.UsesC && CurrentCase.BackwardsFatigueSettings != null)
        {
          ratios = CalculateRatios(CurrentCase.BackwardsFatigueSettings);
        }

        for (int sifLocation = 0; sifLocation < locations; sifLocation++)
        {
          foreach (double ratio in ratios)
          {
            BackwardsFatigueParameters bfp = null;
            try
            {
              passes = 0;
              _logger.DebugFormat("Initial a/c Ratio\t{0}", ratio);
              bfp = new BackwardsFatigueParameters(CurrentCase.GeometryData, ViewModel, ratio);
              // Keeps going while either final dimension is more than 0.1% off the target, for at
              // most 10 passes; e.g. target a 10 and final a 10.02 gives |1 - 1.002| = 0.002, so
              // another pass runs.
              while ((Math.Abs(1 - bfp.a.FinalCalculated / currentFlaw.a) > .001 ||
                      Math.Abs(1 - bfp.c.FinalCalculated / currentFlaw.c) > .001) && passes < 10)
              {
                _logger.DebugFormat("trying a\t{0:G9}\tc\t{1:G9}\tp\t{2:G9}", bfp.a.Current, bfp.c.Current, bfp.p.Current);
                _logger.DebugFormat("pass {0} ", passes);
                passes++;
                // Example: 4 ratios, i = 1, passes = 5 gives ceil(100 * 1.5 / 4) = 38%.
                OnProgressUpdate(Math.Ceiling(100 * ((i + (passes / 10d)) / ratios.Length)), string.Empty);
                RunSolverToFindFinalFlawApproximation(currentFlaw, bfp);
                _logger.DebugFormat("final a\t{0:G9}\tc\t{1:G9}\tp\t{2:G9}", bfp.a.FinalCalculated, bfp.c.FinalCalculated, bfp.p.FinalCalculated);
              }
            }
            catch (SolverValidationException exception)
            {
              // A validation failure ends this ratio's search. The error texts are joined into the
              // terminating condition of the result at index 0, which is created empty if nothing
              // is reported. The exception is not rethrown, so AddResult still records the ratio.
              _logger.InfoFormat("Backward Fatigue solver terminated at i = {0}", exception, 0);
              StringBuilder sb = new StringBuilder();
              foreach (ErrorMessage em in exception.Errors)
                sb.AppendLine(ErrorList.Debug(em)).AppendLine();
              CurrentCase.ReportedFatigueIndex = 0;
              if (CurrentCase.ReportedFatigueResult == null)
                CurrentCase.FatigueResults.Add(0, new FatigueResult());
              CurrentCase.ReportedFatigueResult.TerminatingCondition = sb.ToString();
            }
            catch (SolverCancelledException ex)
            {
              // Cancellation is recorded the same way with zero blocks and is not rethrown, so
              // AddResult and the loops still run afterwards.
              _logger.Info("Calculation cancelled by user", ex);
              CurrentCase.ReportedFatigueIndex = 0;
              if (CurrentCase.ReportedFatigueResult == null)
                CurrentCase.FatigueResults.Add(0, new FatigueResult());
              CurrentCase.ReportedFatigueResult.BlocksDone = 0;
              CurrentCase.ReportedFatigueResult.TerminatingCondition = "Solver cancelled, clearing results";
              CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", "Calculation cancelled by user"));
            }
            finally
            {
              //put back the original flaw size
              CurrentCase.GeometryData = currentFlaw.Clone();
              // Restoring here, before AddResult, means the final forward run starts from a fresh
              // copy of the original geometry and stresses.
              CurrentCase.PrimaryStresses = currentPrimaryStresses.Clone();
            }

            OnProgressUpdate(Math.Ceiling((i + 1) / (double)ratios.Length * 100), string.Empty);
            // Each ratio, at each SIF location, adds exactly one result, so the keys stay
            // sequential.
            i = AddResult(currentFlaw, bfp, ratio, i);
            _logger.DebugFormat("Calculate complete in {0} passes", passes);
          }
        }
      }
      finally
      {
        //put back the original flaw size
        CurrentCase.GeometryData = currentFlaw.Clone();
        // This also runs if an exception other than the two caught above escapes. Clones are
        // handed over so the snapshots themselves never become the case's live data.
        CurrentCase.PrimaryStresses = currentPrimaryStresses.Clone();
      }
    }

    #endregion

    /// <summary>
    /// Runs up to 100 forward fatigue calculations. Before each one, the trial flaw in bfp is
    /// written into CurrentCase. After it, the reported fatigue result is read back into bfp, and
    /// the loop stops early once bfp reports convergence on the target flaw. Unless bfp says to
    /// terminate, a and c are then cut by a third of their current values to seed the next outer
    /// pass, and p is realigned.
    /// </summary>
    private void RunSolverToFindFinalFlawApproximation(FlawData _finalFlaw, BackwardsFatigueParameters bfp)
    {
      int j;
      // bfp needs the case's block count to compare against the blocks the forward solve
      // completes.
      bfp.TargetBlocks = CurrentCase.CyclicStressSettings.Blocks;
      // Find the stepsize
      for (j = 0; j < 100; j++)
      {
        // Checked before every forward run; Calculate catches the exception.
        if (CancelCalculation)
          throw new SolverCancelledException();

        FatigueSolver solver = new FatigueSolver(CurrentCase);
        bfp.SetCurrentFlawValues(CurrentCase.GeometryData, ViewModel);
        solver.Calculate();
        // Reads whichever fatigue result the forward solver marked as reported.
        bfp.SetFinalFlawValues(CurrentCase.FatigueResults[CurrentCase.ReportedFatigueIndex]);
        _logger.TraceFormat("{0:G9}\t{1:G9}\t{2:G9}\t{3:G9}\t{4:G9}\t{5}",
          bfp.a.Current, bfp.c.Current, bfp.a.FinalCalculated, bfp.c.FinalCalculated, bfp.a.Step, bfp.c.Step);

        if (bfp.ConvergedOn(_finalFlaw))
          break;
      }

      if (bfp.TerminateSolver())
        return;

      // Reset current now the step length is determined
      //minimum Step length is 33% of flaw length
      if (ViewModel.UsesA)
      {
        // Example: a.Current 6 gives Step 2 and a new Current of 4.
        bfp.a.Step = (bfp.a.Current) / 3;
        bfp.a.Current -= bfp.a.Step;
      }
      if (ViewModel.UsesC)
      {
        bfp.c.Step = (bfp.c.Current) / 3;
        bfp.c.Current -= bfp.c.Step;
      }
      if (ViewModel.UsesP)
      {
        // p has to be set to the value that is normal offset from a
        bfp.p.Current = _finalFlaw.a + _finalFlaw.p - bfp.a.Current;
      }
    }



    /// <summary>
    /// Stores the result for one ratio at key idx and returns idx + 1. Only the dimensions the flaw
    /// uses are filled. The forward solve is rerun on the initial flaw so its full fatigue results
    /// can be copied in. Error text comes either from Errors[0], when nothing was reported, or from
    /// the terminating condition plus a convergence warning.
    /// </summary>
    private int AddResult(FlawData _finalFlaw, BackwardsFatigueParameters bfp, double ratio, int idx)
    {
      BackwardsFatigueResult bckResult = new BackwardsFatigueResult();

      FatigueSolver solver = new FatigueSolver(CurrentCase);
      if (ViewModel.UsesA)
      {
        bckResult.aInitial = bfp.a.Current;
        bckResult.aFinal = bfp.a.FinalCalculated;
        // Percent error against the target; e.g. target a 10 and final 9.85 gives 1.5.
        bckResult.aDifference = 100 * Math.Abs(1 - bfp.a.FinalCalculated / _finalFlaw.a);
      }
      if (ViewModel.UsesC)
      {
        bckResult.cInitial = bfp.c.Current;
        bckResult.cFinal = bfp.c.FinalCalculated;
        bckResult.cDifference = 100 * Math.Abs(1 - bfp.c.FinalCalculated / _finalFlaw.c);
      }
      if (ViewModel.UsesP)
      {
        bckResult.pInitial = bfp.p.Current;
        bckResult.pFinal = bfp.p.FinalCalculated;
        bckResult.pDifference = 100 * Math.Abs(1 - bfp.p.FinalCalculated / _finalFlaw.p);
      }
      if (ViewModel.UsesA && ViewModel.UsesC)
      {
        bckResult.initialRatio = ratio;
      }
      bckResult.Blocks = bfp.BlocksDone;
      bfp.SetCurrentFlawValues(CurrentCase.GeometryData, ViewModel);
      //we do not care about fracture mechanics here so don't throw an error if we have one
      try
      {
        solver.Calculate();
      }
      catch
      {
      }
      // copy fatigue results into struct

      // ReSharper disable RedundantAssignment
      bckResult.FatigueResults = new SerializableDictionary<int, FatigueResult>();
      foreach (var kvp in CurrentCase.FatigueResults)
      {
        // Values are cloned so later forward runs that reuse CurrentCase.FatigueResults do not
        // alter this stored record.
        bckResult.FatigueResults.Add(kvp.Key, kvp.Value.Clone());
      }
      // ReSharper restore RedundantAssignment
      if (CurrentCase.ReportedFatigueResult == null)
      {
        bckResult.FatigueResults.Add(0, new FatigueResult());
        foreach (ErrorMessage er in CurrentCase.Errors[0])
        {
          // ReSharper disable RedundantAssignment
          bckResult.ErrorCondition = string.Format("{0}{1}{2}", bckResult.ErrorCondition, Environment.NewLine, er.ErrorStr).Trim();
          // ReSharper restore RedundantAssignment
        }
      }
      else
      {
        bckResult.ErrorCondition = CurrentCase.ReportedFatigueResult.TerminatingCondition;
        // The warning threshold is 1%, looser than the 0.1% loop tolerance, because the loop can
        // also stop after 10 passes. A 1.5% miss in a or c adds the message.
        if ((bckResult.aDifference > 1) || (bckResult.cDifference > 1))
        {
          const string errorStr = "Calculation has not converged sufficiently, try again with a different ratio";
          if (string.IsNullOrEmpty(bckResult.ErrorCondition))
            bckResult.ErrorCondition = errorStr;
          else
            bckResult.ErrorCondition = string.Format("{0}{1}{2}", bckResult.ErrorCondition, Environment.NewLine, errorStr);
        }
      }
      CurrentCase.BackwardsFatigueResults.Add(idx, bckResult);
      _logger.DebugFormat("Result tolerances \ta\t{0}%\tc\t{1}%", bckResult.aDifference, bckResult.cDifference);

      return idx + 1;
    }

    private void ClearExistingResults()
    {
      CurrentCase.Errors.Clear();
      // clear old fatigue results leaving in in a consistent state
      CurrentCase.FatigueResults.Clear();
      CurrentCase.MultipleFatigueResults.Clear();
      CurrentCase.ReportedFatigueIndices.Clear();
      CurrentCase.BackwardsFatigueResults.Clear();
    }


    #region Public static methods

    /// <summary>
    /// Builds evenly spaced a/c ratios from minimum to maximum inclusive. A zero or inverted range
    /// gives {0.0}; equal bounds give that single value; fewer than 2 steps is raised to 2, giving
    /// {min, max}.
    /// </summary>
    public static double[] CalculateRatios(VELVETRO.CYVAVIO.DataModel.SolverSettings.BackwardsFatigueSolverSettings backwardsFatigueSettings)
    {
      int numberOfPoints = backwardsFatigueSettings.NumberOfSteps;
      double aOverCMax = backwardsFatigueSettings.Maximum_aoverc_Ratio;
      double aOverCMin = backwardsFatigueSettings.Minimum_aoverc_Ratio;
      if (aOverCMax == 0.0 || aOverCMin == 0.0 || aOverCMax < aOverCMin)
      {
        // default is to use the current geometry values which are passed in the first element of the array
        return new[] { 0.0 };
      }

      if (aOverCMax == aOverCMin)
      {
        // very quick!
        return new[] { aOverCMax };
      }

      if (numberOfPoints < 2)
      {
        numberOfPoints = 2;
      }

      double[] ratios = new double[numberOfPoints];
      // Example: min 0.2, max 1.0, 5 steps gives delta 0.2 and ratios 0.2, 0.4, 0.6, 0.8, 1.0.
      double delta = (aOverCMax - aOverCMin) / (numberOfPoints - 1);
      for (int i = 0; i < numberOfPoints; i++)
      {
        ratios[i] = (i * delta) + aOverCMin;
      }

      return ratios;
    }
    #endregion
  }
}

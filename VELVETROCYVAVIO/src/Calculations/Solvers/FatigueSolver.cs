/*
 * Grows a flaw's a, c and p dimensions increment by increment from the cyclic stress data, by
 * Paris growth or the ASMEBPV_32904 algorithm, and stores a FatigueResult per increment. Calculate
 * snapshots geometry and primary stresses and builds the SIF, stress and growth objects. It then
 * runs one of the two iterative solvers for each SIF location and restores the snapshots
 * afterwards. Each step loads a data point into PrimaryStress, recalculates SIF, grows the
 * geometry and saves results. It may also pass the new geometry to a KnownFlawSolver, whose
 * unacceptable result ends the run through SolverValidationException.
 */
using Common.Logging;
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.FactoryBuilder.FAD;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    public class FatigueSolver : BaseSolver, ICalculation
    {
        private readonly ILog _logger = LogManager.GetLogger("FatigueSolver");

        public FatigueSolver(AssessmentCase currentCase) : base(currentCase) { }


        /// <summary>
        /// Null unless FractureCheckEnabled; SetupFractureCheck replaces it at the start of every
        /// Calculate.
        /// </summary>
        public KnownFlawSolver FractureSolver { get; set; }
        /// <summary>Calculate the case asynchronously</summary>
        public override void Calculate()
        {
            // Errors and single-location results are cleared before the license check, while the
            // multi-location results and indices are cleared only once it passes.
            CurrentCase.Errors.Clear();
            CurrentCase.FatigueResults.Clear();

            if (!PreCheckLicense())
                return;

            CurrentCase.MultipleFatigueResults.Clear();
            CurrentCase.ReportedFatigueIndices.Clear();
            // Growth writes straight into CurrentCase.GeometryData and each data point overwrites
            // the primary stresses, so these clones are restored in finally after every location
            // and each location starts from the same flaw and loads.
            var geometryData = CurrentCase.GeometryData.Clone();
            var primaryStresses = CurrentCase.PrimaryStresses.Clone();

            SetupFatigueProperties();
            SetupFractureCheck(primaryStresses);

            // Worked case with Blocks 10 and Increments 20: by default one round of 20 increments
            // of 0.5 blocks runs; with BlockIndependent, 10 rounds of 20 increments of 0.05 blocks
            // run.
            var blocksForIteration = 1.0; // Set based on blend of fatigue / fracture check
            var fatigueStepSize = CyclicStress.Blocks;
            if(CyclicStress.FatigueSolverAlgorithm == Types.FatigueSolverAlgorithm.BlockIndependent)
            {
                blocksForIteration = CyclicStress.Blocks;
                fatigueStepSize = 1.0;
            }
            var stepSize = fatigueStepSize / CyclicStress.Increments;
            var nLocations = 1;
            if (ViewModel.MultipleSIFLocations)
                nLocations = SIF.SIFLocations.Length;
            // Total increments over all locations, used as the progress denominator, e.g. 2
            // locations × 1 round × 20 increments = 40.
            var cnt = (int)(nLocations * blocksForIteration * CyclicStress.Increments);

            var canceled = false;
            for (int location = 0; location < nLocations; location++)
            {
                // Starts at 1 because key 0 holds the result saved before any growth; the solvers
                // advance it after each saved increment.
                var incrementsDone = 1;
                if (CancelCalculation)
                    break;
                if (nLocations > 1)
                {
                    // Rebuilt before switching so each location gets a fresh SIF, PrimaryStress
                    // and cloned settings.
                    SetupFatigueProperties();
                    SIF.SwitchSIFLocation(location);
                }
                try
                {
                    if(CyclicStress.FatigueSolverAlgorithm != Types.FatigueSolverAlgorithm.ASMEBPV_32904)
                        canceled = StandardIterativeSolver(blocksForIteration, stepSize, location, nLocations, cnt, ref incrementsDone);
                    else
                        canceled = ASMEPV_32904Solver(blocksForIteration, stepSize, location, nLocations, cnt, ref incrementsDone);
                }
                catch (SolverValidationException ex)
                {
                    _logger.Info(ex.Errors.GetUniqueErrors().ForReportingError().Trim());
                    // For display purposes of select the first increment, block 0.
                    if (incrementsDone == 1 && CurrentCase.FatigueResults.Count == 1)
                        incrementsDone = 0;
                    // Worked case: a failure with incrementsDone 5 gives BlocksDone 5 × stepSize
                    // and index 4, and the decrement leaves 4, which finally writes again. With
                    // only the initial result stored, incrementsDone 1 becomes 0 and stays 0 after
                    // Math.Max.
                    CurrentCase.ReportedFatigueIndex = incrementsDone;
                    // With no result to attach the errors to, the exception leaves Calculate,
                    // though finally still restores the snapshots.
                    if (CurrentCase.ReportedFatigueResult == null)
                        throw;
                    CurrentCase.ReportedFatigueResult.IntermediateValues.AddErrors(ex.Errors);
                    CurrentCase.ReportedFatigueResult.TerminatingCondition = ex.Errors.DebugWarning();
                    CurrentCase.ReportedFatigueResult.BlocksDone = incrementsDone * stepSize;
                    CurrentCase.ReportedFatigueIndex = Math.Max(0, incrementsDone - 1);
                    CurrentCase.ReportedFatigueResult.TerminatingCondition = ex.Errors.DebugWarning();
                    // Slight correction for properly displaying the successfully completed block
                    incrementsDone--;
                    incrementsDone = Math.Max(0, incrementsDone);
                }
                catch (SolverCancelledException ex)
                {
                    _logger.Info(string.Format("Calculation cancelled by user"), ex);
                    // For display purposes set the index to the start.
                    CurrentCase.ReportedFatigueIndex = 0;
                    CurrentCase.ReportedFatigueResult.BlocksDone = 0;
                    CurrentCase.ReportedFatigueResult.TerminatingCondition = "Solver cancelled, clearing results";
                    CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", "Calculation cancelled by user", 0));
                    // A cancelled location stores no multi-location entry in finally, and the next
                    // loop pass breaks on CancelCalculation.
                    canceled = true;
                }
                finally
                {
                    if (!canceled)
                    {
                        CurrentCase.ReportedFatigueIndex = incrementsDone;
                        // Each location's per-increment results are deep-copied into
                        // MultipleFatigueResults under the SIF's location key, and FatigueResults
                        // is emptied so the next location can reuse keys 0, 1, 2 and so on. The
                        // location's reported index is kept alongside.
                        if (nLocations > 1)
                        {
                            var fResults = new SerializableDictionary<int, FatigueResult>();
                            foreach (var k in CurrentCase.FatigueResults.Keys)
                            {
                                fResults.Add(k, CurrentCase.FatigueResults[k].Clone());
                            }
                            CurrentCase.MultipleFatigueResults.Add(SIF.SIFLocation, fResults);
                            CurrentCase.FatigueResults.Clear();
                            CurrentCase.ReportedFatigueIndices.Add(SIF.SIFLocation, CurrentCase.ReportedFatigueIndex);
                        }
                    }
                    CurrentCase.GeometryData = geometryData.Clone();
                    CurrentCase.PrimaryStresses = primaryStresses.Clone();
                }
            }
        }

        /// <summary>
        /// Runs blocksForIteration rounds of CyclicStress.Increments increments, each applying
        /// every cyclic stress data point for stepSize blocks. Cancellation and failed checks leave
        /// by exception, with incrementsDone holding the key of the next increment for Calculate's
        /// handlers.
        /// </summary>
        private bool StandardIterativeSolver(double blocksForIteration, double stepSize, int location, int nLocations, double cnt, ref int incrementsDone)
        {
            var canceled = false;

            var errorList = CheckValues();
            if (errorList != null && errorList.Count > 0)
                throw new SolverValidationException("Error in setup", errorList);

            // Use Max load for initial SIF Solution
            if (CyclicStress.CyclicStressData.Count == 0)
                throw new SolverValidationException("Error in setup", errorList);

            // The last data point sets the loads for the first SIF solution, which is saved at key
            // 0 with BlocksDone 0 and checked for fracture before any growth.
            SetupPrimaryStresses(CyclicStress.CyclicStressData[CyclicStress.CyclicStressData.Count - 1]);
            SIF.Calculate();
            SaveResults(0.0, 0, 0);
            FractureCheckOkToContinue(0);
            var pg = new ParisGrowth(CrackGrowth);
            var bContinue = false;
            for (int drRounds = 0; drRounds < blocksForIteration; drRounds++)
            {
                double rounds = CyclicStress.Increments;
                // A fractional final round runs only its share of increments, e.g.
                // blocksForIteration 2.5 with 20 increments gives 10 in round 2.
                if (blocksForIteration < drRounds + 1)
                    rounds = (blocksForIteration - drRounds) * rounds;
                for (int fatigueLifeIncrement = 1; fatigueLifeIncrement <= rounds; fatigueLifeIncrement++)
                {
                    if (CancelCalculation)
                        throw new SolverCancelledException();
                    // Example: 2 locations, 20 increments, one round, cnt 40; location 1 at
                    // increment 10 gives 50 + 10 / 40 × 100 = 75.
                    var progress = (location * (100.0 / nLocations)) + ((drRounds * CyclicStress.Increments + fatigueLifeIncrement) / cnt) * 100.0;
                    // Updates are raised only when the percentage is exactly an even number.
                    if (progress % 2 == 0)
                        OnProgressUpdate(progress, string.Empty);
                    // False means no data point gave a positive rate during this increment.
                    bContinue = FatigueCrackGrowth(stepSize, pg);
                    // Results are keyed by incrementsDone across all rounds, which also sets the
                    // BlocksDone stored with them.
                    SaveResults(stepSize, incrementsDone, incrementsDone);
                    // The fracture check reads key incrementsDone, which SaveResults has just
                    // written.
                    if (DoFractureCheck(progress))
                        FractureCheckOkToContinue(incrementsDone);
                    errorList = CheckValues();
                    if (errorList != null && errorList.Count > 0)
                        throw new SolverValidationException("Error in setup", errorList);
                    incrementsDone++;
                    if (!bContinue)
                        break;
                }
            }
            // After the loop incrementsDone is one past the last saved key, so this closing entry
            // repeats the final geometry with the last increment's BlocksDone, e.g. 20 increments
            // of 0.5 give key 21 with BlocksDone 10.
            CurrentCase.FatigueResults.Add(incrementsDone, new DataModel.Results.FatigueResult{
                a = CurrentCase.GeometryData.a,
                c = CurrentCase.GeometryData.c,
                p = CurrentCase.GeometryData.p,
                BlocksDone = stepSize * (incrementsDone - 1)
            });
            FractureCheckOkToContinue(incrementsDone);
            // When the last increment grew nothing, life is reported as unbounded: the index moves
            // to the closing entry and BlocksDone becomes positive infinity.
            if (!bContinue)
            {
                CurrentCase.ReportedFatigueIndex = incrementsDone;
                CurrentCase.ReportedFatigueResult.TerminatingCondition = "No Damaging cycles, fatigue life exceeds number of blocks";
                CurrentCase.ReportedFatigueResult.BlocksDone = double.PositiveInfinity;
            }
            return canceled;
        }

        /// <summary>Log Errors / Warning based on errors to the CurrentCase.</summary>
        public override ErrorList CheckValues(AssessmentCase currentCase)
        {
            var retVal = new ErrorList();
            if (!currentCase.Errors.ContainsKey(0))
                currentCase.Errors.Add(0, retVal);
            var objectsToCheck = new List<ICalculation>();
            objectsToCheck.Add((ICalculation)SIF);
            foreach (var item in objectsToCheck)
            {
                if (item == null)
                {
                    retVal.AddUniqueError(new ErrorMessage("MissingObject", "", 0));
                    continue;
                }

                foreach (var err in item.CheckValues(currentCase))
                    retVal.AddUniqueError(err);
            }
            return retVal;
        }

        /// <summary>
        /// FractureAndFatigueSolver overrides this to true; with false, SetupFractureCheck leaves
        /// FractureSolver null and FractureCheckOkToContinue returns at once.
        /// </summary>
        protected virtual bool FractureCheckEnabled { get { return false; } }
        /// <summary>
        /// With no solver settings or a zero FractureCheckPercentage every increment is checked;
        /// otherwise progress must be an exact multiple of percentage × 100, e.g. 0.25 checks at
        /// 25, 50, 75 and 100.
        /// </summary>
        private bool DoFractureCheck(double pct)
        {
            if (AssessmentCase.SolverSettings == null)
                return true;
            if (AssessmentCase.SolverSettings.FractureCheckPercentage == 0)
                return true;
            if ((pct % (AssessmentCase.SolverSettings.FractureCheckPercentage * 100.0)) == 0)
                return true;
            return false;
        }
        /// <summary>
        /// Applies one Paris-growth increment. For each data point it loads the stress ranges,
        /// recalculates SIF and applies rate × Cycles × stepSize: added to a and c and subtracted
        /// from p, for each dimension the view model uses. Returns true if any rate was positive; a
        /// SIF error stops the pass with growth applied so far kept.
        /// </summary>
        private bool FatigueCrackGrowth(double stepSize, ParisGrowth _pg)
        {
            var bContinue = false;
            var bSkipFracture = true;
            var lastDPm = double.MinValue;
            var lastDPb = double.MinValue;
            foreach (var cyclicStressDataPoint in CyclicStress.CyclicStressData)
            {
                // Points with zero membrane and bending ranges are skipped without a SIF
                // calculation.
                if (cyclicStressDataPoint.DPm == 0 && cyclicStressDataPoint.DPb == 0)
                    continue;

                // After a processed point gives a zero total rate, any later point with both DPm
                // and DPb below it is skipped; a nonzero rate lifts this again.
                if (!bSkipFracture && cyclicStressDataPoint.DPm < lastDPm && cyclicStressDataPoint.DPb < lastDPb)
                    continue;
                SetupPrimaryStresses(cyclicStressDataPoint);
                // E.g. 1000 cycles per block with stepSize 0.5 applies 500 cycles at this point's
                // rate.
                var deltaCycles = cyclicStressDataPoint.Cycles * stepSize;
                SIF.Calculate();
                var dadN = 0.0;
                if (SIF.Results.HasErrors)
                    break;
                if (ViewModel.UsesA)
                {
                    var da = _pg.ParisCrackGrowth(SIF.Results.dResults["KIa"]);
                    dadN += da;
                    CurrentCase.GeometryData.a += (deltaCycles * da);
                    if (da > 0)
                        bContinue = true;
                }
                if (ViewModel.UsesC)
                {
                    var dc = _pg.ParisCrackGrowth(SIF.Results.dResults["KIc"]);
                    dadN += dc;
                    CurrentCase.GeometryData.c += (deltaCycles * dc);
                    if (dc > 0)
                        bContinue = true;
                }
                if (ViewModel.UsesP)
                {
                    var dp = _pg.ParisCrackGrowth(SIF.Results.dResults["KIa"]);
                    dadN += dp;
                    CurrentCase.GeometryData.p -= (deltaCycles * dp);
                    if (dp > 0)
                        bContinue = true;
                }
                lastDPm = cyclicStressDataPoint.DPm;
                lastDPb = cyclicStressDataPoint.DPb;
                if (dadN == 0)
                    bSkipFracture = false;
                else
                    bSkipFracture = true;
            }
            return bContinue;
        }

        /// <summary>
        /// Builds the fracture solver on a clone of the case so its runs leave the fatigue case
        /// untouched. It gets the primary stresses snapshotted before cyclic data overwrote them
        /// and an empty FractureResults.
        /// </summary>
        private void SetupFractureCheck(DataModel.Stresses.Primary.PrimaryStressContainer _ps)
        {
            //Fracture Setup
            if (!FractureCheckEnabled)
            {
                FractureSolver = null;
                return;
            }
            FractureSolver = new KnownFlawSolver(CurrentCase.Clone());
            FractureSolver.SetupFractureProperties();
            FractureSolver.CurrentCase.PrimaryStresses = _ps.Clone();
            FractureSolver.CurrentCase.FractureResults = new SerializableDictionary<int, FractureResult>();
        }

        /// <summary>
        /// Copies the current a, c and p into the fracture case, runs it and stores clones of its
        /// results on FatigueResults[idx], so an entry at idx must already exist. If every result
        /// is AboveLine, or there are none, a warning-level SolverValidationException ends the run;
        /// Calculate shows it as the terminating condition.
        /// </summary>
        private void FractureCheckOkToContinue(int idx)
        {
            if (!FractureCheckEnabled)
                return;
            FractureSolver.CurrentCase.GeometryData.a = CurrentCase.GeometryData.a;
            FractureSolver.CurrentCase.GeometryData.c = CurrentCase.GeometryData.c;
            FractureSolver.CurrentCase.GeometryData.p = CurrentCase.GeometryData.p;
            FractureSolver.Calculate();
            CurrentCase.FatigueResults[idx].FractureResults = new SerializableDictionary<int, FractureResult>();
            var fadResult = FADResult.AboveLine;
            foreach (var res in FractureSolver.CurrentCase.FractureResults)
            {
                if (res.Value.Result == FADResult.OnLine || res.Value.Result == FADResult.BelowLine)
                    fadResult = res.Value.Result;
                CurrentCase.FatigueResults[idx].FractureResults.Add(res.Key, res.Value.Clone());
            }
            if (fadResult == FADResult.AboveLine)
            {
                var errors = new ErrorList
                {
                    new ErrorMessage("Fracture", "Fracture solver becomes un-acceptable", 0, ErrorLevel.Warning)
                };
                throw new SolverValidationException("Fatigue solver terminated by fracture check", errors);
            }
        }

        /// <summary>
        /// Records the latest SIF results and the geometry under key i with BlocksDone = stepSize ×
        /// incrementsDone. Paris rates are added only outside ASMEBPV_32904, whose growth step has
        /// already placed its rates in SIF.Results.
        /// </summary>
        private void SaveResults(double stepSize, int incrementsDone, int i)
        {
            var results = new Result();
            var pg = new ParisGrowth(CrackGrowth);
            results.AddResults(SIF.Results);
            if (SIF.Results.Errors.Count == 0 && CyclicStress.FatigueSolverAlgorithm != Types.FatigueSolverAlgorithm.ASMEBPV_32904)
            {
                if (ViewModel.UsesA)
                    results.AddResult("da/dN", pg.ParisCrackGrowth(SIF.Results.dResults["KIa"]));
                if (ViewModel.UsesC)
                    results.AddResult("dc/dN", pg.ParisCrackGrowth(SIF.Results.dResults["KIc"]));
                if (ViewModel.UsesP)
                    results.AddResult("dp/dN", pg.ParisCrackGrowth(SIF.Results.dResults["KIp"]));
            }

            CurrentCase.FatigueResults.Add(i, new VELVETRO.CYVAVIO.DataModel.Results.FatigueResult{
                 a = CurrentCase.GeometryData.a,
                 c = CurrentCase.GeometryData.c,
                 p = CurrentCase.GeometryData.p,
                 IntermediateValues = results,
                 BlocksDone = stepSize * incrementsDone
             });
        }

        /// <summary>
        /// maxStresses selects DPmMax and DPbMax for the upper stress of an ASMEBPV_32904 cycle. In
        /// split mode membrane goes to Pma with Pmb and Pmp zeroed and bending to Pbl. SIF was
        /// built on this PrimaryStress object, and each call here precedes a SIF.Calculate.
        /// </summary>
        private void SetupPrimaryStresses(Types.CyclicStressDataPoint cyclicStressDataPoint, bool maxStresses = false)
        {
            var dPm = maxStresses ? cyclicStressDataPoint.DPmMax : cyclicStressDataPoint.DPm;
            var dPb = maxStresses ? cyclicStressDataPoint.DPbMax : cyclicStressDataPoint.DPb;
            if (ViewModel.UseSplitPrimaryStresses)
            {
                PrimaryStress.PrimaryStresses.Pma = dPm;
                PrimaryStress.PrimaryStresses.Pmb = 0;
                PrimaryStress.PrimaryStresses.Pmp = 0;
                PrimaryStress.PrimaryStresses.Pbl = dPb;
            }
            else
            {
                PrimaryStress.PrimaryStresses.Pm = dPm;
                PrimaryStress.PrimaryStresses.Pb = dPb;
            }

            PrimaryStress.PrimaryStresses.Ktm = CurrentCase.CyclicStressSettings.Ktm;
            PrimaryStress.PrimaryStresses.Ktb = CurrentCase.CyclicStressSettings.Ktb;

        }
        /// <summary>
        /// PrimaryStress must exist before SIFFactory receives it. CyclicStress and CrackGrowth are
        /// clones, so the solver's use leaves the case settings unchanged. A null SIF is only
        /// logged here; CheckValues reports it as MissingObject.
        /// </summary>
        private void SetupFatigueProperties()
        {
            PrimaryStress = new PrimaryStress(CurrentCase);
            PrimaryStress.PrimaryStresses.PrimaryStressType = Types.PrimaryStressType.linear;
            FAD = (ICalculation)FADFactory.Create(CurrentCase);
            ViewModel = GeometryFactory.ViewModelFactory(CurrentCase);
            SIF = SIFFactory.SIFSolution(CurrentCase, PrimaryStress);
            if (SIF != null)
                SIF.CalculationSolver = Types.CalculationType.Fatigue;
            CyclicStress = CurrentCase.CyclicStressSettings.Clone();
            CrackGrowth = CurrentCase.FatigueCrackGrowthSettings.Clone();
            if (SIF == null)
            {
                _logger.DebugFormat("SIF Not implemented {0} {1}",
                    CurrentCase.Geometry.Section,
                    CurrentCase.Geometry.Flaw);
            }
        }

        /// <summary>
        /// Steps like StandardIterativeSolver, but each data point is solved at both minimum and
        /// maximum stress and growth uses the ASMEBPV_32904 rate. Results are keyed by
        /// fatigueLifeIncrement plus the completed rounds × rounds.
        /// </summary>
        private bool ASMEPV_32904Solver(double blocksForIteration,
                                        double stepSize,
                                        int location,
                                        int nLocations,
                                        double cnt,
                                        ref int incrementsDone)
        {
            var canceled = false;

            var errorList = CheckValues();
            if (errorList != null && errorList.Count > 0)
                throw new SolverValidationException("Error in setup", errorList);

            // Use Max load for initial SIF Solution
            if (CyclicStress.CyclicStressData.Count == 0)
                throw new SolverValidationException("Error in setup", errorList);

            ASMEPV_32904SIFCalculation(CyclicStress.CyclicStressData[CyclicStress.CyclicStressData.Count - 1]);

            SaveResults(0.0, 0, 0);
            FractureCheckOkToContinue(0);
            var pg = new ParisGrowth(CrackGrowth);
            var bContinue = false;
            for (int drRounds = 0; drRounds < blocksForIteration; drRounds++)
            {
                double rounds = CyclicStress.Increments;
                if (blocksForIteration < drRounds + 1)
                    rounds = blocksForIteration * rounds;
                for (int fatigueLifeIncrement = 1; fatigueLifeIncrement <= rounds; fatigueLifeIncrement++)
                {
                    if (CancelCalculation)
                        throw new SolverCancelledException();
                    var progress = (location * (100.0 / nLocations)) + ((drRounds * rounds + fatigueLifeIncrement) / cnt) * 100.0;
                    // On this path progress is reported on every increment.
                    OnProgressUpdate(progress, string.Empty);
                    bContinue = ASMEPV_32904FatigueCrackGrowth(stepSize, pg);
                    SaveResults(stepSize, incrementsDone, fatigueLifeIncrement + (int)(drRounds * rounds));
                    if (DoFractureCheck(progress))
                        FractureCheckOkToContinue(incrementsDone);
                    errorList = CheckValues();
                    if (errorList != null && errorList.Count > 0)
                        throw new SolverValidationException("Error in setup", errorList);
                    incrementsDone++;
                    if (!bContinue)
                        break;
                }
            }
            CurrentCase.FatigueResults.Add(incrementsDone, new VELVETRO.CYVAVIO.DataModel.Results.FatigueResult
            {
                a = CurrentCase.GeometryData.a,
                c = CurrentCase.GeometryData.c,
                p = CurrentCase.GeometryData.p,
                BlocksDone = stepSize * (incrementsDone - 1)
            });
            FractureCheckOkToContinue(incrementsDone);
            if (!bContinue)
            {
                CurrentCase.ReportedFatigueIndex = incrementsDone;
                CurrentCase.ReportedFatigueResult.TerminatingCondition = "No Damaging cycles, fatigue life exceeds number of blocks";
                CurrentCase.ReportedFatigueResult.BlocksDone = double.PositiveInfinity;
            }
            return canceled;
        }
        /// <summary>
        /// Solves SIF at DPm/DPb and at DPmMax/DPbMax, then rebuilds SIF.Results from both sets,
        /// suffixed σmin and σmax. For every Yσ and KI key it adds the range max − min, e.g. KIa
        /// σmax 30 and σmin 10 give KIa 20. Zero rates are added so the initial result saved at key
        /// 0 carries them.
        /// </summary>
        private void ASMEPV_32904SIFCalculation(VELVETRO.CYVAVIO.Types.CyclicStressDataPoint cyclicStressDataPoint)
        {
            // Use Max load for initial SIF Solution
            SetupPrimaryStresses(cyclicStressDataPoint);
            SIF.Calculate();
            var tempResultsMin = SIF.Results.Clone();
            SetupPrimaryStresses(cyclicStressDataPoint, true);
            SIF.Calculate();
            var tempResultsMax = SIF.Results.Clone();

            // Combine results to a single set
            SIF.Results.dResults.Clear();
            foreach (var item in tempResultsMin.dResults)
                SIF.Results.dResults.Add($"{item.Key} σmin", item.Value);
            foreach (var item in tempResultsMax.dResults)
                SIF.Results.dResults.Add($"{item.Key} σmax", item.Value);
            foreach (var item in tempResultsMax.dResults)
            {
                if (item.Key.StartsWith($"Yσ") || item.Key.StartsWith($"KI"))
                    SIF.Results.dResults.Add(item.Key, SIF.Results.dResults[$"{item.Key} σmax"] - SIF.Results.dResults[$"{item.Key} σmin"]);
            }
            if (ViewModel.UsesA)
                SIF.Results.AddResult("da/dN", 0);
            if (ViewModel.UsesC)
                SIF.Results.AddResult("dc/dN", 0);
            if (ViewModel.UsesP)
                SIF.Results.AddResult("dp/dN", 0);
        }
        /// <summary>
        /// Applies one ASMEBPV_32904 increment. For each data point with any nonzero stress it
        /// builds min/max SIF results and derives a rise-time factor and a temperature term. It
        /// then grows a and c and shrinks p by rate × Cycles × stepSize, returning true if any rate
        /// was positive.
        /// </summary>
        private bool ASMEPV_32904FatigueCrackGrowth(double stepSize, ParisGrowth _pg)
        {
            var bContinue = false;
            foreach (var cyclicStressDataPoint in CyclicStress.CyclicStressData)
            {
                if (cyclicStressDataPoint.DPm == 0 && cyclicStressDataPoint.DPb == 0 && cyclicStressDataPoint.DPmMax == 0 && cyclicStressDataPoint.DPbMax == 0)
                    continue;
                var deltaCycles = cyclicStressDataPoint.Cycles * stepSize;
                ASMEPV_32904SIFCalculation(cyclicStressDataPoint);
                if (SIF.Results.HasErrors)
                    break;

                // Rise times below 1 are raised to 1 before the 0.3 power, e.g. 0.5 gives 1 and 10
                // gives about 1.995.
                var tempTime = Math.Pow(Math.Max(cyclicStressDataPoint.RiseTime, 1), 0.3);
                var tempTemp = cyclicStressDataPoint.Temperature + 273.15;    // Input Temperature Kelvin
                // Temperatures below 20 or above 343 throw before this point applies any growth.
                if (cyclicStressDataPoint.Temperature > 343 || cyclicStressDataPoint.Temperature < 20)
                {
                    throw new SolverValidationException("Temperature must be in the range 20 < Temp <= 343C");
                }
                var flatnessOfPeak = 0.0;
                // Below 150 one expression is used, from 150 upward the other, both taking the
                // kelvin value, e.g. 100 gives 373.15.
                if (cyclicStressDataPoint.Temperature < 150)
                {
                    // Weertman steel 1955
                    flatnessOfPeak = 339000 * Math.Exp(-2516 / tempTemp - 0.0301 * tempTemp);
                }
                else
                {
                    // Anderson steel 2005
                    flatnessOfPeak = Math.Exp(-2516 / tempTemp) * 1.0;
                }
                if (ViewModel.UsesA)
                {
                    // rr is the ratio of the σmax to the σmin intensity for this dimension.
                    var rr = SIF.Results.dResults["KIa σmax"] / SIF.Results.dResults["KIa σmin"];
                    var da = _pg.ASMEPV_32904CrackGrowth(SIF.Results.dResults["KIa"], rr, tempTime, flatnessOfPeak);
                    // Storing the rate in SIF.Results lets the following SaveResults copy it.
                    SIF.Results.AddResult("da/dN", da);   // consistency with old style way of storing results.
                    CurrentCase.GeometryData.a += (deltaCycles * da);
                    if (da > 0)
                        bContinue = true;
                }
                if (ViewModel.UsesC)
                {
                    var rr = SIF.Results.dResults["KIc σmax"] / SIF.Results.dResults["KIc σmin"];
                    var dc = _pg.ASMEPV_32904CrackGrowth(SIF.Results.dResults["KIc"], rr, tempTime, flatnessOfPeak);
                    SIF.Results.AddResult("dc/dN", dc);   // consistency with old style way of storing results.
                    CurrentCase.GeometryData.c += (deltaCycles * dc);
                    if (dc > 0)
                        bContinue = true;
                }
                if (ViewModel.UsesP)
                {
                    var rr = SIF.Results.dResults["KIa σmax"] / SIF.Results.dResults["KIa σmin"];
                    var dp = _pg.ASMEPV_32904CrackGrowth(SIF.Results.dResults["KIa"], rr, tempTime, flatnessOfPeak);
                    SIF.Results.AddResult("dp/dN", dp);   // consistency with old style way of storing results.
                    CurrentCase.GeometryData.p -= (deltaCycles * dp);
                    if (dp > 0)
                        bContinue = true;
                }
            }
            return bContinue;
        }
    }
}

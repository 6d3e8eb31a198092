using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Common.Logging;
using MathNet.Numerics.Interpolation;
using ProtoBuf;
using VELVETRO.CYVAVIO.Calculations.Probabilistic;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.FactoryBuilder.FAD;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    /// <summary>
    /// Runs a probabilistic assessment by feeding sampled parameter sets into independent copies of
    /// the current case. Each copy comes from a serialized snapshot and is drawn from a shared
    /// queue by parallel workers.
    /// </summary>
    public class ProbabilisticSolver : BaseSolver, ICalculation
    {
        private DistributionDataSource dds;
        private string[] parameterList;
        public ProbabilisticSolver(AssessmentCase currentCase)
            : base(currentCase)
        {
        }
        private byte[] _fileStream;
        private static readonly ILog log = LogManager.GetLogger("ProbabilisticSolver");
        /// <summary>
        /// Static, so the non-Monte Carlo override in Calculate changes the batch size for every
        /// later instance in the process as well.
        /// </summary>
        public static int BATCHSIZE = 100000;
        /// <summary>
        /// Performs a probabalistic assessment based on the provided case information.
        /// </summary>
        public override void Calculate()
        {
            Stopwatch monitor = new Stopwatch();
            monitor.Start();
            int passes = 0;
            int failures = 0;
            int errors = 0;
            int totalPasses = 0;
            int totalFailures = 0;
            int totalErrors = 0;
            ConcurrentQueue<AssessmentCase> _dataModelCache = PopulateAssessmentCaseQueue();
            // Called for its side effect of setting dds and parameterList before ParameterList and
            // CanAffectFAD read them. The single sample it returns is discarded.
            GetSamples(1); 
            string[] paramlist = ProbabilisticHelper.ParameterList(dds);
            bool fadAffected = ProbabilisticHelper.CanAffectFAD(dds);

            ConcurrentQueue<ResultSet> resultSetQueue = new ConcurrentQueue<ResultSet>();
            ErrorList sampleErrors = new ErrorList();

            Stopwatch updating = new Stopwatch();
            updating.Start();

            ProbabilisticSettings ps = CurrentCase.ProbabilisticSettings;
            ParallelOptions options = new ParallelOptions { MaxDegreeOfParallelism = ps.Parallelism };

            double maxFADarea = 0.0;
            double minFADarea = double.MaxValue;

            // Consumes one case from the queue to build the reference FAD. Returns null for
            // fatigue cases, and every later FAD step is guarded on that null.
            FADProperties meanFAD = GetMeanFAD(_dataModelCache);
            FADProperties lowerBoundfad = new FADProperties(); 
            FADProperties upperBoundfad = new FADProperties();

            log.InfoFormat("Starting queue size : {0}", _dataModelCache.Count);

            bool exceptionThrown = false;

            if (ps.CalculationMethod != ProbabilisticMethod.MonteCarlo)
                BATCHSIZE = (int)ps.Iterations;

            try
            {
                object lockFAD = new object();
                
                // One batch per pass. With 250000 iterations and a batch of 100000 this runs k =
                // 0, 1, 2, and the last pass is cut to 50000 by the remaining-count check.
                for (int k = 0; k * BATCHSIZE < ps.Iterations; k++)
                {
                    int currentBatchSize = BATCHSIZE;
                    // Remaining iterations, found from the tallies of completed batches. Counters
                    // from the batch in progress are not included.
                    long test = ps.Iterations - (totalPasses + totalFailures + totalErrors);
                    if (test <= BATCHSIZE)
                        currentBatchSize = (int)test;

                    int[] results = new int[currentBatchSize];

                    for (int i = 0; i < currentBatchSize; i++)
                    {
                        // Marks every slot as unvisited. A slot that stays -99 because a worker
                        // returned early is tallied as an error.
                        results[i] = -99;
                    }

                    // Always draws a full BATCHSIZE of samples even when the batch is shorter.
                    // Only the first currentBatchSize rows are used.
                    double[][] samples = GetArrayOfSamples(BATCHSIZE);

                    Parallel.For(0, currentBatchSize, options, (j) =>
                    {
                        try
                        {
                            if (exceptionThrown)
                                return;

                            // A worker that throws after this point leaves -9 in its slot, and
                            // TallyResults counts that as an error.
                            results[j] = -9; //Note that exceptions might allow returning before this value is changed to something else, so can't assume error or count series correctly
                            
                            double[] currentSet = samples[j];
                            
                            if (CancelCalculation && !exceptionThrown)
                            {
                                // The flag stops the other workers at their next check. The throw
                                // leaves only this worker, and it is caught below so the loop
                                // itself finishes.
                                exceptionThrown = true;
                                throw new SolverCancelledException();
                            }

                            Dictionary<string, double> d = new Dictionary<string, double>();
                            for (int i = 0; i < currentSet.Length; i++)
                            {
                                // Relies on the sample columns following the same order as
                                // paramlist, which comes from the SortOrder sort done when
                                // sampling.
                                d.Add(paramlist[i], currentSet[i]);
                            }

                            CaseRunner caseRunner = new CaseRunner();

                            // Obtain a datamodel object from the new Assessment Case class. Need to do this here because the FAD is recalculated.
                            AssessmentCase thCa = null;
                            // Spins until a case is available, because workers can drain the queue
                            // faster than RestockQueue refills it.
                            while (!_dataModelCache.TryDequeue(out thCa))
                                System.Threading.Thread.Sleep(10);
                            CommandSet commandSet = new CommandSet
                            {
                                id = j,
                                ParameterList = d,
                                CurrentAssessment = thCa,
                                FractureCheckInterval = ps.FatigueCheckInterval
                            };

                            // now do the calculation
                            results[j] = caseRunner.Calculate(commandSet);

                            // Copy Errors into results (CntResult)
                            if (commandSet.CurrentAssessment.Errors.Count > 0 && commandSet.CurrentAssessment.Errors[0] != null &&
                                commandSet.CurrentAssessment.Errors[0].Count > 0)
                            {
                                ErrorList errorList = new ErrorList();
                                foreach (ErrorMessage errMsg in commandSet.CurrentAssessment.Errors[0])
                                {
                                    errorList.AddUniqueError(errMsg);
                                    lock (sampleErrors)
                                        sampleErrors.AddUniqueError(errMsg);
                                }
                                commandSet.Results.Errors = errorList.Debug();
                            }

                            // Calculate FAD Green
                            else if (meanFAD != null & fadAffected && commandSet.Kr != null && commandSet.Lr != null)
                            {
                                // Tracks the FADs with the smallest and largest area across
                                // samples. Only done when a sampled parameter can change the FAD
                                // and the case produced no errors.
                                FADsForDisplay(j, commandSet, ref maxFADarea, ref minFADarea, meanFAD, ref lowerBoundfad, ref upperBoundfad, lockFAD);
                            }

                            // Store Result of Detail Display
                            bool added = false;
                            // Keeps detail results while the number of passes and failures so far
                            // is under BATCHSIZE plus the errors. Only codes below 2 qualify here,
                            // that is pass and fail.
                            if ((totalPasses + passes + totalFailures + failures) < (BATCHSIZE + errors + totalErrors) && results[j] < 2)
                            {
                                added = true;
                                resultSetQueue.Enqueue(commandSet.Results.Clone());
                            }
                            commandSet.CurrentAssessment.FractureResults.Clear();
                            commandSet.CurrentAssessment.FatigueResults.Clear();
                            // Releases the case's result lists. Cases are not returned to the
                            // queue, so the queue is refilled by restocking only.
                            commandSet.CurrentAssessment = null;

                            // Counting cases
                            if (results[j] == 0)
                            {
                                passes++;
                                // Also keeps up to about 1000 pass and 1000 fail results from the
                                // first batch. totalPasses and totalFailures stay zero until that
                                // batch is tallied.
                                if (totalPasses < 1000 && !added)
                                    resultSetQueue.Enqueue(commandSet.Results.Clone());
                            }
                            else if (results[j] == 1)
                            {
                                failures++;
                                if (totalFailures < 1000 && !added)
                                    resultSetQueue.Enqueue(commandSet.Results.Clone());
                            }
                            else
                            {
                                errors++;
                                resultSetQueue.Enqueue(commandSet.Results.Clone());
                            }

                            // To insure the pipeline stays full instead of having to wait for the counting section to allow additional passes, only allow one core to upkeep the pipeline.
                            lock (updating)
                            {
                                // Held under the same lock as the progress update so that only one
                                // worker restocks at a time.
                                RestockQueue(_dataModelCache);
                            }

                            //Update the UI at most once every two seconds
                            lock (updating)
                            {
                                if (updating.ElapsedMilliseconds > 2000)
                                {
                                    updating.Restart();
                                    // Shows a running count made of completed-batch totals plus
                                    // the approximate in-batch counters.
                                    UpdateProgress(monitor, (passes + totalPasses), (failures + totalFailures), (errors + totalErrors), _dataModelCache, ps.Iterations);
                                }
                            }
                        }
                        catch (SolverCancelledException e)
                        {
                            log.Info("Calculation cancelled by user", e);
                        }
                    });

                    // Cancellation inside the loop was only caught per worker. It is rethrown here
                    // so the outer handler records the cancellation error on the case.
                    if (exceptionThrown)
                        throw new SolverCancelledException();

                    // Reset results for next thread run.
                    TallyResults(out passes, out failures, out errors, results);

                    totalPasses += passes;
                    totalFailures += failures;
                    totalErrors += errors;
                }
                // With no sample finished there is no probability of failure: the run gives the
                // samples' errors instead.
                if (totalPasses + totalFailures == 0)
                {
                    sampleErrors.ForEach(AddCaseError);
                    return;
                }
                // Key 0 holds the final result. Progress snapshots are stored under keys counting
                // up from Count + 1.
                CurrentCase.ProbabilisticResults.Add(0, new ProbabilisticResult(totalPasses, totalFailures, totalErrors, ps.Iterations, monitor.ElapsedMilliseconds, resultSetQueue.ToList()));
                
                if (meanFAD != null)
                {
                    CurrentCase.ProbabilisticResults[0].FAD = new List<Types.FADPoint>(meanFAD.FADPoints.ToArray());
                    
                    //It is possible for a probabilistic assessment to generate only one unique FAD shape. 
                    //The only ones that can do this are crack tip opening, and other arbitrary shapes. 
                    //In any case, Min and Max will be the same.
                    if (fadAffected)
                    {
                        // Both bounds can still be empty FADProperties if no sample reached the
                        // FAD step.
                        CurrentCase.ProbabilisticResults[0].FADLowerBound = new List<Types.FADPoint>(lowerBoundfad.FADPoints.ToArray());
                        CurrentCase.ProbabilisticResults[0].FADUpperBound = new List<Types.FADPoint>(upperBoundfad.FADPoints.ToArray());
                    }
                    else
                    {
                        CurrentCase.ProbabilisticResults[0].FADLowerBound = new List<Types.FADPoint>(meanFAD.FADPoints.ToArray());
                        CurrentCase.ProbabilisticResults[0].FADUpperBound = new List<Types.FADPoint>(meanFAD.FADPoints.ToArray());
                    }
                }
            }
            catch (SolverCancelledException SCE)
            {
                log.Info("Calculation cancelled by user", SCE);
                AddCaseError(new ErrorMessage("Solver", "Calculation cancelled by user", 0, ErrorLevel.Error));
            }
            catch (Exception e)
            {
                log.Error("Probabilistic calculation failed", e);
                AddCaseError(new ErrorMessage("Solver", e.Message));
            }
            finally
            {
                log.InfoFormat("Final queue size : {0}", _dataModelCache.Count);
                monitor.Stop();
                updating.Stop();
            }
        }
        /// <summary>
        /// Adds the error to the case's error list 0, creating that list when the case has none.
        /// </summary>
        private void AddCaseError(ErrorMessage error)
        {
            if (!CurrentCase.Errors.ContainsKey(0))
                CurrentCase.Errors[0] = new ErrorList();
            CurrentCase.Errors[0].AddUniqueError(error);
        }
        private static void TallyResults(out int passes, out int failures, out int errors, int[] results)
        {
            // Any code other than 0 or 1 counts as an error, including the -99 and -9 markers.
            passes = failures = errors = 0;
            for (int i = 0; i < results.Length; i++)
            {
                if (results[i] == 0)
                {
                    passes++;
                }
                else if (results[i] == 1)
                {
                    failures++;
                }
                else
                {
                    errors++;
                }
            }
        }
        private void UpdateProgress(Stopwatch monitor, int passes, int failures, int errors, 
                                    ConcurrentQueue<AssessmentCase> _dataModelCache, long iterations)
        {
            // Finished cases without the errors. The percentage below leaves errors out too.
            int remainin = passes + failures;

            CurrentCase.ProbabilisticResults.Add(CurrentCase.ProbabilisticResults.Count + 1,
                                                 new ProbabilisticResult(passes, failures, errors, iterations,
                                                                         monitor.ElapsedMilliseconds));

            // Rounds up. For example, 1234 of 100000 gives 1.234, which is shown as 2%.
            int pct = Convert.ToInt32(Math.Ceiling((remainin / (double)iterations) * 100));

            // ElapsedTicks are Stopwatch ticks, read here as TimeSpan ticks.
            TimeSpan ts = new TimeSpan(monitor.ElapsedTicks);
            // Projects the total run time by scaling the elapsed time by iterations over cases
            // done, errors included.
            TimeSpan expectedDur = new TimeSpan((long)((iterations * ts.Ticks) / (1.0 * (remainin) + errors)));
            string updateMsg = string.Format("Probabilistic progress: R:{0} [{1}%] P:{2} F:{3} E:{4} in {5}, Expected Duration {6}",
                                iterations.ToString(), pct, passes.ToString(), failures.ToString(), errors.ToString(),
                                FormatTimeSpan(ts), FormatTimeSpan(expectedDur));
            OnProgressUpdate(pct, updateMsg);

            // Restocks a second time while the caller already holds the updating lock.
            RestockQueue(_dataModelCache);
        }
        private string FormatTimeSpan(TimeSpan ts)
        {
            if (ts.TotalHours >= 24)
            {
                // Shows the total hours past a day, so 26.5 hours gives "26:30:00" and not
                // "02:30:00".
                return string.Format("{0:d2}:{1:d2}:{2:d2}", (int)Math.Floor(ts.TotalHours), ts.Minutes, ts.Seconds);
            }
            else
            {
                return string.Format("{0:d2}:{1:d2}:{2:d2}", ts.Hours, ts.Minutes, ts.Seconds);
            }

        }
        private static FADProperties GetMeanFAD(ConcurrentQueue<AssessmentCase> _dataModelCache)
        {
            AssessmentCase currentCase;
            // Assumes the queue is not empty. It always is not, because
            // PopulateAssessmentCaseQueue stocks at least 32 cases before this runs.
            _dataModelCache.TryDequeue(out currentCase);

            // If it was fatigue, it doesn't have a FAD
            if (currentCase.CalculationSolver == CalculationType.Fatigue)
            {
                return null;
            }
            // Everything else makes a FAD
            BaseFAD currentFAD = FADFactory.Create(currentCase);
            try
            {
                SolverFactory.Solver(currentCase).Calculate(); // This is needed to generate the SmaxY, SoutY, LrMax and KrMax properties
                ((ICalculation)currentFAD).Calculate();
            }
            catch (Exception e)
            {
                log.Info(e);
            }
            // Deep cloned so the mean FAD stays independent of the case it was computed on.
            // Returned even when the calculation above threw, in which case it holds whatever was
            // produced.
            return FADProperties.DeepClone(currentFAD.FADData);
        }

        /// <summary>
        /// Returns the area under a FAD curve found using step interpolation
        /// </summary>
        /// <param name="FADPoints"></param>
        /// <returns>accumulated area under FAD curve</returns>
        private static double FADArea(List<FADPoint> FADPoints)
        {
            List<double> Xs = new List<double>();
            List<double> Ys = new List<double>();
            foreach (FADPoint currentPoint in FADPoints)
            {
                Xs.Add(currentPoint.Lr);
                Ys.Add(currentPoint.Kr);
            }
            IInterpolation linear = new StepInterpolation(Xs.ToArray(), Ys.ToArray());
            // Integrates Kr over Lr from 0 up to the last point's Lr. Takes the last point as the
            // end of the curve and needs at least one point.
            return linear.Integrate(0, Xs[Xs.Count - 1]);
        }

        /// <summary>
        /// Returns a clone of the current assessment case as a byte array by running it through the Serializer.
        /// </summary>
        /// <returns>byte[]</returns>
        private byte[] GetAssessmentCaseAsBytes()
        {
            // Clears the live case's results as well as the clone's, so earlier probabilistic
            // output is lost before the run begins.
            CurrentCase.ProbabilisticResults.Clear();

            AssessmentCase currentCase = CurrentCase.Clone();
            currentCase.PSFs.UsePartialSafetyFactors = false;

            // Resetting the case objects so the assessment doesn't take forever. 
            currentCase.BackwardsFatigueResults.Clear();
            currentCase.CriticalitySolverSettings = null;
            currentCase.SensitivitySolverSettings = null;
            currentCase.FatigueResults.Clear();
            currentCase.FractureResults.Clear();
            currentCase.GlobalResults.Clear();
            currentCase.BackcheckResults.Clear();
            currentCase.Probabilistic = false;
            currentCase.ProbabilisticResults.Clear();
            // These bytes are the template from which every worker case is deserialized. Any
            // change made to CurrentCase after this point never reaches the workers.
            return BasicDataModel.SerializeToByteArray(currentCase);
        }

        /// <summary>
        /// To take an AssessmentCase object and create a queue of that object as its own copy. 
        /// </summary>
        /// <returns>ConcurrentQueue</returns>
        private ConcurrentQueue<AssessmentCase> PopulateAssessmentCaseQueue()
        {
            _fileStream = GetAssessmentCaseAsBytes();
            ConcurrentQueue<AssessmentCase> _queue = new ConcurrentQueue<AssessmentCase>();
            RestockQueue(_queue);
            return _queue;
        }
        /// <summary>
        /// Check queue count. If it has fallen below half the minimum count, add enough cases to equal the minimum. This is to keep the pipeline full so cases are not waiting for a new case to use.
        /// </summary>
        /// <param name="_queue"></param>
        private void RestockQueue(ConcurrentQueue<AssessmentCase> _queue)
        {
            // The target size is at least 32, or three cases per processor. On 16 cores it is 48,
            // and a refill happens once the count drops below 24.
            int minimumItems = Math.Max(32, 3 * Environment.ProcessorCount);
            int itemsToNextMinimum = minimumItems - _queue.Count;
            
            // Restocking periodically prevents us having to call new a lot. 
            // Leaving some stuff behind should let other things just get overwritten in memory without 
            // having to do garbage collection immediately. Reduces lock time over the queue.
            if (itemsToNextMinimum > (minimumItems / 2))
            {
                log.Debug(string.Format("Restocking queue, current count = {0}, adding {1}", _queue.Count, itemsToNextMinimum));
                // Forces a full collection on every restock while holding the shared lock, which
                // pauses all workers.
                GC.Collect();
                AddnItemsToQueue(_queue, itemsToNextMinimum);
            }
        }
        /// <summary>
        /// Add n items quickly by spinning up a parallel loop to de-serialize the provided _fileStream byte array (needed for new case).
        /// </summary>
        /// <param name="_queue">Current queue of cases.</param>
        /// <param name="n">Number of new cases to add to the queue.</param>
        private void AddnItemsToQueue(ConcurrentQueue<AssessmentCase> _queue, int n)
        {
            Stopwatch restockSW = new Stopwatch();
            restockSW.Start();
            Parallel.For(0, n, (i) =>
            {
                // Each deserialize needs its own stream over the shared bytes, so parallel reads
                // do not share a stream position.
                MemoryStream stream = new MemoryStream(_fileStream); 
                _queue.Enqueue(Serializer.Deserialize<AssessmentCase>(stream)); 
            });
            log.Debug(string.Format("Done in {0}ms", restockSW.ElapsedMilliseconds));
        }
        /// <summary>
        /// To check if a value is out of bounds. If it is out of bounds, just randomly generate a new value until the new value is within bounds.
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="rcol"></param>
        private void CheckAndResetValue(double[][] ret, int rcol, double lowerRatio, double upperRatio,
                                        Sampling sampling, DistributionDataSource dds)
        {
            // A negative column means the parameter is not sampled, so there is nothing to
            // constrain.
            if (rcol < 0)
                return;

            var newDds = new DistributionDataSource();
            newDds.Add(dds[rcol]);
            string[] parameterList = null;
            foreach (var row in ret)
            {
                // Redraws from that single distribution until the value falls in the range. This
                // never ends if the distribution cannot produce a value inside it.
                while (row[rcol] < lowerRatio || row[rcol] > upperRatio)
                {
                    row[rcol] = sampling.GenerateSamples(newDds, 1, out parameterList)[0, 0];
                }
            }
        }
        /// <summary>
        /// To check if a value is out of bounds. If it is out of bounds, just randomly generate a new value until the new value is within bounds.
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="rcol"></param>
        private void CheckAndResetValue(List<double[]> ret, int rcol, double lowerRatio, double upperRatio,
                                        Sampling sampling, DistributionDataSource dds)
        {
            if (rcol < 0)
                return;

            var newDds = new DistributionDataSource();
            newDds.Add(dds[rcol]);
            string[] parameterList = null;
            foreach (var row in ret)
            {
                while (row[rcol] < lowerRatio || row[rcol] > upperRatio)
                {
                    row[rcol] = sampling.GenerateSamples(newDds, 1, out parameterList)[0, 0];
                }
            }
        }
        /// <summary>
        /// To constrain ratios of sy and su to defined lower and upper bounds.
        /// </summary>
        /// <param name="parameterList"></param>
        /// <param name="dds"></param>
        /// <param name="ret">
        /// The samples to adjust. 
        /// </param>
        /// <param name="currentCase"></param>
        private void AdjustArrayValues(List<string> parameterList, DistributionDataSource dds, double[][] ret,
                           AssessmentCase currentCase)
        {
            // Only Monte Carlo samples are redrawn. Redrawing LHS or linear samples would break
            // their designed spread.
            if (CurrentCase.ProbabilisticSettings.CalculationMethod != ProbabilisticMethod.MonteCarlo)
                return;

            bool principal = CurrentCase.ProbabilisticSettings.LimitSySuRatio;
            

            var sampling = new MonteCarloSampling();

            var sy_base = currentCase.BaseMaterial.YieldStrength;
            var su_base = currentCase.BaseMaterial.UTS;
            int index_su = parameterList.IndexOf("su");
            int index_sy = parameterList.IndexOf("sy");
            int index_syOverSu_signal_su = parameterList.IndexOf("sy/su (fixed su)");
            int index_syOverSu_signal_sy = parameterList.IndexOf("sy/su (fixed sy)");

            int iterations = ret.Count();

            var lowerBound = principal ? CurrentCase.ProbabilisticSettings.LowerBound : 0;
            // With the limit off, the default 0 to 100 range rejects only negative or extreme
            // ratios.
            var upperBound = principal ? CurrentCase.ProbabilisticSettings.UpperBound : 100;

            CheckAndResetValue(ret, index_syOverSu_signal_su, lowerBound, upperBound, sampling, dds);
            CheckAndResetValue(ret, index_syOverSu_signal_sy, lowerBound, upperBound, sampling, dds);
    
            if(parameterList.Contains("sy"))
            {
                var newDds = new DistributionDataSource();
                newDds.Add(dds[index_sy]);

                string[] parameters = null;

                if (parameterList.Contains("su"))
                {
                    for (int i = 0; i < iterations; i++)
                    {
                        // Only sy is redrawn to satisfy the ratio and su stays as sampled. A zero
                        // su makes the ratio infinite or NaN, and then the loop behaves
                        // differently.
                        while (ret[i][index_sy] / ret[i][index_su] < lowerBound
                                || ret[i][index_sy] / ret[i][index_su] > upperBound)
                        {
                            ret[i][index_sy] = sampling.GenerateSamples(newDds, 1, out parameters)[0, 0];
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < iterations; i++)
                    {
                        // With su not sampled, the ratio uses the base material UTS.
                        while (ret[i][index_sy] / su_base < lowerBound
                                || ret[i][index_sy] / su_base > upperBound)
                        {
                            ret[i][index_sy] = sampling.GenerateSamples(newDds, 1, out parameters)[0, 0];
                        }
                    }
                }
            }
            else if (parameterList.Contains("su"))
            {
                var newDds = new DistributionDataSource();
                newDds.Add(dds[index_su]);

                string[] parameters = null;

                for (int i = 0; i < iterations; i++)
                {
                    // Only su varies here, so it is redrawn against the base yield strength.
                    while (sy_base / ret[i][index_su] < lowerBound 
                            || sy_base / ret[i][index_su] > upperBound)
                    {
                        ret[i][index_su] = sampling.GenerateSamples(newDds, 1, out parameters)[0, 0];
                    }
                }
            }
        }
        /// <summary>
        /// To constrain ratios of sy and su to defined lower and upper bounds.
        /// </summary>
        /// <param name="parameterList"></param>
        /// <param name="dds"></param>
        /// <param name="ret">
        /// The samples to adjust. 
        /// </param>
        /// <param name="currentCase"></param>
        private void AdjustValues(List<string> parameterList, DistributionDataSource dds, List<double[]> ret,  AssessmentCase currentCase)
        {
            // The List twin of AdjustArrayValues, kept with identical rules so both sample shapes
            // are constrained the same way.
            if (CurrentCase.ProbabilisticSettings.CalculationMethod != ProbabilisticMethod.MonteCarlo)
                return;

            bool principal = CurrentCase.ProbabilisticSettings.LimitSySuRatio;
            

            var sampling = new MonteCarloSampling();

            var sy_base = currentCase.BaseMaterial.YieldStrength;
            var su_base = currentCase.BaseMaterial.UTS;
            int index_su = parameterList.IndexOf("su");
            int index_sy = parameterList.IndexOf("sy");
            int index_syOverSu_signal_su = parameterList.IndexOf("sy/su (fixed su)");
            int index_syOverSu_signal_sy = parameterList.IndexOf("sy/su (fixed sy)");

            int iterations = ret.Count();

            var lowerBound = principal ? CurrentCase.ProbabilisticSettings.LowerBound : 0;
            var upperBound = principal ? CurrentCase.ProbabilisticSettings.UpperBound : 100;

            CheckAndResetValue(ret, index_syOverSu_signal_su, lowerBound, upperBound, sampling, dds);
            CheckAndResetValue(ret, index_syOverSu_signal_sy, lowerBound, upperBound, sampling, dds);
    
            if(parameterList.Contains("sy"))
            {
                var newDds = new DistributionDataSource();
                newDds.Add(dds[index_sy]);

                string[] parameters = null;

                if (parameterList.Contains("su"))
                {
                    for (int i = 0; i < iterations; i++) 
                    {
                        while (ret[i][index_sy] / ret[i][index_su] < lowerBound
                                || ret[i][index_sy] / ret[i][index_su] > upperBound)
                        {
                            ret[i][index_sy] = sampling.GenerateSamples(newDds, 1, out parameters)[0, 0];
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < iterations; i++)
                    {
                        while (ret[i][index_sy] / su_base < lowerBound
                                || ret[i][index_sy] / su_base > upperBound)
                        {
                            ret[i][index_sy] = sampling.GenerateSamples(newDds, 1, out parameters)[0, 0];
                        }
                    }
                }
            }
            else if (parameterList.Contains("su"))
            {
                var newDds = new DistributionDataSource();
                newDds.Add(dds[index_su]);

                string[] parameters = null;

                for (int i = 0; i < iterations; i++)
                {
                    while (sy_base / ret[i][index_su] < lowerBound 
                            || sy_base / ret[i][index_su] > upperBound)
                    {
                        ret[i][index_su] = sampling.GenerateSamples(newDds, 1, out parameters)[0, 0];
                    }
                }
            }
        }
        private double[][] GetArrayOfSamples(int BatchSize)
        {
            //Sorted order is the order in which the parameters should appear herein
            CurrentCase.ProbabilisticSettings.Distributions.Sort(delegate (Distribution a1, Distribution a2) { return a1.SortOrder.CompareTo(a2.SortOrder); });
            dds = new DistributionDataSource(CurrentCase.ProbabilisticSettings.Distributions);
            parameterList = ProbabilisticHelper.ParameterList(dds);

            // Each call makes a new sampler, so every batch is sampled on its own.
            double[][] ret = GetSampler().Samples(dds, BatchSize).ToArray();
            AdjustArrayValues(parameterList.ToList(), dds, ret, CurrentCase);
            return ret;
        }

        private List<double[]> GetSamples(int BatchSize)
        {
            // Also refreshes dds and parameterList, which Calculate depends on.
            CurrentCase.ProbabilisticSettings.Distributions.Sort(delegate (Distribution a1, Distribution a2) { return a1.SortOrder.CompareTo(a2.SortOrder); });
            dds = new DistributionDataSource(CurrentCase.ProbabilisticSettings.Distributions);
            parameterList = ProbabilisticHelper.ParameterList(dds);

            List<double[]> ret = GetSampler().Samples(dds, BatchSize).ToList();
            AdjustValues(parameterList.ToList(), dds, ret, CurrentCase);
            return ret;
        }
        private List<double[]> GetSamples()
        {
            CurrentCase.ProbabilisticSettings.Distributions.Sort(delegate (Distribution a1, Distribution a2) { return a1.SortOrder.CompareTo(a2.SortOrder); });
            dds = new DistributionDataSource(CurrentCase.ProbabilisticSettings.Distributions);
            parameterList = ProbabilisticHelper.ParameterList(dds);
            List<double[]> ret = GetSampler().Samples(dds, CurrentCase.ProbabilisticSettings.Iterations).ToList();
            AdjustValues(parameterList.ToList(), dds, ret, CurrentCase);
            return ret;
        }
        private Sampling GetSampler()
        {
            Sampling sampler = null;
            switch (CurrentCase.ProbabilisticSettings.CalculationMethod)
            {
                case ProbabilisticMethod.MonteCarlo:
                    sampler = new MonteCarloSampling();
                    break;

                case ProbabilisticMethod.LatinHypercubeSampling:
                    sampler = new LHSSampling();
                    break;

                case ProbabilisticMethod.LinearTesting:
                    sampler = new LinearSampling();
                    break;

                default:
                    // Any other method fails before sampling starts.
                    throw new NotImplementedException();
            }
            return sampler;
        }
        private static void FADsForDisplay(int i, CommandSet cset, ref double maxFADarea, ref double minFADarea, FADProperties meanFAD,
                                             ref FADProperties lowerBoundfad, ref FADProperties upperBoundfad, object lockFAD)
        {
            // This is ugly, but to calculate FADs properly, one needs to set the LrMax to the mean FAD value before call the FAD calculator
            // This means that the LrMax of the parameterized FAD matches the mean FAD exactly, otherwise it wouldn't
            // The complicating factor is that when LrMax is set, it automatically calculates from the case (so we need to reset user defined afterwards)
            lock (lockFAD)
            {
                BaseFAD bf = FADFactory.Create(cset.CurrentAssessment);
                FADProperties fp = bf.FADData;
                // Saved so the case's own LrMax settings can be put back after the display
                // calculation.
                bool lrmaxud = fp.UserDefinedLrMax;
                double lrmax = fp.LrMax;
                double currentDisplayArea = double.NaN;

                try
                {
                    fp.UserDefinedLrMax = true;
                    // Fixes the cutoff to the mean FAD's LrMax so that every sampled curve is
                    // integrated over the same range and the areas can be compared.
                    fp.LrMax = meanFAD.LrMax;
                    ((ICalculation)bf).Calculate();
                    // Stays NaN if the calculation throws, so such a sample becomes neither bound.
                    currentDisplayArea = FADArea(fp.FADPoints);
                }
                catch
                {
                    // There are some cases where the PSF exceeds 1.0 and the FAD cutoff is exceeded so it cannot generate but it still shouldn't crash.
                }
                finally // Reset it anyway
                {
                    fp.UserDefinedLrMax = lrmaxud;
                    fp.LrMax = lrmax;
                    ((ICalculation)bf).Calculate();
                }

                // Now see if it was this calculation that reached the minimum or maximum FAD area
                if (currentDisplayArea < minFADarea)
                {
                    minFADarea = currentDisplayArea;
                    // We have to deep clone because we access the solver's datamodel again to add to it in the FAD calculation maintenance
                    lowerBoundfad = FADProperties.DeepClone(FADFactory.Create(cset.CurrentAssessment).FADData);
                }
                if (currentDisplayArea > maxFADarea)
                {
                    maxFADarea = currentDisplayArea;
                    // We have to deep clone because we access the solver's datamodel again to add to it in the FAD calculation maintenance
                    upperBoundfad = FADProperties.DeepClone(FADFactory.Create(cset.CurrentAssessment).FADData);
                }
            }
        }
    }
}

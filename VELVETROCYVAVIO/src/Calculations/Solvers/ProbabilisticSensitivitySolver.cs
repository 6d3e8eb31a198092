/*
 * Sweeps a fatigue sensitivity parameter over evenly spaced values and runs the probabilistic
 * solver once per value, collecting probability of failure against that value. Each step writes
 * the value both to the cyclic block count and through the sensitivity setting, then reads POF
 * from the first probabilistic result. The sweep stops early once POF reaches 1.0 or the user
 * cancels. The block count is restored afterwards, and the collected points are stored as
 * FatiguePOF unless a list is already there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.Calculations;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel;
using MathNet.Numerics;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{ 
    public class ProbabilisticSensitivitySolver : BaseSolver, ICalculation
    {
        private readonly ILog _logger = LogManager.GetLogger("ProbabilisticSensitivitySolver");
        public ProbabilisticSensitivitySolver(AssessmentCase currentCase) : base(currentCase)
        {
             
        } 
        public override void Calculate()
        {
           double progress = 0.0;
            ProbabilisticSolver pSolver = new ProbabilisticSolver(CurrentCase);
            double originalBlocks = CurrentCase.CyclicStressSettings.Blocks;
            List<FatigueProbabilisticPlot> BOF = new List<FatigueProbabilisticPlot>();
            SensitivityCriticalityParameter SetBlocks = CurrentCase.ProbabilisticSettings.FatigueSensitivitySetting;
            try
            {
                int lstep = 1;
                CurrentCase.GlobalResults.Clear();                      
                double count = SetBlocks.Steps;
                // MathNet's LinearSpaced includes both ends, for example 5 steps from 0 to 100
                // give 0, 25, 50, 75 and 100.
                foreach (double b in Generate.LinearSpaced(SetBlocks.Steps,SetBlocks.InitialValue, SetBlocks.FinalValue))
                {
                    if (CancelCalculation)
                    {
                        throw new SolverCancelledException();
                    }
                    // Progress counts completed steps, for example step 3 of 10 reports 30.
                    progress = lstep / count;

                    OnProgressUpdate(System.Math.Ceiling(progress * 100), String.Empty);

                    CurrentCase.CyclicStressSettings.Blocks =b;
                    CurrentCase.ProbabilisticSettings.FatigueSensitivitySetting.SetValue(CurrentCase, b);
                     
                    // One solver instance is reused, and each run overwrites
                    // ProbabilisticResults[0], so POF is read straight after it.
                    pSolver.Calculate();
                    BOF.Add(new FatigueProbabilisticPlot(b, CurrentCase.ProbabilisticResults[0].POF)); 

                    // The point was just added, so this stops the sweep at the first value where
                    // POF equals exactly 1.0.
                    if (CurrentCase.ProbabilisticResults[0].POF == 1.0 && BOF.Count > 0 && BOF.Last().POF == 1.0) break; 
                    lstep++;
                }
            }
            catch (SolverCancelledException solvex)
            {
                // Cancellation is recorded as an Error and not rethrown; other exceptions still
                // reach the caller after the finally block.
                _logger.Info(string.Format("Calculation cancelled by user"), solvex);

                CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", "Calculation cancelled by user", 0, ErrorLevel.Error));
            }
             
            finally
            {
                CurrentCase.CyclicStressSettings.Blocks = originalBlocks;
                // Points gathered before a cancel or an early stop are stored as they are; an
                // existing FatiguePOF list is left unchanged.
                if (CurrentCase.ProbabilisticResults[0].FatiguePOF == null)
                {
                    CurrentCase.ProbabilisticResults[0].FatiguePOF = BOF.ToList();
                }
            }   
        }
    }
}

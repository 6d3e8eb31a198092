/*
 * Runs a deterministic fracture assessment of a known flaw, writing one FractureResult per
 * toughness calculation into the assessment case. After a license check and validation it builds
 * the failure assessment curve once, then for each calculation index it grows the flaw, recomputes
 * limit load, secondary-stress relaxation, toughness and SIF, derives Lr and Kr, and scores the
 * point against the curve. Kr comes from FindAppropriateKr, which runs PlasticityCorrection and
 * then adds rho or rescales with V. Geometry and toughness are cloned up front and restored in a
 * finally block, so the case leaves the run with its inputs unchanged. PostCalculateTasks runs a
 * BackChecker afterwards.
 */
using DeployLX.Licensing.v5;
using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.Calculations;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.Types;

using log = Common.Logging.LogManager;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    public class KnownFlawSolver : BaseSolver, ICalculation
    {
        private static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger("KnownFlawSolver");

        public KnownFlawSolver(AssessmentCase currentCase) : base(currentCase) { }

        public override void Calculate()
        {
            // Results and errors are cleared before the license check, so a run that stops there
            // leaves no stale results behind.
            CurrentCase.FractureResults.Clear();
            CurrentCase.Errors.Clear();

            if (!PreCheckLicense())
                return;

            // Snapshots are needed because GrowFlaw changes the case geometry; the outer finally
            // block restores both.
            FlawData memGeometry = CurrentCase.GeometryData.Clone();
            VELVETRO.CYVAVIO.DataModel.Toughness.ToughnessProperties memToughness = CurrentCase.Toughness.Clone();

            try
            {

                SetupFractureProperties();
                // Only Error-level messages abort the run; warnings pass, and the exception
                // carries the whole list, warnings included.
                ErrorList errors = CheckValues();
                if (errors != null && errors.Count > 0)
                    foreach (ErrorMessage error in errors)
                        if (error.ErrorLevel == ErrorLevel.Error)
                            throw new SolverValidationException("Error in setup", errors);

                FAD.Calculate();
                BaseFAD baseFAD = FAD as BaseFAD;

                // Each curve point pairs the Lr and Kr values at the same index of the FAD arrays.
                if (CurrentCase.FADSettingsBase.FADPoints == null) CurrentCase.FADSettingsBase.FADPoints = new List<FADPoint>();
                CurrentCase.FADSettingsBase.FADPoints.Clear();
                for (int i = 0; i < baseFAD.Lr.Length; i++)
                {
                    CurrentCase.FADSettingsBase.FADPoints.Add(new FADPoint(baseFAD.Lr[i], baseFAD.Kr[i]));
                }


                double[] delta_as, toughnesses;
                // Both arrays are indexed by the calculation number used in the loop below.
                CalculateToughness(out delta_as, out toughnesses);

                for (int currentFracture = 0; currentFracture < CurrentCase.Toughness.NumberCalculations; currentFracture++)
                {

                    try
                    {
                        // GrowFlaw is paired with ShrinkFlaw in the inner finally block, so a
                        // failing step does not leave the flaw grown for the next index.
                        GrowFlaw(currentFracture);

                        // Validation is repeated because the grown geometry may break limits that
                        // the original geometry met.
                        errors = CheckValues();
                        if (errors != null && errors.Count > 0)
                            foreach (ErrorMessage error in errors)
                                if (error.ErrorLevel == ErrorLevel.Error)
                                    throw new SolverValidationException("Error in setup", errors);

                        // Limit load has to run first, because its reference stress feeds the
                        // relaxation calls below, and those run ahead of SIF.Calculate further
                        // down.
                        this.LimitLoad.Calculate();

                        SIF.SecondaryStress.CalculateRelaxedValue(LimitLoad.Results.dResults[CommonStrings.STR_Lr_SigmaRef], CurrentCase.BaseMaterial);
                        if (this.PrimaryStress.ConsiderProofRelaxation)
                            this.SIF.SecondaryStress.CalculateProofRelaxedValue(LimitLoad.Results.dResults[CommonStrings.STR_Lr_SigmaRefProof] / CurrentCase.ProofTested.FlowStress(), CurrentCase.ProofTested.AppropriateYield);

                        Toughness.Calculate();

                        int LocCurrent = currentFracture;

                        // Lr is the reference stress over yield, for example 300 / 400 = 0.75,
                        // which becomes 0.9 with a yield factor of 1.2; when mismatch is on, the
                        // mismatch Lr replaces this value and no factor is applied.
                        double LrCalculated = LimitLoad.Results.dResults[CommonStrings.STR_Lr_SigmaRef] / CurrentCase.BaseMaterial.YieldStrength;

                        if (CurrentCase.PSFs != null && CurrentCase.PSFs.UsePartialSafetyFactors)
                            LrCalculated *= CurrentCase.PSFs.YieldPSF;

                        if (CurrentCase.Geometry.UseMismatch)
                            LrCalculated = LimitLoad.Results.dResults[CommonStrings.STR_Lr_Mismatch];

                        if (LrCalculated < 0.0)
                            CurrentCase.Errors[0].AddUniqueError(new ErrorMessage(CommonStrings.STR_Lr, $"Lr being limited to 0 (calculated as {LrCalculated})", 0, ErrorLevel.Warning));

                        // Lr is clipped at 0 for every later use, and the warning keeps the raw
                        // value.
                        double useLr = Math.Max(0, LrCalculated);

                        this.SIF.Calculate();

                        // Merges the SIF and limit-load results; FindAppropriateKr may add a "K
                        // Location" entry, and the merge is stored with the fracture result.
                        var overall = new Result();
                        overall.AddResults(SIF.Results);
                        overall.AddResults(LimitLoad.Results);

                        FractureResult fResults = new FractureResult()
                        {
                            Delta_a = delta_as[currentFracture],
                            Toughness = toughnesses[currentFracture],
                            Lr = useLr,
                            a = CurrentCase.GeometryData.a,
                            c = CurrentCase.GeometryData.c,
                            p = CurrentCase.GeometryData.p,

                        };

                        // Theta defaults to 0 here; FindAppropriateKr overwrites it with 0 or 90
                        // when the SIF reports several locations.
                        if (SIF.Results.dResults.ContainsKey(CommonStrings.STR_Theta))
                        {
                            fResults.Theta = SIF.Results.dResults[CommonStrings.STR_Theta];
                        }
                        else
                        {
                            fResults.Theta = 0;
                        }

                        // FindAppropriateKr must run after Lr is set on fResults, because
                        // PlasticityCorrection reads Lr from it when it is built.
                        double Kr = FindAppropriateKr(toughnesses[currentFracture], fResults, overall);
                        if (Kr < 0.0)
                            CurrentCase.Errors[0].AddUniqueError(new ErrorMessage(CommonStrings.STR_SIF, $"Kr being limited to 0 (calculated as {Kr})", 0, ErrorLevel.Warning));

                        // Only the stored Kr is clipped; dKr and CheckPoint use the raw Kr, and
                        // dKr is the curve height at Lr minus Kr, so a positive value lies under
                        // the curve.
                        fResults.Kr = Math.Max(0, Kr);
                        fResults.dKr = baseFAD.YFromX(useLr) - Kr;
                        fResults.Result = baseFAD.CheckPoint(useLr, Kr);

                        // sKr is Kr over the curve height, for example 0.4 / 0.8 = 0.5; beyond
                        // LrMax the raw Kr is stored, and where the curve height is not positive
                        // sKr is not set.
                        if (useLr > ((BaseFAD)FAD).FADData.LrMax)
                        {
                            fResults.sKr = fResults.Kr;
                        }
                        else if (((BaseFAD)FAD).YFromX(useLr) > 0)
                        {
                            fResults.sKr = fResults.Kr / ((BaseFAD)FAD).YFromX(useLr);
                        }

                        // sLr is Lr over the cutoff, for example 0.9 / 1.2 = 0.75; a cutoff of 0
                        // or less gives 0 instead of a division.
                        if (((BaseFAD)FAD).FADData.LrMax > 0)
                        {
                            fResults.sLr = fResults.Lr / ((BaseFAD)FAD).FADData.LrMax;
                        }
                        else
                        {
                            fResults.sLr = 0;
                        }

                        fResults.IntermediateValues.AddResults(overall);

                        // Removing first lets the Add replace an entry already present at this
                        // index.
                        CurrentCase.FractureResults.Remove(LocCurrent);
                        CurrentCase.FractureResults.Add(LocCurrent, fResults);
                    }
                    finally
                    {
                        ShrinkFlaw(currentFracture);
                    }

                }
            }
            catch (SolverValidationException solvex)
            {
                if (CurrentCase.Errors == null)
                    CurrentCase.Errors = new SerializableDictionary<int, ErrorList>();
                // Validation errors go into the error list at key 0 and are rethrown to the
                // caller.
                CurrentCase.Errors[0].AddRange(solvex.Errors);
                throw;
            }
            catch (Exception ex)
            {
                if (CurrentCase.Errors == null)
                    CurrentCase.Errors = new SerializableDictionary<int, ErrorList>();
                // Any other failure is recorded as one Error message with the exception text,
                // logged at debug level, and rethrown.
                CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", ex.Message, 0, ErrorLevel.Error));
                log.Debug("Known flaw solver", ex);
                throw;
            }
            finally
            {
                // The snapshots are cloned again on restore, so the case never holds the snapshot
                // objects themselves.
                CurrentCase.GeometryData = memGeometry.Clone();
                CurrentCase.Toughness = memToughness.Clone();
            }

        }

        public override void PostCalculateTasks()
        {
            // The back check runs on the case as this solver left it, with restored geometry and
            // the stored fracture results.
            BackChecker checker = new BackChecker(this.CurrentCase);
            checker.Calculate();
        }

        /// <summary>
        /// Returns Kr for toughness kmat: KI over kmat, then either plus rho or replaced by a
        /// V-rescaled value, chosen by the case's plasticity factor type; with several SIF
        /// locations it returns the larger of the first two.
        /// </summary>
        private double FindAppropriateKr(double kmat, FractureResult _fresult, Result overall)
        {

            string[] mm = SIF.MmResults();
            string warningStr = string.Empty;

            // PlasticityCorrection stores all its values before it throws, so a failure becomes a
            // warning here and the values it stored are still read below.
            PlasticityCorrection plasticity = new PlasticityCorrection(SIF, _fresult, CurrentCase);
            try
            {
                plasticity.Calculate();
            }
            catch (Exception ex)
            {
                warningStr = ex.Message;
                CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", warningStr, 0, ErrorLevel.Warning));
            }

            // With a single location any plasticity type other than rho, NotSet or V leaves Kr as
            // plain KI / kmat.
            if (mm == null)
            {
                double Kr = SIF.Results.dResults[CommonStrings.STR_KI] / kmat;

                if (CurrentCase.SecondaryStresses.PlasticityFactorType == PlasticityFactorType.rho || CurrentCase.SecondaryStresses.PlasticityFactorType == PlasticityFactorType.NotSet)
                {
                    Kr += _fresult.IntermediateValues.dResults[CommonStrings.STR_rho];
                }
                else if (CurrentCase.SecondaryStresses.PlasticityFactorType == PlasticityFactorType.V)
                {

                    if (SIF.Results.dResults.ContainsKey(CommonStrings.STR_Walker_YsP))
                    {
                        Kr = RescaleKrWithV(_fresult.IntermediateValues.dResults[CommonStrings.STR_V], kmat,
                            SIF.Results.dResults[CommonStrings.STR_YsP] + SIF.Results.dResults[CommonStrings.STR_Walker_YsP],
                            SIF.Results.dResults[CommonStrings.STR_YsS] + SIF.Results.dResults[CommonStrings.STR_Walker_YsS]);
                    }
                    else
                    {
                        Kr = RescaleKrWithV(_fresult.IntermediateValues.dResults[CommonStrings.STR_V], kmat, SIF.Results.dResults[CommonStrings.STR_YsP], SIF.Results.dResults[CommonStrings.STR_YsS]);
                    }
                }

                return Kr;
            }
            double[] Kr_mm = new double[mm.Length];

            for (int i = 0; i < mm.Length; i++)
            {
                string s = mm[i];

                // Each location has its own result keys, built from the location name in brackets.
                Kr_mm[i] = SIF.Results.dResults[string.Format(@"KI({0})", s)] / kmat;

                if (CurrentCase.SecondaryStresses.PlasticityFactorType == PlasticityFactorType.rho || CurrentCase.SecondaryStresses.PlasticityFactorType == PlasticityFactorType.NotSet)
                {
                    Kr_mm[i] += _fresult.IntermediateValues.dResults[string.Format(@"ρ({0})", s)];
                }
                else if (CurrentCase.SecondaryStresses.PlasticityFactorType == PlasticityFactorType.V)
                {
                    Kr_mm[i] = RescaleKrWithV(_fresult.IntermediateValues.dResults[string.Format(@"V({0})", s)], kmat,
                        SIF.Results.dResults[string.Format(@"YσP({0})", s)] + SIF.Results.dResults[string.Format(@"YσPW({0})", s)],
                        SIF.Results.dResults[string.Format(@"YσS({0})", s)] + SIF.Results.dResults[string.Format(@"YσSW({0})", s)]);
                }
            }

            int upper = 0;
            // Ties keep the first location at Theta 0; Theta is 90 only when the second location
            // gives the strictly larger Kr.
            if (Kr_mm[0] < Kr_mm[1])
            {
                upper = 1;
                _fresult.Theta = 90;
            }
            else
            {
                _fresult.Theta = 0;
            }

            double K12Max = Kr_mm[upper];

            _fresult.Kr = K12Max;

            // The chosen location name is stored in the merged results the caller keeps.
            overall.sResults["K Location"] = mm[upper];
            return K12Max;
        }

        /// <summary>
        /// Computes Kr = (YsP + V·YsS) / kmat · KIx · sqrt(π·a), with KIx taken as 1 when absent;
        /// for example YsP 100, YsS 50, V 1.2, a 0.01 and kmat 60 give 160 / 60 · 0.1772 ≈ 0.473.
        /// </summary>
        private double RescaleKrWithV(double V, double kmat, double YsP, double YsS)
        {
            double KIx = 1;
            if (SIF.Results.dResults.ContainsKey(CommonStrings.STR_KIx_M24))
            {
                KIx = SIF.Results.dResults[CommonStrings.STR_KIx_M24];
            }
            // The crack depth is taken from ViewModel.a, not from the fracture result.
            double sqrtPi_a = Math.Sqrt(ViewModel.a * Math.PI);
            return ((YsP + YsS * V) / kmat) * (KIx * sqrtPi_a);
        }
    }
}

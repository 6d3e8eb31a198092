using DeployLX.Licensing.v5;
using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.Calculations;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel.Stresses;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.Types;
using log = Common.Logging.LogManager;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    public class MultiAxialFractureSolver : BaseSolver, ICalculation
    {
        private static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger("MultiAxialFractureSolver");
        private readonly Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("MultiAxialFractureSolver");

        public MultiAxialFractureSolver(AssessmentCase currentCase) : base(currentCase) { }

        #region private functions
        const double DBL_MinimumDX = 1e-9;

        private double Keff1(double K1, double K2, double K3, double v, double alpha, double limit)
        {
            // With alpha 1 and Poisson's ratio 0.3, vc = 1/0.7 ≈ 1.43, weighting the mode III
            // contribution.
            double vc = alpha / (1 - v);
            return Math.Sqrt(Math.Pow(K1, 2) + Math.Pow(K2, 2) + vc * Math.Pow(K3, 2));
        }

        private double K12(double K1, double K2, double K3)
        {
            // When |K1|/|K2| is below 0.466, mode II dominates and the closed-form expression is
            // bypassed for |K2|/0.7.
            if (((K2 != 0) && (Math.Abs(K1) / Math.Abs(K2) < 0.466))) return Math.Abs(K2) / 0.7;
            if (K1 == 0 && K2 == 0) return 0;
            double K1Squared = Math.Pow(K1, 2);
            double K2Squared = Math.Pow(K2, 2);
            double K3Squared = Math.Pow(K3, 2);
            return ((2 * K1) + (6 * Math.Sqrt(K1Squared + (8 * K2Squared)))) / 8 * Math.Pow((K1Squared + (12 * K2Squared) + (K1 * Math.Sqrt(K1Squared + (8 * K2Squared)))) / ((2 * K1Squared) + (18 * K2Squared)), 1.5);
        }

        private double Keff2(double K1, double K2, double K3, double v, double alpha, double limit)
        {
            //[W.40]
            double vc = alpha / (1 - v);
            return Math.Sqrt(Math.Pow(K12(K1, K2, K3), 2) + vc * Math.Pow(K3, 2));
        }

        private double GetK(double K)
        {
            // Converts the input Ks to the MPa·√mm of the MM_MPa scheme when they were entered in
            // the KToughness1 unit; √1000 ≈ 31.6.
            if (this.ViewModel.UnitScheme == UnitSystem.SI && this.CurrentCase.MultiAxialFracture.SIFUnits == UnitType.KToughness1)
            {
                return K * Math.Sqrt(1000);
            }
            else
            {
                return K;
            }
        }

        private Result KeffCalculate(double kmat)
        {
            var overall = new Result();
            double v = CurrentCase.BaseMaterial.PoissonsRatio;

            double alpha = 1;

            double yield = CurrentCase.BaseMaterial.YieldStrength;


            double limit = kmat / yield;
            this.SIF.Results.AddResult(CommonStrings.STR_Limit, limit);

            MultiAxialFracture multi = CurrentCase.MultiAxialFracture;

            double KIP = GetK(multi.KIP);
            double KIS = GetK(multi.KIS);
            double KIIP = GetK(multi.KIIP);
            double KIIS = GetK(multi.KIIS);
            double KIIIP = GetK(multi.KIIIP);
            double KIIIS = GetK(multi.KIIIS);

            if (limit >= 6.3)
            {
                // Total, primary-only and secondary-only effective Ks are stored so the plasticity
                // correction can split primary from secondary.
                SIF.Results.AddResult(CommonStrings.STR_Keff, Keff1(KIP + KIS, KIIP + KIIS, KIIIP + KIIIS, v, alpha, limit));
                SIF.Results.AddResult(CommonStrings.STR_YsP, Keff1(KIP, KIIP, KIIIP, v, alpha, limit));
                SIF.Results.AddResult(CommonStrings.STR_YsS, Keff1(KIS, KIIS, KIIIS, v, alpha, limit));

            }
            else
            {
                SIF.Results.AddResult(CommonStrings.STR_Keff, Keff2(KIP + KIS, KIIP + KIIS, KIIIP + KIIIS, v, alpha, limit));
                SIF.Results.AddResult(CommonStrings.STR_YsP, Keff2(KIP, KIIP, KIIIP, v, alpha, limit));
                SIF.Results.AddResult(CommonStrings.STR_YsS, Keff2(KIS, KIIS, KIIIS, v, alpha, limit));

            }

            SIF.Results.AddResult(CommonStrings.STR_KI, SIF.Results.dResults["Keff"]);
            // The returned Result is always empty; the values are written into SIF.Results.
            return overall;
        }
        #endregion
        public override ErrorList CheckValues(VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase currentCase)
        {
            ErrorList err = new ErrorList();
            // Ensures Errors has a slot 0, which later code indexes directly.
            if (!currentCase.Errors.ContainsKey(0)) currentCase.Errors.Add(0, err);


            // Only toughness and FAD are validated; this solver takes its Ks from user input
            // instead of a SIF solution.
            List<ICalculation> calculations = new List<ICalculation>() {
                this.Toughness,
                this.FAD,
            };

            calculations.ForEach(item =>
            {
                if (item == null)
                    err.AddUniqueError(new ErrorMessage("MissingObject", "", 0, ErrorLevel.Error));
                else
                    foreach (var err1 in item.CheckValues(currentCase))
                        err.AddUniqueError(err1);
            });

            return err;
        }

        public override void Calculate()
        {
            this.CurrentCase.FractureResults.Clear();
            // A multi-axial solve has no sensitivity or criticality rows, so an earlier run's are dropped.
            CurrentCase.GlobalResults.Clear();
            CurrentCase.Errors.Clear();

            if (!PreCheckLicense())
                return;

            FlawData memGeometry = CurrentCase.GeometryData.Clone();
            VELVETRO.CYVAVIO.DataModel.Toughness.ToughnessProperties memToughness = CurrentCase.Toughness.Clone();

            try
            {
                SetupFractureProperties();

                ErrorList errors = CheckValues();
                if (errors != null && errors.Count > 0)
                    foreach (ErrorMessage error in errors)
                        if (error.ErrorLevel == ErrorLevel.Error)
                            throw new SolverValidationException("Error in setup", errors);

                FAD.Calculate();
                BaseFAD baseFAD = FAD as BaseFAD;

                if (CurrentCase.FADSettingsBase.FADPoints == null) CurrentCase.FADSettingsBase.FADPoints = new List<FADPoint>();
                CurrentCase.FADSettingsBase.FADPoints.Clear();
                for (int i = 0; i < baseFAD.Lr.Length; i++)
                {
                    CurrentCase.FADSettingsBase.FADPoints.Add(new FADPoint(baseFAD.Lr[i], baseFAD.Kr[i]));
                }

                double[] delta_as, toughnesses;
                CalculateToughness(out delta_as, out toughnesses);

                for (int currentFracture = 0; currentFracture < CurrentCase.Toughness.NumberCalculations; currentFracture++)
                {
                    try
                    {
                        GrowFlaw(currentFracture);

                        errors = CheckValues();
                        if (errors != null && errors.Count > 0)
                            foreach (ErrorMessage error in errors)
                                if (error.ErrorLevel == ErrorLevel.Error)
                                    throw new SolverValidationException("Error in setup", errors);

                        Toughness.Calculate();

                        int LocCurrent = currentFracture;

                        LimitLoad.Calculate();

                        double LrCalculated = LimitLoad.Results.dResults[CommonStrings.STR_Lr_SigmaRef] / CurrentCase.BaseMaterial.YieldStrength;

                        if (LrCalculated < 0.0)
                            CurrentCase.Errors[0].AddUniqueError(new ErrorMessage(CommonStrings.STR_Lr, $"Lr being limited to 0 (calculated as {LrCalculated})", 0, ErrorLevel.Warning));

                        double useLr = Math.Max(0, LrCalculated);


                        // KeffCalculate must run before FindAppropriateKr, which reads the KI, YσP
                        // and YσS it writes.
                        var overall = this.KeffCalculate(toughnesses[currentFracture]);

                        Result overall1 = new Result();
                        overall1.AddResults(overall);
                        overall1.AddResults(SIF.Results);
                        overall1.AddResults(LimitLoad.Results);

                        FractureResult fResults = new FractureResult()
                        {
                            Delta_a = delta_as[currentFracture],
                            Toughness = toughnesses[currentFracture],
                            Lr = useLr,
                            a = CurrentCase.GeometryData.a,
                            c = CurrentCase.GeometryData.c,
                            p = CurrentCase.GeometryData.p,

                        };

                        if (SIF.Results.dResults.ContainsKey(CommonStrings.STR_Theta))
                        {
                            fResults.Theta = SIF.Results.dResults[CommonStrings.STR_Theta];
                        }
                        else
                        {
                            fResults.Theta = 0;
                        }
                        double Kr = FindAppropriateKr(toughnesses[currentFracture], fResults, overall1);

                        if (Kr < 0.0)
                            CurrentCase.Errors[0].AddUniqueError(new ErrorMessage(CommonStrings.STR_SIF, $"Kr being limited to 0 (calculated as {Kr})", 0, ErrorLevel.Warning));

                        fResults.Kr = Math.Max(0, Kr);
                        fResults.dKr = baseFAD.YFromX(useLr) - Kr;
                        fResults.Result = baseFAD.CheckPoint(useLr, Kr);

                        fResults.IntermediateValues.AddResults(overall1);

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
                CurrentCase.Errors[0].AddRange(solvex.Errors);
                throw;
            }
            catch (Exception ex)
            {
                CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", ex.Message, 0, ErrorLevel.Error));
                log.Debug("Known flaw solver", ex);
                throw;
            }
            finally
            {
                CurrentCase.GeometryData = memGeometry.Clone();
                CurrentCase.Toughness = memToughness.Clone();
            }
        }

        private double FindAppropriateKr(double kmat, FractureResult _fresult, Result overall)
        {

            double Kr = 0.0;

            // The user's setting is saved and restored in finally, since it is overwritten with
            // rho for this calculation only; None is saved as rho, so None is always replaced by
            // rho after a run.
            PlasticityFactorType cachedPlasticityType = CurrentCase.SecondaryStresses.PlasticityFactorType;

            if (cachedPlasticityType == PlasticityFactorType.NotSet)
                cachedPlasticityType = PlasticityFactorType.rho;

            try
            {
                // Multi-axial only uses rho
                CurrentCase.SecondaryStresses.PlasticityFactorType = PlasticityFactorType.rho;

                PlasticityCorrection plasticity = new PlasticityCorrection(SIF, _fresult, CurrentCase);
                try
                {

                    plasticity.Calculate();
                }
                catch (Exception ex)

                {
                    //needed because plasticity type has been changed
                    string warningStr = ex.Message;

                    const string ruleChange = "please choose V if needed according to Annex R.3 BS7910.";

                    // The text for V-type warnings is reworded to say that rho is still used here.
                    if (warningStr.Contains(ruleChange))
                    {
                        //change error message to say it will use rho even if V was selected. 
                        warningStr = $"Please note that {warningStr.Replace(ruleChange, null).Trim()} but rho is used";
                    }

                    CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Solver", warningStr, 0, ErrorLevel.Warning));
                }


                Kr = SIF.Results.dResults[CommonStrings.STR_KI] / kmat;

                Kr += _fresult.IntermediateValues.dResults[CommonStrings.STR_rho];
            }
            finally
            {
                CurrentCase.SecondaryStresses.PlasticityFactorType = cachedPlasticityType;
            }

            return Kr;
        }

    }
}

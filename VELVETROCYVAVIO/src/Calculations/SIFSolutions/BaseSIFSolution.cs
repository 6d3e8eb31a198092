/*
 * Base stress intensity factor (SIF) solution that concrete solutions extend by overriding its
 * virtual hooks. Every intermediate value goes into the shared Results.dResults dictionary under
 * string keys such as "Mm(0)", "YσP(90)" or "YσSR", and later steps read those keys back.
 * CommonSetup must run first: from an AssessmentCase it builds the stresses, the Mk solution, the
 * misalignment factor, the partial safety factors and the material. KI then either hands fatigue
 * solvers to KIF or gets Yσ from YSigma, which runs Mk and then the primary, secondary and
 * weight-function terms. Flaw.Theta and Flaw.FlawLocation are shared mutable state that several
 * steps change on the way.
 */
using Common.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.SafetyFactors;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.FactoryBuilder.Mk;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.ViewModel.SecondaryStresses;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions
{
    /// <summary>
    /// Raises change notices from the BaseMaterial, Flaw and Results setters. The explicit
    /// ICalculation members throw by default, so a derived solution has to supply its own Calculate
    /// and CheckValues.
    /// </summary>
    public class BaseSIFSolution : INotifyPropertyChanged, ICalculation
    {
        /// <summary>
        /// Used only by KIF and CalculateFractureMk to log an exception before rethrowing it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger("BaseSIFSolution");

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        internal void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Read-only and taken from ViewModel, so ViewModel must be assigned before this is read.
        /// </summary>
        public CalculationStandard StandardToUseForCalculation
        {
            get { return ViewModel.SIFStandard; }

        }
        public CalculationType CalculationSolver { get; set; }
        /// <summary>
        /// CommonSetup always sets this; it gets a fresh default instance unless the case turns
        /// partial safety factors on for a non-fatigue solver.
        /// </summary>
        public PartialSafetyFactors PSFs { get; set; }

        private MaterialProperties _baseMaterial;

        public MaterialProperties BaseMaterial
        {
            get { return _baseMaterial; }
            set
            {
                // Assigning the same instance again raises no PropertyChanged (reference equality
                // unless MaterialProperties overloads ==).
                if (_baseMaterial == value)
                    return;
                _baseMaterial = value;
                OnPropertyChanged("BaseMaterial");
            }
        }
        public Stresses.IPrimaryStress PrimaryStress { get; set; }
        public Stresses.ISecondaryStress SecondaryStress { get; set; }
        private FlawData m_flaw;
        /// <summary>
        /// FlawLocation chooses between single-location and paired (max) handling, and Theta
        /// chooses which Mk entries are read. KIF, CalculateFractureMk, YSigma, YSigmaP and YSigmaS
        /// all write Theta, and it must be set before any of them runs.
        /// </summary>
        protected FlawData Flaw
        {
            get { return m_flaw; }
            set
            {
                if (m_flaw == value)
                    return;
                m_flaw = value;
                OnPropertyChanged("Flaw");
            }
        }

        /// <summary>
        /// KIF reads index 0 for a, index 1 for c and index 2 for p as keys into Results.dResults,
        /// so each entry used must already be in the dictionary by then.
        /// </summary>
        public string[] SIFLocationStringsForFatigue { get; set; }
        VELVETRO.CYVAVIO.Types.Result m_Results;
        /// <summary>
        /// The getter creates an empty Result on demand, so it never returns null, even after null
        /// has been assigned through the setter.
        /// </summary>
        public VELVETRO.CYVAVIO.Types.Result Results
        {
            get
            {
                if (m_Results == null)
                    m_Results = new VELVETRO.CYVAVIO.Types.Result();
                return m_Results;
            }
            set
            {
                if (m_Results == value)
                    return;
                m_Results = value;
                OnPropertyChanged("Results");
            }
        }
        public Mk.BaseMk MkSolution { get; set; }
        /// <summary>
        /// Set by CommonSetup: 1.0 unless the case carries misalignment data.
        /// </summary>
        public double Misalignment { get; set; }
        public IVMFlaw ViewModel { get; set; }

        public virtual VELVETRO.CYVAVIO.Types.Result GetResults()
        {
            return this.Results;
        }

        /// <summary>
        /// Each solution lists ICalculation itself, so these reach its own Calculate and
        /// CheckValues through the interface.
        /// </summary>
        public void Calculate()
        {
            ((ICalculation)this).Calculate();
        }

        /// <summary>
        /// The cast makes a derived class's own ICalculation implementation run in place of the
        /// throwing defaults below.
        /// </summary>
        public ErrorList CheckValues()
        {
            return ((ICalculation)this).CheckValues();
        }

        public ErrorList CheckValues(AssessmentCase acase)
        {
            return ((ICalculation)this).CheckValues(acase);
        }

        /// <summary>
        /// Puts the runtime type name in the message, so the error shows which solution lacks an
        /// override.
        /// </summary>
        void ICalculation.Calculate()
        {
            throw new NotImplementedException(GetType().FullName + " has no Calculate");
        }

        ErrorList ICalculation.CheckValues()
        {
            throw new NotImplementedException(GetType().FullName + " has no CheckValues");
        }

        /// <summary>
        /// Ignores acase and passes the call to the parameterless CheckValues, which throws unless
        /// a derived class implements it.
        /// </summary>
        ErrorList ICalculation.CheckValues(AssessmentCase acase)
        {
            return ((ICalculation)this).CheckValues();
        }

        public event EventHandler ResultsReady;

        /// <summary>
        /// Empty hook; the base solution has no SIF locations to switch between.
        /// </summary>
        public virtual void SwitchSIFLocation(int location)
        {

        }

        /// <summary>
        /// Identity hook: by default the lower bound height equals the value passed in.
        /// </summary>
        public virtual double GetLowerBoundHeight(double currentVal)
        {
            return currentVal;
        }

        public FlawLocation SIFLocation { get; set; }
        public FlawLocation[] SIFLocations { get; set; }

        /// <summary>
        /// The direct cast throws InvalidCastException if the factory returns an object that is not
        /// an IVMFlaw.
        /// </summary>
        public void CommonSetup(AssessmentCase acase)
        {
            this.CommonSetup(acase, (IVMFlaw)GeometryFactory.ViewModelFactory(acase));
        }

        /// <summary>
        /// vm.Flaw must be assigned before MkFactory receives vm, so the Mk solution is built on
        /// this case's geometry. Note that the PSFs step writes to this.ViewModel, not to vm.
        /// </summary>
        public void CommonSetup(AssessmentCase acase, IVMFlaw vm)
        {
            vm.Flaw = acase.GeometryData;

            CalculationSolver = acase.CalculationSolver;

            PrimaryStress = new Stresses.PrimaryStress(acase);

            SecondaryStress = new Stresses.SecondaryStress(acase);

            MkSolution = MkFactory.FactoryBuilder(acase.GeometryData.MkSolution, vm);

            // Reset on every setup so that no factor from an earlier case carries over when this
            // case has no misalignment.
            Misalignment = 1.0;

            if (acase.Misalignment != null)
            {
                var calculator = new Stresses.MisalignmentCalculator(acase.Misalignment);
                calculator.Calculate();

                // Read from acase.Misalignment only after the calculator has run over that same
                // object.
                this.Misalignment = acase.Misalignment.OverallMisalignmentFactor;
            }

            PSFs = new PartialSafetyFactors();
            // FatigueBackwards is excluded as well as Fatigue, so both fatigue solvers keep the
            // default PSFs instance.
            if (acase.PSFs != null && acase.PSFs.UsePartialSafetyFactors && acase.CalculationSolver != CalculationType.Fatigue && acase.CalculationSolver != CalculationType.FatigueBackwards)
            {//Partial safety factors for stress are only used in the Sif calculations, Fatigue calculations have their own stress factor
                PSFs = acase.PSFs;
                this.ViewModel.PSFs = acase.PSFs;
            }

            // Goes through the BaseMaterial setter, so a PropertyChanged notice is raised when the
            // reference differs.
            this.BaseMaterial = acase.BaseMaterial.Clone();
        }

        /// <summary>
        /// True only at the max location when one of the three Mm pairs is fully present. Unlike
        /// MmResults it ignores the KI(Inside)/KI(Outside) pair: a dictionary holding only those
        /// two keys gives false here, yet MmResults would return {"Inside","Outside"}.
        /// </summary>
        private bool ResultsContains2Mm()
        {
            if (this.Flaw.FlawLocation == FlawLocation.max && Results.dResults.ContainsKey("Mm(0)") && Results.dResults.ContainsKey("Mm(90)"))
                return true;
            if (this.Flaw.FlawLocation == FlawLocation.max && Results.dResults.ContainsKey("Mm(Inside)") && Results.dResults.ContainsKey("Mm(Outside)"))
                return true;
            if (this.Flaw.FlawLocation == FlawLocation.max && Results.dResults.ContainsKey("Mm(Surface)") && Results.dResults.ContainsKey("Mm(Deepest)"))
                return true;

            return false;
        }

        /// <summary>
        /// Returns the suffix pair of the first pattern, in table order, whose two keys both exist,
        /// or null when the location is not max or nothing matches. Example: with Mm(Inside),
        /// Mm(Outside), Mm(0) and Mm(90) all present it returns {"0","90"}, because that row comes
        /// first.
        /// </summary>
        public string[] MmResults()
        {
            if (this.Flaw.FlawLocation != FlawLocation.max)
            {
                return null;
            }

            var keys = Results.dResults.Keys;
            var results = new KeyValuePair<string, string[]>[]
            {
                new KeyValuePair<string, string[]>("Mm", new[]{"0", "90"}),
                new KeyValuePair<string, string[]>("Mm", new[]{"Inside", "Outside"}),
                new KeyValuePair<string, string[]>("Mm", new[]{"Surface", "Deepest" }),
                new KeyValuePair<string, string[]>("KI", new[]{"Inside", "Outside"}),
            };

            foreach (var r in results)
            {
                // The flag is cleared if either key is missing; the loop does not stop early, but
                // the outcome is the same.
                var contains = true;
                foreach (var href in r.Value)
                {
                    if(!keys.Contains($"{r.Key}({href})"))
                    {
                        contains = false;
                    }
                }

                if (contains)
                    return r.Value;
            }
            return null;
        }

        /// <summary>
        /// Fatigue K. It saves FlawLocation and Theta, forces the max location, runs Mk at 0, 90
        /// and, when p is used, -90, then computes YσP and forms each K as the stored Y times
        /// sqrt(π·ViewModel.a). The parameter a is not used. Example: stored Y 1.2 with ViewModel.a
        /// = 0.005 gives sqrt(0.015708) = 0.12533, so KIa = 0.1504.
        /// </summary>
        public virtual double KIF(double a)
        {
            // Fatigue needs the location keys; solutions that never set them cannot run the
            // fatigue solver.
            if (SIFLocationStringsForFatigue == null || SIFLocationStringsForFatigue.Length == 0)
            {
                throw new NotImplementedException(string.Format("{0} does not implement the fatigue solver yet", GetType().FullName));
            }

            var oldItem = this.Flaw.FlawLocation;
            var oldTheta = this.Flaw.Theta;
            try
            {
                //Need to get all three Kis
                this.Flaw.FlawLocation = FlawLocation.max;
                if (MkSolution != null)
                {
                    this.Flaw.Theta = 0;
                    this.MkSolution.Calculate();
                    this.Results.AddResults(MkSolution.Results);

                    this.Flaw.Theta = 90;
                    this.MkSolution.Calculate();
                    this.Results.AddResults(MkSolution.Results);

                    if (this.ViewModel.UsesP)
                    {
                        this.Flaw.Theta = -90;
                        this.MkSolution.Calculate();
                        this.Results.AddResults(MkSolution.Results);
                    }
                }

                // Theta goes back before YSigmaP, which sets Theta again (to 90, 0 or -90) when
                // paired results exist; the finally block restores it once more.
                this.Flaw.Theta = oldTheta;

                this.YSigmaP();

                //Set the KI values from the Ycc results
                if (this.ViewModel.UsesA)
                {
                    Results.AddResult("KIa", this.Results.dResults[SIFLocationStringsForFatigue[0]] * Math.Sqrt(Math.PI * ViewModel.a));
                }
                if (this.ViewModel.UsesC)
                {
                    Results.AddResult("KIc", this.Results.dResults[SIFLocationStringsForFatigue[1]] * Math.Sqrt(Math.PI * ViewModel.a));
                }
                if (this.ViewModel.UsesP)
                {
                    Results.AddResult("KIp", this.Results.dResults[SIFLocationStringsForFatigue[2]] * Math.Sqrt(Math.PI * ViewModel.a));
                }


                // The K values come out only through the KIa, KIc and KIp entries in Results; the
                // return value is always 0.
                return 0;

            }
            catch (Exception ex)
            {
                _logger.Error("KIF calculation", ex);
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the caller's location and angle survive a
                // failed Mk or Y calculation.
                this.Flaw.FlawLocation = oldItem;
                this.Flaw.Theta = oldTheta;
            }
        }

        /// <summary>
        /// Non-fatigue K: KI_1 = KIXFactor·sqrt(πa) and KI = YSigma()·KI_1. Example: Yσ = 150, a =
        /// 0.01, factor 1 gives sqrt(0.0314159) = 0.17725, so KI = 26.59. YSigma must run first
        /// because it writes the Yσ keys that the primary/secondary split below reads.
        /// </summary>
        protected virtual double KI(double a)
        {
            if (this.CalculationSolver == CalculationType.Fatigue || this.CalculationSolver == CalculationType.FatigueBackwards)
            {
                return this.KIF(a);
            }

            var KI_1 = KIXFactor() * Math.Sqrt(Math.PI * a);
            var Result = this.YSigma() * KI_1;

            Results.AddResult("Pm", this.Pm());
            Results.AddResult("Pb", this.Pb());

            // The keyed Yσ, YσP, YσS, YσPW and YσSW entries come from YSigma; the indexer throws
            // KeyNotFoundException if any one is missing.
            if (this.ResultsContains2Mm())
            {
                var mms = this.MmResults();
                foreach (var key in mms)
                {
                    // If Mm results are two so will YSigma and YSigmas
                    var finalResultName = string.Format("Yσ({0})", key);
                    var yspKey = string.Format("YσP({0})", key);
                    var yssKey = string.Format("YσS({0})", key);
                    var yspwKey = string.Format("YσPW({0})", key);
                    var ysswKey = string.Format("YσSW({0})", key);

                    // Now add two new values of Ki equal to (primary_load_stress + Weight_primary_load_stress) x SQRT(PI x a)
                    Results.AddResult(string.Format("KIP({0})", key), (Results.dResults[yspKey] + Results.dResults[yspwKey]) * KI_1);

                    // Now add two new values of Ki equal to (secondary_load_stress + Weight_secondary_load_stress) x SQRT(PI x a)
                    Results.AddResult(string.Format("KIS({0})", key), (Results.dResults[yssKey] + Results.dResults[ysswKey]) * KI_1);

                    Results.AddResult(string.Format("KI({0})", key), Results.dResults[finalResultName] * KI_1);
                }
            }
            else
            {
                // Single location: uses the unsuffixed keys that YSigma always writes.
                Results.AddResult("KIP", (Results.dResults["YσP"] + Results.dResults["YσPW"]) * KI_1);
                Results.AddResult("KIS", (Results.dResults["YσS"] + Results.dResults["YσSW"]) * KI_1);
            }

            // Overall KI taken from the Yσ of the governing location chosen in YSigma.
            Results.AddResult("KI", Result);

            return Result;
        }

        /// <summary>
        /// Does nothing without an Mk solution. At the max location it runs Mk at Theta 0 and then
        /// 90 and merges both result sets; otherwise it runs once at the Theta YSigma has just set.
        /// Theta is restored either way.
        /// </summary>
        private void CalculateFractureMk()
        {
            if (MkSolution == null) return;

            var oldValue = this.Flaw.Theta;
            try
            {
                if (this.Flaw.FlawLocation == FlawLocation.max)
                {
                    // Use MK nu with Theta=0 and Theta=90 to calculate every location
                    this.Flaw.Theta = 0;
                    this.MkSolution.Calculate();
                    this.Results.AddResults(MkSolution.Results);

                    this.Flaw.Theta = 90;
                    this.MkSolution.Calculate();
                    this.Results.AddResults(MkSolution.Results);
                }
                else
                {
                    this.MkSolution.Calculate();
                    this.Results.AddResults(MkSolution.Results);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("MK calculation", ex);
                throw;
            }
            finally
            {
                this.Flaw.Theta = oldValue;
            }

        }

        /// <summary>
        /// Maps the location to an angle: deepest or inside gives 90, and any location other than
        /// max or other gives 0. It then runs Mk and builds Yσ from the primary, secondary and both
        /// weight-function terms, either for one location or as the larger of a paired pair.
        /// </summary>
        protected virtual double YSigma()
        {
            double Result = 0;

            //Ensure Mk has been called with the correct values
            if (this.Flaw.FlawLocation != FlawLocation.max && this.Flaw.FlawLocation != FlawLocation.other) //!= Normal
            {
                if (this.Flaw.FlawLocation == FlawLocation.deepest || this.Flaw.FlawLocation == FlawLocation.inside)
                    this.Flaw.Theta = 90; //вертикальный
                else
                    this.Flaw.Theta = 0; //Horizontal
            }

            CalculateFractureMk();

            //No results for max flaw location so use Theta = 0 as normal
            if (this.Flaw.FlawLocation == FlawLocation.max && !ResultsContains2Mm())
            {
                YSigmaP();
                YSigmaS();
                YSigmaPW();
                YSigmaSW();
            }

            if (ResultsContains2Mm())
            {
                var keys = this.MmResults();

                double[] YSigmaAs = new double[] { Results.dResults[$"YσP({keys[0]})"], Results.dResults[$"YσP({keys[1]})"] };
                double[] YSigmaSs = new double[] { Results.dResults[$"YσS({keys[0]})"], Results.dResults[$"YσS({keys[1]})"] };
                double[] YSigmaPWs = new double[] { Results.dResults[$"YσPW({keys[0]})"], Results.dResults[$"YσPW({keys[1]})"] };
                double[] YSigmaSWs = new double[] { Results.dResults[$"YσSW({keys[0]})"], Results.dResults[$"YσSW({keys[1]})"] };

                // Theta and the location within the flaw are important for these calculations
                double TotalYSigma = 0;
                int Max = 0; //Ysigama_0,  1 = Ysigma_1

                if (this.PrimaryStress.PrimaryStresses.WeightFunction == null || !this.PrimaryStress.PrimaryStresses.UseWeightFunction)
                {
                    // Only the local copies are zeroed; the keyed YσPW entries stay in Results as
                    // they are.
                    for (int x = 0; x < YSigmaAs.Length; x++)
                        YSigmaPWs[x] = 0;


                }

                // The location with the larger total governs, and a tie keeps index 0. Example:
                // totals 120 at "0" and 135 at "90" give Max = 1, so Yσ = 135 and Theta = 90 is
                // recorded.
                if ((YSigmaAs[0] + YSigmaPWs[0] + YSigmaSs[0] + YSigmaSWs[0]) < (YSigmaAs[1] + YSigmaPWs[1] + YSigmaSs[1] + YSigmaSWs[1]))
                {
                    Max = 1; //M_1
                }

                for (int i = 0; i < 2; i++)
                {
                    TotalYSigma = YSigmaAs[i] + YSigmaPWs[i] + YSigmaSs[i] + YSigmaSWs[i];
                    this.Results.AddResult($"Yσ({keys[i]})", TotalYSigma);
                }

                this.Results.AddResult("YσP", YSigmaAs[Max]);
                this.Results.AddResult("YσS", YSigmaSs[Max]);
                this.Results.AddResult("YσPW", YSigmaPWs[Max]);
                this.Results.AddResult("YσSW", YSigmaSWs[Max]);

                Result = YSigmaAs[Max] + YSigmaPWs[Max] + YSigmaSs[Max] + YSigmaSWs[Max];

                double theta = 0;
                // Numeric suffixes are angles; names such as "Inside" fail to parse and are
                // recorded as "K Location" instead.
                if (double.TryParse(keys[Max], out theta))
                    this.Results.AddResult("Theta", theta);
                else
                    this.Results.AddResult("K Location", keys[Max]);
            }
            else
            {
                // Single location: each term is computed once and the four are summed.
                double YSigmaA = YSigmaP();
                double ySigmaS = YSigmaS();
                double ySigmaPW = YSigmaPW();
                double ySigmaSW = YSigmaSW();

                this.Results.AddResult("YσP", YSigmaA);
                this.Results.AddResult("YσS", ySigmaS);
                this.Results.AddResult("YσPW", ySigmaPW);
                this.Results.AddResult("YσSW", ySigmaSW);
                Result = YSigmaA + ySigmaPW + ySigmaS + ySigmaSW;
            }

            // Otherwise the Theta angle has already been set and isn't locating up or down within the end flaw
            if (this.Flaw.FlawLocation == FlawLocation.other)
                this.Results.AddResult("Theta", this.Flaw.Theta);

            this.Results.AddResult("Yσ", Result);

            return Result;
        }

        /// <summary>
        /// Example: with every factor equal to 1 (Kt, Mk, fw, M, Mm, Mb, Km) and Pm = 100, Pb = 50,
        /// the result is 150; with Km = 1.1 the bending part becomes 50 + 0.1·100 = 60, giving 160.
        /// The membrane term uses PmMembrane while the Km term uses Pm.
        /// </summary>
        private double CalculateYsigmaP(double Mm, double Mb, double Mkm, double Mkb)
        {
            //YsigmaP = (Ktm * Mkm * fwm * Mm * Pm + (Ktb * Mkb * fwb * Mb * (Pb + (Km - 1) * Pm))) * (M * fw);
            return (Ktm() * Mkm * fwm() * Mm * PmMembrane()+ (Ktb() * Mkb * fwb() * Mb * (Pb() + (Km() - 1) * Pm())))
                * (M() * fw());
        }

        /// <summary>
        /// Example: Mm = 1.1, Qm = 20, Mb = 0.9, Qb = 10 gives 22 + 9 = 31.
        /// </summary>
        private double CalculateYsigmaS(double Mm, double Mb, double Qm, double Qb)
        {
            return Mm * Qm + Mb * Qb;
        }

        /// <summary>
        /// Multiplier on sqrt(πa) in KI; 1 unless overridden.
        /// </summary>
        protected virtual double KIXFactor()
        {
            return 1.0;
        }

        /// <summary>
        /// Looks Mk up by the angle formatted into the key (90 gives "Mkm(90)") and returns 1 when
        /// that entry is missing.
        /// </summary>
        private double Mkm(double theta)
        {
            string mkm = string.Format("Mkm({0})", theta);
            if (Results.dResults.ContainsKey(mkm))
                return Results.dResults[mkm];
            else
                return 1;
        }

        private double Mkb(double theta)
        {
            string mkb = string.Format("Mkb({0})", theta);
            if (Results.dResults.ContainsKey(mkb))
                return Results.dResults[mkb];
            else
                return 1;
        }

        /// <summary>
        /// Computes the default from the overridable Mm, Mb, Mkm and Mkb. When paired results exist
        /// it also computes the first location with Mk at 0 and the second with Mk at 90, stores
        /// both, and returns the larger. It sets Flaw.Theta and does not restore it.
        /// </summary>
        protected virtual double YSigmaP()
        {
            double Result = CalculateYsigmaP(Mm(), Mb(), Mkm(), Mkb());
            double[] YSigmaPs = new double[] { Result, Result };

            if (this.ResultsContains2Mm())
            {
                var mmkeys = MmResults();

                double mm0 = Mm();
                double mm1 = Results.dResults[string.Format("Mm({0})", mmkeys[0])];

                // The Theta left here is the one YSigmaS later uses for its default Qm(Flaw.Theta)
                // and Qb(Flaw.Theta) when YSigma calls both.
                if (Mm() == Results.dResults[$"Mm({mmkeys[0]})"])
                    Flaw.Theta = 90;
                else
                    Flaw.Theta = 0;

                YSigmaPs[0] = CalculateYsigmaP(Results.dResults[string.Format("Mm({0})", mmkeys[0])],
                                            Results.dResults[string.Format("Mb({0})", mmkeys[0])],
                                            Mkm(0), Mkb(0));

                YSigmaPs[1] = CalculateYsigmaP(Results.dResults[string.Format("Mm({0})", mmkeys[1])],
                                            Results.dResults[string.Format("Mb({0})", mmkeys[1])],
                                            Mkm(90), Mkb(90));

                Results.AddResult($"YσP({mmkeys[0]})", YSigmaPs[0]);
                Results.AddResult($"YσP({mmkeys[1]})", YSigmaPs[1]);

                if (this.ViewModel.UsesP && this.CalculationSolver == CalculationType.Fatigue)
                {//Python only recorded two results with the two Thetas 0 and 90, also calculating with a theta of -90, but not recording the result
                    Flaw.Theta = -90;
                    Results.AddResult("YσP(-90)", CalculateYsigmaP(Results.dResults["Mm(-90)"],
                                            Results.dResults["Mb(-90)"],
                                            Mkm(-90), Mkb(-90)));
                }

                // Example: 140 and 155 give 155.
                Result = Math.Max(YSigmaPs[0], YSigmaPs[1]);
            }

            
            // Km and M are recorded next to YσP; the base M() also records "M" itself.
            Results.AddResult("Km", Km());
            Results.AddResult("M", M());
            Results.AddResult("YσP", Result);

            return Result;
        }

        /// <summary>
        /// Removes "YσS" from the key to find the Qm entry: "YσSR" gives "QmR", "YσSP" gives "QmP",
        /// and "" gives "Qm". That entry's value is copied into "Qm used", replacing any earlier
        /// one; the indexer throws if the entry is missing.
        /// </summary>
        private void RecordAppropriateQm(string key)
        {
            var qmkey = $"Qm{key.Replace("YσS", "")}";

            //Qm
            if (Results.dResults.ContainsKey("Qm used"))
            {
                Results.dResults["Qm used"] = Results.dResults[qmkey];
            }
            else
            {
                Results.dResults.Add("Qm used", Results.dResults[qmkey]); //With Relaxation
            }
        }

        /// <summary>
        /// Switches to the stored relaxed value under key. The previous YσS is kept as YσSNormal
        /// (per location when paired) and YσS is replaced by the relaxed entries. The value
        /// returned is the unsuffixed relaxed value.
        /// </summary>
        private double UseRelaxationIfBetter(string key)
        {
            var YSigmaS = Results.dResults[key];
            RecordAppropriateQm(key);
            //The higher of the results of the Mm results will be returned as this is the result used
            var YSigmaSs = new double[] { YSigmaS, YSigmaS };

            if (ResultsContains2Mm())
            {
                var mmkeys = MmResults();

                var greater = Mm() == Results.dResults[$"Mm({mmkeys[0]})"] ? 1 : 0;

                YSigmaSs[greater] = Results.dResults[string.Format("{1}({0})", mmkeys[greater], key)];

                Results.AddResult(string.Format("YσSNormal({0})", mmkeys[0]), Results.dResults[$"YσS({mmkeys[0]})"]);
                Results.AddResult(string.Format("YσSNormal({0})", mmkeys[1]), Results.dResults[$"YσS({mmkeys[1]})"]);
                Results.AddResult($"YσS({mmkeys[0]})", Results.dResults[string.Format("{1}({0})", mmkeys[0], key)]);
                Results.AddResult($"YσS({mmkeys[1]})", Results.dResults[string.Format("{1}({0})", mmkeys[1], key)]);
            }
            else
            {
                Results.AddResult("YσSNormal", Results.dResults["YσS"]);

                Results.AddResult("YσS", Results.dResults[key]);
            }

            return YSigmaS;
        }

        /// <summary>
        /// Chooses the lower of the proof and the relaxed values; a tie chooses the proof value.
        /// Example: YσSP = 40 and YσSR = 35 select "YσSR".
        /// </summary>
        private double UseBestOfBothRelaxedValues()
        {
            var key = Results.dResults["YσSP"] > Results.dResults["YσSR"] ? "YσSR" : "YσSP";
            RecordAppropriateQm(key);
            var YSigmaS = Results.dResults[key];
            //The higher of the results of the Mm results will be returned as this is the result used
            var YSigmaSs = new double[] { YSigmaS, YSigmaS };

            if (ResultsContains2Mm())
            {
                var mmkeys = MmResults();

                var greater = Mm() == Results.dResults[$"Mm({mmkeys[0]})"] ? 1 : 0;

                YSigmaSs[greater] = Results.dResults[string.Format("{1}({0})", mmkeys[greater], key)];

                Results.AddResult(string.Format("YσSNormal({0})", mmkeys[0]), Results.dResults[$"YσS({mmkeys[0]})"]);
                Results.AddResult(string.Format("YσSNormal({0})", mmkeys[1]), Results.dResults[$"YσS({mmkeys[1]})"]);
                Results.AddResult($"YσS({mmkeys[0]})", Results.dResults[string.Format("{1}({0})", mmkeys[0], key)]);
                Results.AddResult($"YσS({mmkeys[1]})", Results.dResults[string.Format("{1}({0})", mmkeys[1], key)]);
            }
            else
            {
                Results.AddResult("YσSNormal", Results.dResults["YσS"]);

                Results.AddResult("YσS", Results.dResults[key]);
            }

            return YSigmaS;
        }

        /// <summary>
        /// Returns 0 when neither option is on. YSigmaS calls it only when at least one is on.
        /// </summary>
        private double UseRelaxedValue()
        {
            double YsigmaS = 0;
            // Use the maximum value of either the Fatigue i.e. Relaxed Ysigma or Proof i.e. 
            if (this.PrimaryStress.ConsiderProofRelaxation && this.SecondaryStress.TryRelaxation)
            {
                YsigmaS = UseBestOfBothRelaxedValues();
            }
            else if (this.PrimaryStress.ConsiderProofRelaxation)
            {
                YsigmaS = UseRelaxationIfBetter("YσSP");
            }
            else if (this.SecondaryStress.TryRelaxation)
            {
                YsigmaS = UseRelaxationIfBetter("YσSR");
            }

            return YsigmaS;
        }

        /// <summary>
        /// Y for secondary stress with the relaxed Qm. With paired results only the slot at index
        /// greater is recomputed with that location's Mm and Mb; the other slot keeps the default.
        /// Example: Mm() = 1.2 = Mm(0) gives greater = 1, so slot 1 uses Mm(90) and Mb(90). Qb
        /// comes from the current Flaw.Theta.
        /// </summary>
        private void CalculateRelaxation()
        {
            var YSigmaSs = new double[2];
            var YSigmaSDefault = CalculateYsigmaS(Mm(), Mb(), SecondaryStress.QmRelaxed(), Qb(Flaw.Theta));
            YSigmaSs[0] = YSigmaSDefault;
            YSigmaSs[1] = YSigmaSDefault;
            Results.AddResult("QmR", SecondaryStress.QmRelaxed());

            if (ResultsContains2Mm())
            {
                var mmkeys = MmResults();

                var greater = Mm() == Results.dResults[$"Mm({mmkeys[0]})"] ? 1 : 0;

                YSigmaSs[greater] = CalculateYsigmaS(Results.dResults[string.Format("Mm({0})", mmkeys[greater])],
                                            Results.dResults[string.Format("Mb({0})", mmkeys[greater])],
                                            SecondaryStress.QmRelaxed(), Qb(Flaw.Theta));

                Results.AddResult($"YσSR({mmkeys[0]})", YSigmaSs[0]);
                Results.AddResult($"YσSR({mmkeys[1]})", YSigmaSs[1]);
            }

            Results.AddResult("YσSR", YSigmaSDefault);
        }

        /// <summary>
        /// Same as CalculateRelaxation, using the proof Qm and the YσSP keys.
        /// </summary>
        private void CalculateProof()
        {
            double[] YSigmaSs = new double[2];
            double YSigmaSDefault = CalculateYsigmaS(Mm(), Mb(), SecondaryStress.QmProof(), Qb(Flaw.Theta));
            YSigmaSs[0] = YSigmaSDefault;
            YSigmaSs[1] = YSigmaSDefault;
            Results.AddResult("QmP", SecondaryStress.QmProof());

            if (ResultsContains2Mm())
            {
                var mmkeys = MmResults();
                var greater = Mm() == Results.dResults[$"Mm({mmkeys[0]})"] ? 1 : 0;

                YSigmaSs[greater] = CalculateYsigmaS(Results.dResults[string.Format("Mm({0})", mmkeys[greater])],
                                            Results.dResults[string.Format("Mb({0})", mmkeys[greater])],
                                            SecondaryStress.QmProof(), Qb(Flaw.Theta));

                Results.AddResult($"YσSP({mmkeys[0]})", YSigmaSs[0]);
                Results.AddResult($"YσSP({mmkeys[1]})", YSigmaSs[1]);
            }

            Results.AddResult("YσSP", YSigmaSDefault);
        }

        /// <summary>
        /// Zero, and zero paired entries, when the primary weight function is off. Otherwise the
        /// paired branch reads "YσW(key)" entries, which must be in Results once WeightFunction has
        /// run, moves them to "YσPW(key)" and deletes them. "YσW" is removed in both cases, so the
        /// secondary term's later call cannot read primary values.
        /// </summary>
        private double YSigmaPW()
        {
            if (this.PrimaryStress.UseWeightFunction == false)
            {
                Results.AddResult("YσPW", 0.0);

                if (ResultsContains2Mm())
                {
                    var mmkeys = MmResults();

                    double mm0 = Mm();
                    double mm1 = Results.dResults[string.Format("Mm({0})", mmkeys[0])];

                    Results.AddResult($"YσPW({mmkeys[0]})", 0.0);
                    Results.AddResult($"YσPW({mmkeys[1]})", 0.0);
                }
                return 0;
            }

            double YsigmaPW = WeightFunction(this.PrimaryStress.PrimaryStresses.WeightFunction.PolynomialParameters);

            if (ResultsContains2Mm())
            {
                var mmkeys = MmResults();

                double mm0 = Mm();
                double mm1 = Results.dResults[string.Format("Mm({0})", mmkeys[0])];

                Results.AddResult($"YσPW({mmkeys[0]})", Results.dResults[$"YσW({mmkeys[0]})"]);
                Results.AddResult($"YσPW({mmkeys[1]})", Results.dResults[$"YσW({mmkeys[1]})"]);

                Results.dResults.Remove($"YσW({mmkeys[0]})");
                Results.dResults.Remove($"YσW({mmkeys[1]})");
            }

            Results.dResults.Remove("YσW");
            return YsigmaPW;
        }

        /// <summary>
        /// The weight function applies only when the secondary stress type is the Annex Q weight
        /// function and it is switched on; otherwise this mirrors the zero path of YSigmaPW.
        /// </summary>
        private double YSigmaSW()
        {
            if (this.SecondaryStress.SecondaryStresses.SecondaryStressType != SecondaryStressType.AnnexQWeightFunction || this.SecondaryStress.UseWeightFunction == false)
            {
                Results.AddResult("YσSW", 0.0);
                if (ResultsContains2Mm())
                {
                    var mmkeys = MmResults();

                    double mm0 = Mm();
                    double mm1 = Results.dResults[string.Format("Mm({0})", mmkeys[0])];

                    Results.AddResult($"YσSW({mmkeys[0]})", 0.0);
                    Results.AddResult($"YσSW({mmkeys[1]})", 0.0);
                }

                return 0;
            }

            double YsigmaSW = WeightFunction(this.SecondaryStress.SecondaryStresses.WeightFunction.PolynomialParameters);

            if (ResultsContains2Mm())
            {
                var mmkeys = MmResults();

                double mm0 = Mm();
                double mm1 = Results.dResults[string.Format("Mm({0})", mmkeys[0])];

                Results.AddResult($"YσSW({mmkeys[0]})", Results.dResults[$"YσW({mmkeys[0]})"]);
                Results.AddResult($"YσSW({mmkeys[1]})", Results.dResults[$"YσW({mmkeys[1]})"]);

                Results.dResults.Remove($"YσW({mmkeys[0]})");
                Results.dResults.Remove($"YσW({mmkeys[1]})");
            }

            Results.dResults.Remove("YσW");
            return YsigmaSW;
        }

        /// <summary>
        /// Default secondary Y at the current Theta, plus relaxed and proof variants when enabled,
        /// plus per-location values with Q at 0 and 90 when paired. If any enabled variant is below
        /// the default, UseRelaxedValue replaces YσS and the return value; otherwise YσSNormal
        /// records the unrelaxed values.
        /// </summary>
        protected virtual double YSigmaS()
        {
            double[] YSigmaSs = new double[2];
            double YSigmaSDefault = CalculateYsigmaS(Mm(), Mb(), Qm(Flaw.Theta), Qb(Flaw.Theta));
            YSigmaSs[0] = YSigmaSDefault;
            YSigmaSs[1] = YSigmaSDefault;

            Results.AddResult("Qm", Qm(Flaw.Theta));
            Results.AddResult("Qb", Qb(Flaw.Theta));

            if (this.SecondaryStress.TryRelaxation)
            {
                CalculateRelaxation();
            }

            if (this.PrimaryStress.ConsiderProofRelaxation)
            {
                CalculateProof();
            }
            if (ResultsContains2Mm())
            {
                var mmkeys = MmResults();

                double mm0 = Mm();
                double mm1 = Results.dResults[string.Format("Mm({0})", mmkeys[0])];

                // Theta is changed only for the paired block and restored at its end, so the
                // caller's angle survives.
                double oldValue = this.Flaw.Theta;

                if (Mm() == Results.dResults[$"Mm({mmkeys[0]})"])
                    this.Flaw.Theta = 90;
                else
                    this.Flaw.Theta = 0;

                YSigmaSs[0] = CalculateYsigmaS(Results.dResults[string.Format("Mm({0})", mmkeys[0])],
                                            Results.dResults[string.Format("Mb({0})", mmkeys[0])],
                                            Qm(0), Qb(0));

                YSigmaSs[1] = CalculateYsigmaS(Results.dResults[string.Format("Mm({0})", mmkeys[1])],
                                            Results.dResults[string.Format("Mb({0})", mmkeys[1])],
                                            Qm(90), Qb(90));

                Results.AddResult($"YσS({mmkeys[0]})", YSigmaSs[0]);
                Results.AddResult($"YσS({mmkeys[1]})", YSigmaSs[1]);

                Results.AddResult($"Qm+Qtm({mmkeys[0]})", Qm(0));
                Results.AddResult($"Qm+Qtm({mmkeys[1]})", Qm(90));

                Results.AddResult($"Qb+Qtb({mmkeys[0]})", Qb(0));
                Results.AddResult($"Qb+Qtb({mmkeys[1]})", Qb(90));

                this.Flaw.Theta = oldValue;

            }

            Results.AddResult("YσS", YSigmaSDefault);
            // Points "Qm used" at the plain "Qm" entry; UseRelaxedValue may point it at QmR or QmP
            // next.
            RecordAppropriateQm("");
            //If the relaxed value is actually higher than the normal values, we should be using the relaxed value
            if (this.SecondaryStress.TryRelaxation && YSigmaSDefault > Results.dResults["YσSR"] || this.PrimaryStress.ConsiderProofRelaxation && YSigmaSDefault > Results.dResults["YσSP"])
            {
                YSigmaSDefault = UseRelaxedValue();
            }
            else if (this.SecondaryStress.TryRelaxation || this.PrimaryStress.ConsiderProofRelaxation)
            {
                if (ResultsContains2Mm())
                {
                    var mmkeys = MmResults();
                    var greater = Mm() == Results.dResults[$"Mm({mmkeys[0]})"] ? 1 : 0;

                    Results.AddResult(string.Format("YσSNormal({0})", mmkeys[0]), YSigmaSs[0]);
                    Results.AddResult(string.Format("YσSNormal({0})", mmkeys[1]), YSigmaSs[1]);
                }
                else
                {
                    Results.AddResult("YσSNormal", YSigmaSDefault);
                }
            }
            return YSigmaSDefault;
        }

        /// <summary>
        /// Base returns 0 and writes no "YσW" keys; the paired branches of YSigmaPW and YSigmaSW
        /// need an override that does.
        /// </summary>
        public virtual double WeightFunction(double[] polynomialParameters)
        {
            return 0;
        }

        /// <summary>
        /// Bulging-type multiplier hook; records 1.0 each time it is called.
        /// </summary>
        protected virtual double M()
        {
            Results.AddResult("M", 1.0);
            return 1;
        }

        /// <summary>
        /// Membrane stress used in the first term of CalculateYsigmaP; same as Pm unless
        /// overridden.
        /// </summary>
        public virtual double PmMembrane()
        {
            return this.Pm();
        }

        protected virtual double Ktm()
        {
            return PrimaryStress.Ktm();
        }

        protected virtual double Ktb()
        {
            return PrimaryStress.Ktb();
        }

        /// <summary>
        /// Uses the entry for the current Theta and falls back to "Mkm(0)", which throws if that
        /// entry is missing too. Unlike Mkm(theta), it returns 1 only when there is no Mk solution
        /// at all.
        /// </summary>
        protected virtual double Mkm()
        {
            if (MkSolution != null)
            {
                if (Results.dResults.ContainsKey($"Mkm({Flaw.Theta})"))
                    return Results.dResults[$"Mkm({Flaw.Theta})"];
                else
                    return Results.dResults[$"Mkm(0)"];
            }
            return 1;
        }

        protected virtual double Mkb()
        {
            if (MkSolution != null)
            {
                if (Results.dResults.ContainsKey($"Mkb({Flaw.Theta})"))
                    return Results.dResults[$"Mkb({Flaw.Theta})"];
                else
                    return Results.dResults[$"Mkb(0)"];
            }
            return 1;
        }

        protected virtual double fwm()
        {
            return 1;
        }

        protected virtual double fwb()
        {
            return 1;
        }

        /// <summary>
        /// Defaults to 1 and records it, so the unsuffixed "Mm" key always exists after the first Y
        /// term.
        /// </summary>
        protected virtual double Mm()
        {
            Results.AddResult("Mm", 1);
            return 1;
        }

        protected virtual double Mb()
        {
            Results.AddResult("Mb", 1);
            return 1;
        }

        protected virtual double fw()
        {
            Results.AddResult("fw", 1);
            return 1;
        }

        protected virtual double Km()
        {
            return 1;
        }

        protected virtual double Pm()
        {
            return PrimaryStress.Pm();
        }

        protected virtual double Pb()
        {
            return PrimaryStress.Pb();
        }

        /// <summary>
        /// Example: Qm = 20, Qtm = 10, Mkm(90) = 1.5, stress PSF = 1.2, Ktm = 1 give 20 + 18 = 38.
        /// Returns 0 with no secondary stress.
        /// </summary>
        protected virtual double Qm(double theta)
        {
            if (SecondaryStress == null)
                return 0;

            return SecondaryStress.Qm() + SecondaryStress.Qtm() * Mkm(theta) * PSFStress() * Ktm();
        }

        /// <summary>
        /// Same shape as Qm(theta) but with no stress partial safety factor on the Qtb term.
        /// </summary>
        protected virtual double Qb(double theta)
        {
            if (SecondaryStress == null)
                return 0;

            return SecondaryStress.Qb() + SecondaryStress.Qtb() * Mkb(theta) * Ktb();
        }

        /// <summary>
        /// After CommonSetup PSFs is never null, so the StressPSF of the default instance is used
        /// for fatigue solvers.
        /// </summary>
        protected virtual double PSFStress()
        {
            if (PSFs != null)
                return PSFs.StressPSF;
            return 1;
        }

        /// <summary>
        /// Adds an error when primary stresses are missing, otherwise the primary stress checks.
        /// Secondary stresses are checked through a view model only when both stress sets exist and
        /// the solver is not Fatigue; FatigueBackwards is still checked.
        /// </summary>
        protected void CheckStresses(VELVETRO.CYVAVIO.Types.ErrorList errList)
        {
            if (PrimaryStress == null)
            {
                errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("Primary Stresses",
                        "Primary Stresses not set", 0, ErrorLevel.Error));
            }
            else
            {
                errList.AddRange(PrimaryStress.CheckParameters());
            }

            if (SecondaryStress != null && PrimaryStress != null && CalculationSolver != CalculationType.Fatigue)
            {
                var velocity = new VMSecondaryStresses(SecondaryStress.SecondaryStresses, this.PrimaryStress.ProofStresses, this.ViewModel);
                errList.AddRange(velocity.CheckParameters());
            }
        }

        /// <summary>
        /// Hook returning 1 unless overridden.
        /// </summary>
        protected virtual double R6KI()
        {
            return 1;
        }

        protected virtual double P(int i)
        {
            return 1;
        }

        protected virtual double APIKI()
        {
            return 1;
        }
    }
}

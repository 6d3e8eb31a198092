/*
 * Computes the stress intensity factor for a through-thickness flaw in a flat plate by two routes.
 * The BS7910_2008 route calls the inherited KI with the flaw size, which uses the fw override
 * here; the R6 route computes its own width correction and KI. Both routes run when the standard
 * carries both flags. CheckValues requires both stress objects and runs the detailed stress checks
 * only for exactly BS7910_2008.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using Common.Logging;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate
{
    public class SIFThroughThickness : BaseSIFSolution, ICalculation
    {

   public SIFThroughThickness(IVMFlaw vflaw)
     : this()
    {
      ViewModel = vflaw;
      this.Flaw = vflaw.Flaw;
    }

   public SIFThroughThickness(
     IVMFlaw vflaw,
     IPrimaryStress _ps, ISecondaryStress _ss)
     : this(vflaw)
   {
     PrimaryStress = _ps;
     SecondaryStress = _ss;

   }

    private ILog _log = LogManager.GetLogger("SIFThroughThickness");

    public SIFThroughThickness() : base()
    {
      this.SIFLocationStringsForFatigue = new string[] { "YσP" };
    }


    public void Calculate()
    {
      Results.Clear();

      Results.AddErrors(CheckValues());
      // On errors, a second CheckValues pass is written to the debug log before returning.
      if (Results.HasErrors)
      {
        CheckValues().Debug(_log);
        return;
      }


      // NotSet passes validation here, since CheckValues has no case for it, so it is rejected by
      // this throw instead.
      if (StandardToUseForCalculation == CalculationStandard.NotSet)
        throw new NotSupportedException("Standard to use is not Specified");



      if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
      {

        KI(ViewModel.a);



      }

      if ((StandardToUseForCalculation & CalculationStandard.R6) == CalculationStandard.R6)
        R6KI();
      

      OnResultsReady();

    }

    public ErrorList CheckValues(DataModel.AssessmentCases.AssessmentCase acase)
    {
      Flaw = acase.GeometryData;
      CommonSetup(acase, ViewModel);
      return CheckValues();

    }

    public ErrorList CheckValues()
    {
      var errList = new ErrorList();

      // Exact equality, so a combined standard skips the detailed stress checks.
      if (StandardToUseForCalculation == CalculationStandard.BS7910_2008)
        CheckStresses(errList);

      errList.AddRange(ViewModel.CheckParameters());

      if (PrimaryStress == null)
      errList.Add(new ErrorMessage("Primary Stresses", "Primary Stresses not set", 0, ErrorLevel.Error));


      if (SecondaryStress == null)
      errList.Add(new ErrorMessage("Secondary Stresses", "Secondary Stresses not set", 0, ErrorLevel.Error));



      return errList;
    }

    public event EventHandler ResultsReady;

    void OnResultsReady()
    {
      if (ResultsReady != null) ResultsReady(this, EventArgs.Empty);
    }

    protected override double fw()
    {
      // √sec(π·a/W); a/W = 0.25 gives 1.189, and a/W must stay below 0.5 for the cosine to be
      // positive.
      double t1 = Math.Sqrt(1.0d / Math.Cos(Math.PI * ViewModel.a / this.Flaw.W));

      Results.AddResult("fw", t1);

      return t1;

    }


    protected override double R6KI()
    {
      var a_w = ViewModel.a / this.Flaw.W;

      // Polynomial correction, then the secant term; a/W = 0.25 gives 1.003125 × 1.189 ≈ 1.193.
      double fw = 1 - 0.01 * Math.Pow(a_w, 2) + 0.96 * Math.Pow(a_w, 4);

      fw = fw * Math.Sqrt(1.0d / Math.Cos(Math.PI * a_w));

      // The summed membrane and bending stresses share the same factor: KI = (Pm + Pb)·fw·√(π·a).
      var KI = (Pm() + Pb()) * fw * Math.Sqrt(Math.PI * ViewModel.a);

      Results.AddResult("R6 fw", fw, ResultLevel.Info);
      Results.AddResult("R6 KI", KI, ResultLevel.Info);

      return KI;

    }


    }
}

/*
 * Computes a stress intensity factor for a through-thickness flaw in a cruciform joint, using
 * polynomial fits in two ratios of the view-model geometry: h/B and l = 2a/(B + 2h). Calculate
 * validates the inputs and stresses, then, when the BS7910_2008 flag is set, calls the inherited
 * KI with the flaw size, which reaches the overrides of Mkm, fwm, Mkb and fwb. Each override
 * stores its factor in Results.dResults and returns the stored value on later calls. Mkm and Mkb
 * read coefficients that Lambda writes into the same store just before they need them.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using Common.Logging;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.Cruciform
{
  public class SIFCruciformThroughThickness : BaseSIFSolution, ICalculation
  {

   /// <summary>
   /// Chains to the parameterless constructor first, so the fatigue location key is set, then binds
   /// the view model and its flaw data.
   /// </summary>
   public SIFCruciformThroughThickness (IVMFlaw vflaw)
     : this()
    {
      ViewModel = vflaw;
      Flaw = vflaw.Flaw;
    }

   /// <summary>
   /// Adds the primary and secondary stress objects after the one-argument constructor has bound
   /// the view model.
   /// </summary>
   public SIFCruciformThroughThickness (
     IVMFlaw vflaw,
     IPrimaryStress _ps, ISecondaryStress _ss)
     : this(vflaw)
   {
     PrimaryStress = _ps;
     SecondaryStress = _ss;

   }




    private readonly ILog _log = LogManager.GetLogger("SIFCruciformThroughThickness");

    public SIFCruciformThroughThickness() : base()
    {
      // The only fatigue location key this solution exposes.
      this.SIFLocationStringsForFatigue = new string[] { "YσP" };
    }



    public void Calculate()
    {
      Results.Clear();

      Results.AddErrors(CheckValues());
      // Stress problems go into the same error list, so they also stop the calculation before KI
      // runs.
      CheckStresses(Results.Errors);
      if (Results.Errors.Count != 0)
        return;


      // This is a bitwise test, so a combined standard containing BS7910_2008 would pass here, but
      // CheckValues' switch accepts only the exact BS7910_2008 or NotSet values and throws on any
      // other.
      if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
      {

        KI(ViewModel.a);
      }

      OnResultsReady();

    }

    /// <summary>
    /// Prepares from an assessment case: it replaces Flaw with the case geometry and runs
    /// CommonSetup before validating.
    /// </summary>
    public ErrorList CheckValues(DataModel.AssessmentCases.AssessmentCase acase)
    {
      Flaw = acase.GeometryData;
      CommonSetup(acase, ViewModel);
      return CheckValues();

    }

    public ErrorList CheckValues()
    {
      var errList = new ErrorList();
      
      errList.AddRange(ViewModel.CheckParameters());

      switch (StandardToUseForCalculation)
      {
        case CalculationStandard.BS7910_2008:
        {
          BS7910Check(errList);

          break;
        }


        // NotSet still runs the range checks but also adds an error, so Calculate returns before
        // computing anything.
        case CalculationStandard.NotSet:{

          BS7910Check(errList);
          errList.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
          break;
        }

        default:
          throw new NotImplementedException(string.Format("Default branch entered but not supported : {0}", StandardToUseForCalculation));
      }


      return errList;
    }


    public event EventHandler ResultsReady;

    void OnResultsReady()
    {
      if (ResultsReady != null) ResultsReady(this, EventArgs.Empty);
    }

    private void BS7910Check (ErrorList errList)
    {
      // Worked example: B = 20, h = 10 and a = 10 give h/B = 0.5 and l = 20/40 = 0.5, both inside
      // their allowed ranges.
      var hob = ViewModel.Flaw.h / ViewModel.Flaw.B;
      var l = (2 * this.ViewModel.a) / (ViewModel.Flaw.B + 2 * ViewModel.Flaw.h);

      // A ratio out of range is flagged on every input that forms it, with AddUniqueError used for
      // each field.
      if (l < 0.1 || l > 0.7)
      {
        errList.AddUniqueError(new ErrorMessage("a", "0.1 ≤ 2a/(B + 2h) ≤ 0.7", 0, ErrorLevel.Error));
        errList.AddUniqueError(new ErrorMessage("B", "0.1 ≤ 2a/(B + 2h) ≤ 0.7", 0, ErrorLevel.Error));
        errList.AddUniqueError(new ErrorMessage("h", "0.1 ≤ 2a/(B + 2h) ≤ 0.7", 0, ErrorLevel.Error));
      }

      if (hob < 0.2 || hob > 1.2)
      {
        errList.AddUniqueError(new ErrorMessage("B", "0.2 ≤ h/B ≤ 1.2", 0, ErrorLevel.Error));
        errList.AddUniqueError(new ErrorMessage("h", "0.2 ≤ h/B ≤ 1.2", 0, ErrorLevel.Error));
      }

      CheckStresses(errList);

      // Checks from an attached Mk solution are added only when one is set.
      if (MkSolution != null) errList.AddRange(MkSolution.CheckValues());

    }

    protected override double Mkm()
    {
      double d_Result = 0.0;
      double A, B, C;

      // A value stored earlier in this result set is returned without recomputing.
      if (Results.dResults.ContainsKey("Mkm")) return Results.dResults["Mkm"];

      var hob = ViewModel.Flaw.h / ViewModel.Flaw.B;
      var l = (2 * this.ViewModel.a) / (ViewModel.Flaw.B + 2 * ViewModel.Flaw.h);

      Lambda(hob);
      A = Results.dResults["Mkm ƛ0"];
      B = Results.dResults["Mkm ƛ1"];
      C = Results.dResults["Mkm ƛ2"];
      // Quadratic in l with coefficients from Lambda; for h/B = 0.5, A = 0.956 − 0.1715 = 0.7845.
      d_Result = A + B * l + C * Math.Pow(l, 2);


      Results.AddResult("Mkm", d_Result);

      return d_Result;
    }

    protected override double fwm()
    {
      if (Results.dResults.ContainsKey("fwm")) return Results.dResults["fwm"];

      // The result is cos(π·l/2) raised to −0.5; with l = 0.5, cos(π/4) = 0.7071 gives about
      // 1.189.
      double d_Result = Math.Pow(Math.Cos((2 * this.ViewModel.a) / (ViewModel.Flaw.B + 2 * ViewModel.Flaw.h) * Math.PI / 2), -0.5);

      Results.AddResult("fwm", d_Result);

      return d_Result;
    }


    protected override double Mkb()
    {
      double d_Result = 0.0;
      double A, B, C;
      double c1;
      double u1;

      if (Results.dResults.ContainsKey("Mkb")) return Results.dResults["Mkb"];
      
      var hob = ViewModel.Flaw.h / ViewModel.Flaw.B;
      var l = (2 * this.ViewModel.a) / (ViewModel.Flaw.B + 2 * ViewModel.Flaw.h);



      Lambda(hob);
      A = Results.dResults["Mkb ƛ0"];
      B = Results.dResults["Mkb ƛ1"];
      C = Results.dResults["Mkb ƛ2"];


      // μ0 and μ1 are computed and stored on every call but enter the result only when h/B > 0.7.
      c1 = 0.285 * Math.Pow(hob, 2) - 1.866 * hob;
      u1 = 0.028 * hob - 0.761;
      // For h/B ≤ 0.7 the log-quadratic form exp(A)·l^(B + C·ln l) is used; above that a plain
      // power law in l.
      if (hob <=0.7)
        d_Result = Math.Exp(A) * Math.Pow(l, B) * Math.Pow(l, C * Math.Log(l));
      else
        d_Result = Math.Exp(c1) * Math.Pow(l, u1);

      Results.AddResult("μ0", c1);
      Results.AddResult("μ1", u1);
      Results.AddResult("Mkb", d_Result);

      return d_Result;
    }


    protected override double fwb()
    {
      if (Results.dResults.ContainsKey("fwb")) return Results.dResults["fwb"];
     
      var l = (2 * this.ViewModel.a) / (ViewModel.Flaw.B + 2 * ViewModel.Flaw.h);

      // The ratio l is also reported under the key α.
      Results.AddResult("α", l);

      // Example with l = 0.5: 0.25 × 0.7071 / 0.875 = 0.2020, the polynomial below is 1.2868, so
      // fwb ≈ 0.260.
      double d_Result = (l / 2) * (Math.Sqrt(1 - l) / (1 - Math.Pow(l, 3)));

      d_Result *= (1 + (0.5 * l) + 0.375 * Math.Pow(l, 2) - (0.6875 * Math.Pow(l, 3)) + (0.464 * Math.Pow(l, 4)));
      Results.AddResult("fwb", d_Result);

      return d_Result;

    }



    /// <summary>
    /// Writes six coefficients as polynomials in h/B; Mkm and Mkb each call this immediately before
    /// reading their keys.
    /// </summary>
    private void Lambda(double hob)
    {
      Results.AddResult("Mkm ƛ0", 0.956 - 0.343 * hob);
      Results.AddResult("Mkm ƛ1", -1.219 + 6.21 * hob - 12.22 * Math.Pow(hob, 2) + 9.704 * Math.Pow(hob, 3) - 2.741 * Math.Pow(hob, 4));
      Results.AddResult("Mkm ƛ2", 1.954 - 7.938 * hob + 13.299 * Math.Pow(hob, 2) - 9.541 * Math.Pow(hob, 3) + 2.513 * Math.Pow(hob, 4));


      Results.AddResult("Mkb ƛ0", 0.792 - 3.56 * hob + 1.276 * Math.Pow(hob, 2));
      Results.AddResult("Mkb ƛ1", 1.064 - 4.898 * hob + 3.67 * Math.Pow(hob, 2));
      Results.AddResult("Mkb ƛ2", 0.496 - 1.328 * hob + 1.012 * Math.Pow(hob, 2));

      return;
    }





  }
}

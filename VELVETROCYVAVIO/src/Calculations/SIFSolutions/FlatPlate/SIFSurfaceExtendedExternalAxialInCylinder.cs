/*
 * Computes an R6 stress intensity factor for an extended external axial surface flaw in a cylinder
 * by integrating a weight function over the flaw depth. The ratios (R − B)/B and a/B select
 * coefficients f1 to f4 from an R6 table, and the primary stress profile is calculated across the
 * flaw and multiplied by the weight function inside a MathNet closed-interval integration.
 * Calculate validates first and runs R6KI only when the R6 flag is set. CheckValues runs the
 * table-range check only for the R6 and BS7910_2008|R6 values, and all geometry is read from the
 * private flaw field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate
{
  public class SIFSurfaceExtendedExternalAxialInCylinder : BaseSIFSolution,  ICalculation
  {
    /// <summary>
    /// The only public constructor; it binds the private flaw field as well as the view model.
    /// </summary>
    public SIFSurfaceExtendedExternalAxialInCylinder(IVMFlaw vmFlaw)
     : this()
    {
      ViewModel = vmFlaw;
      flaw = ViewModel.Flaw;

    }


    /// <summary>
    /// Geometry source for the calculations here; CheckValues(acase) replaces it with the case
    /// geometry.
    /// </summary>
    private VELVETRO.CYVAVIO.DataModel.Geometry.Flaw.FlawData flaw;

    /// <summary>
    /// One table instance is used both for interpolation and for the range check.
    /// </summary>
    readonly SIFTableR6_IV3_4_4_1 m_TableR6_IV3_4_4_1 = new SIFTableR6_IV3_4_4_1();



    private SIFSurfaceExtendedExternalAxialInCylinder() : base()
    {
      this.SIFLocationStringsForFatigue = new string[] { "YσP" };
    }


    public void Calculate()
    {
      Results.Clear();

      Results.AddErrors(CheckValues());
      if (Results.Errors.Count != 0)
        return;

      // NotSet reaches this throw because CheckValues adds no errors for it.
      if (StandardToUseForCalculation == CalculationStandard.NotSet)
        throw new NotSupportedException("Standard to use is not Specified");

      if ((StandardToUseForCalculation & CalculationStandard.R6) == CalculationStandard.R6)
        R6KI();

      OnResultsReady();
    }

    public ErrorList CheckValues(DataModel.AssessmentCases.AssessmentCase acase)
    {
      flaw = acase.GeometryData;
      // Builds a fresh primary stress from the case, replacing any earlier one; the secondary
      // stress is left as it was.
      this.PrimaryStress = new Stresses.PrimaryStress(acase);
      return CheckValues();
    }

    public ErrorList CheckValues()
    {

      var errList = new ErrorList();
      errList.AddRange(ViewModel.CheckParameters());


      // Values not listed here fall through and add no further errors.
      switch (StandardToUseForCalculation)
      {
        case CalculationStandard.R6:
        {

          R6Check(errList);
          break;

        }



        case CalculationStandard.NotSet:{

          break;
        }
        
        
        case CalculationStandard.BS7910_2008:break;
        
        
        case CalculationStandard.BS7910_2008 | CalculationStandard.R6:
          R6Check(errList);
          break;
        
        
        case CalculationStandard.API579:break;
        
      }

      return errList;
    }

    public event EventHandler ResultsReady;

    void OnResultsReady()
    {
      if (ResultsReady != null) ResultsReady(this, EventArgs.Empty);
    }



    protected override double R6KI()
    {
      // The inner radius is taken as R − B, so R = 30 and B = 10 report 2.
      Results.AddResult("R6 (Ri/B)", (flaw.R - flaw.B) / flaw.B, ResultLevel.Info);
      Results.AddResult("R6 (a/B)", ViewModel.a / flaw.B, ResultLevel.Info);

      var sif = IntegrateR6Ki(100);

      Results.AddResult("R6 KI", sif, ResultLevel.Info);
      return sif;
    }



    private double IntegrateR6Ki(int Increments)
    {
      var table = this.m_TableR6_IV3_4_4_1;

      double sif;
      var tableLookup = new Dictionary<string, double>();
      IDictionary<string, double> results = new Dictionary<string, double>();

      tableLookup.Add("Ri/t", (flaw.R - flaw.B) / flaw.B);
      tableLookup.Add("a/t", flaw.a / flaw.B);
      // The stress profile is calculated before the integrand samples Sigma.
      PrimaryStress.Calculate(new PrimaryStressSettings(flaw.a, flaw.B, 7, false));
      PrimaryStress.PAcrossFlaw(flaw.a, flaw.B);



      // Calculate gets here only when CheckValues found no errors, and under the R6 cases that
      // includes a non-null result from this same lookup.
      results = table.InterpolateData(tableLookup);

      double[] results3 = new double[5];


      // Slot 0 stays zero and is never read; f1 to f4 sit at indices 1 to 4.
      for (int i = 1; i < 5; i++)
        results3[i] = (double)results[string.Format("f{0}", i)];


      sif = Integrate.OnClosedInterval(
              x =>
              {
                double ss = 0.0d;
                for (int i = 1; i < 5; i++)
                  ss = ss + results3[i] * Math.Pow(Math.Max(0.00000001, 1.0d - x / flaw.a), i - 1.5d);

                var newval = ss* PrimaryStress.Sigma(x);
                return newval;

              },
              0.0,
              flaw.a);
      // The interpolated coefficients are reported as info alongside the result.
      for (int i = 1; i < 5; i++)
      {
        var key = string.Format("f{0}", i);
        Results.AddResult(string.Format("R6 {0}", key), results[key], ResultLevel.Info);

      }
      return sif;

    }







    private void R6Check(ErrorList errList)
    {
      CheckR6TabularLooup(errList);

    }




    /// <summary>
    /// A successful interpolation ends the check with no errors; otherwise a tabular error is
    /// added, followed by whichever specific range messages apply.
    /// </summary>
    private void CheckR6TabularLooup(ErrorList errList)
    {
      Dictionary<string, double> inputData = new Dictionary<string, double>();

      double Ri = flaw.R - flaw.B;

      inputData.Add("Ri/t", Ri / flaw.B);
      inputData.Add("a/t", flaw.a / flaw.B);


      if (m_TableR6_IV3_4_4_1.InterpolateData(inputData) != null) return;

      errList.Add(new ErrorMessage("Tabular", "R6: Data outside of tabular lookup", 1, ErrorLevel.Error));

      // For example, a = 8 and B = 10 give 0.8 and are flagged.
      if (flaw.a / flaw.B < 0 || flaw.a / flaw.B > 0.75)
      {
        errList.Add(new ErrorMessage("SectionThickness", "R6: 0 < a/B < 0.75", 0, ErrorLevel.Error));
        errList.Add(new ErrorMessage("FlawHeight", "R6: 0 < a/B < 0.75", 0, ErrorLevel.Error));
      }

      // R = 30 and B = 10 give Ri/B = 2, which ends the check here.
      if (Ri / flaw.B >= 0.5 && Ri / flaw.B <= 4) return;
      errList.Add(new ErrorMessage("SectionThickness", "R6: 0.5 < Ri/B < 4", 0, ErrorLevel.Error));
      errList.Add(new ErrorMessage("SectionDiameter", "R6: 0.5 < Ri/B < 4", 0, ErrorLevel.Error));

    }

    
  }
}

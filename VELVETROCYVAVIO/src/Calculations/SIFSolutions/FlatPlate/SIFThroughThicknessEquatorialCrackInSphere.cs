/*
 * Computes the BS7910_2008 stress intensity factor for a through-thickness equatorial crack in a
 * sphere, at the inside or outside surface. Lambda gives the shell parameter 1.818·a/√(ri·B) with
 * ri = R − B, and together with ri/B it drives interpolation in table M12, which supplies G1 and
 * G2 coefficients for both surfaces. Mm stores the membrane and bending factors for both surfaces
 * and returns the one chosen by Flaw.FlawLocation. Mb reads the bending value Mm stored, so Mm
 * must run first in the same result set, and CheckValues tests the same inputs against the table
 * before Calculate reaches KI.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.TabularData;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate
{
  public class SIFThroughThicknessEquatorialCrackInSphere : BaseSIFSolution, ICalculation
  {

    public SIFThroughThicknessEquatorialCrackInSphere(IVMFlaw vflaw)
      :this()
    {
      ViewModel = vflaw;
      Flaw = vflaw.Flaw;
    }

    public SIFThroughThicknessEquatorialCrackInSphere(
      IVMFlaw vflaw,
      IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
    {
      PrimaryStress = _ps;
      SecondaryStress = _ss;
      
    }

    /// <summary>
    /// Shared by Mm and by the table limit check.
    /// </summary>
    readonly SIFTableBS7910_M12 _table = new SIFTableBS7910_M12();




    public SIFThroughThicknessEquatorialCrackInSphere()
      : base()
    {
      this.SIFLocationStringsForFatigue = new string[] { "YσP(Inside)" };
      // Order matters: SwitchSIFLocation(0) selects inside and 1 selects outside.
      this.SIFLocations = new FlawLocation[] {FlawLocation.inside,  FlawLocation.outside };
    }


    public override void SwitchSIFLocation(int location)
    {

      // An index outside the two entries throws from the array access.
      SIFLocation = SIFLocations[location];

      switch (SIFLocation)
      {
        case FlawLocation.outside:{

          SIFLocationStringsForFatigue = new string[] { "YσP(Outside)" };
          break;

        }


        case FlawLocation.inside:
       {
          SIFLocationStringsForFatigue = new string[] { "YσP(Inside)"  };
          break;
        }

        // Named locations without a solution throw; any other value leaves the fatigue keys
        // unchanged.
        case FlawLocation.max:
        case FlawLocation.surface:
        case FlawLocation.deepest:
        case FlawLocation.other:
          throw new NotImplementedException("Wrong location tried");

        default:
          break;

      }
    }

    public void Calculate()
    {
      Results.Clear();

      Results.AddErrors(CheckValues());

      // Stress problems go into the same list, so they also stop the calculation.
      CheckStresses(Results.Errors);


      if (Results.Errors.Count != 0)
        return;


      // A bitwise test, but CheckValues throws for any value other than exactly BS7910_2008 or
      // NotSet.
      if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
      {

        KI(ViewModel.a);



      }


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

      errList.AddRange(ViewModel.CheckParameters());

      switch (StandardToUseForCalculation)
      {
        case CalculationStandard.BS7910_2008:
        {

          BS7910Check(errList);
          break;
        }

        // NotSet still runs the table check but adds an error, so Calculate returns early.
        case CalculationStandard.NotSet:{

          BS7910Check(errList);
          errList.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
          break;
        }
        
        default :
                          throw new NotImplementedException(string.Format("Default branch entered but not supported : {0}", StandardToUseForCalculation));
      }
          
      return errList;
    }

    public event EventHandler ResultsReady;

    void OnResultsReady()
    {
      if (ResultsReady != null) ResultsReady(this, EventArgs.Empty);
    }


    protected override double Mm()
    {
      double lambda = Lambda();

      var tableLookup = new Dictionary<string, double>();
      // The ratio is formed in decimal; R = 110 and B = 10 give ri = 100 and ri/B = 10.
      var w = (decimal)Flaw.B;
      var ri = (decimal)Flaw.R - w;




      tableLookup.Add("lambda", lambda);
      tableLookup.Add("ri/B", (double)(ri / w));

      var results = _table.InterpolateData(tableLookup);

      Results.AddResult("ƛ", lambda);
      Results.AddResult("ri/B", (double)(ri / w), ResultLevel.Info);

      Results.AddResult("G1_A", results["G1_A"]);
      Results.AddResult("G1_B", results["G1_B"]);
      Results.AddResult("G2_A", results["G2_A"]);
      Results.AddResult("G2_B", results["G2_B"]);
      Results.AddResult("Mm(Inside)", results["G1_A"]);
      Results.AddResult("Mm(Outside)", results["G1_B"]);
      // The bending factor for each surface is G1 − 2·G2.
      Results.AddResult("Mb(Inside)", results["G1_A"] - 2 * results["G2_A"]);
      Results.AddResult("Mb(Outside)", results["G1_B"] - 2 * results["G2_B"]);

      var dInside = Results.dResults["Mm(Inside)"];
      var dOutside = Results.dResults["Mm(Outside)"];

      // Any location other than inside returns the outside value.
      if (this.Flaw.FlawLocation == FlawLocation.inside)
      {
        Results.AddResult("K Location", "Inside");
        return dInside;
      }
      else
      {
        Results.AddResult("K Location", "Outside");
        return dOutside;
      }

    }


    /// <summary>
    /// Reads keys stored by Mm, so it depends on Mm having run first.
    /// </summary>
    protected override double Mb()
    {
      if (this.Flaw.FlawLocation == FlawLocation.inside)
        return Results.dResults["Mb(Inside)"];
      else
        return Results.dResults["Mb(Outside)"];
    }


    private double Lambda()
    {
      var w = Flaw.B;
      var ri = Flaw.R - w;

      // Example: a = 10, ri = 100 and B = 10 give √1000 ≈ 31.62, so λ ≈ 0.575.
      double rint = 1.818 * ViewModel.a / Math.Sqrt((ri * Flaw.B));

      return rint;


    }

    private void BS7910Check(ErrorList errList)
    {
      CheckTableM3Limits(errList);
    }


    private void CheckTableM3Limits(ErrorList errList)
    {
      // Skips when earlier errors exist, so lambda is not computed from parameters already
      // reported invalid.
      if (errList.Count > 0)
        return;

      var inputData = new Dictionary<string, double>();


      var w = (decimal)Flaw.B;
      var ri = (decimal)Flaw.R - w;
      var lambda = Lambda();

      inputData.Add("ri/B", (double)(ri / w));
      inputData.Add("lambda", lambda);


      // A successful interpolation means the inputs are within the table and no errors are added.
      if (_table.InterpolateData(inputData) != null) return;

      errList.Add(new ErrorMessage("Tabular", "Data outside of tabular lookup", 1, ErrorLevel.Error));

      if (lambda < 0 || lambda > 7.914)
      {
        errList.Add(new ErrorMessage("SectionThickness", "0 < lambda < 7.914", 0, ErrorLevel.Error));
        errList.Add(new ErrorMessage("FlawHeight", "0 < lambda < 7.914", 0, ErrorLevel.Error));
      }
      // Compared in decimal as multiples of B; ri/B = 10 passes and ends the check.
      if (ri >= 3 * w && ri <= 100 * w) return;

      errList.Add(new ErrorMessage("SectionThickness", "3 < Ri/B < 100", 0, ErrorLevel.Error));
      errList.Add(new ErrorMessage("SectionDiameter", "3 < Ri/B < 100", 0, ErrorLevel.Error));
    }
  }
}

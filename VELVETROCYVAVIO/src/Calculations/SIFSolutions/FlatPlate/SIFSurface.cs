using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.Calculations;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate
{
  /// <summary>
  /// SIF solution class for a Flat plate, with a surface or embedded flaw
  /// </summary>
  public class SIFSurface : BaseSIFSolution, ICalculation
  {
    /// <summary>
    /// Chains to the parameterless constructor for the fatigue labels, then takes both the view
    /// model and its flaw, so a and the other dimensions describe the same flaw.
    /// </summary>
    public SIFSurface(IVMFlaw vmFlaw)
      : this()
    {
      ViewModel = vmFlaw;
      Flaw = ViewModel.Flaw;
    }


    /// <summary>
    /// Supplies the stress objects that R6KI and APIKI call Calculate on; without them those routes
    /// cannot build a stress field.
    /// </summary>
    public SIFSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
      : this(vflaw)
    {
      PrimaryStress = _ps;
      SecondaryStress = _ss;
    }

    /// <summary>
    /// One row per G0 to G4 at theta 0; CalculateGAt0degrees reads even columns as numerator terms
    /// and odd columns as denominator terms of a rational function in a/B and a/2c.
    /// </summary>
    readonly double[,] G_ForTheta0 = new double[,] {{ 0.27389,  -0.799,    -0.26714,   1.4761,  3.7226,   0.16033,    0.64383,   -1.733,     -2.5867,   0.55987,     -0.54503 },
                                                    { 0.028002, -1.1022,   -0.033521,  0.22057, 0.52258, 0.10846,    0.065941,  -3.1077,    -0.93098,  2.4443,      0.18878  },
                                                    { 0.012675, -1.1481,   -0.015221, -0.082355,0.13759, 0.041064,   0.019569,  -1.9848,    -0.22151,  2.9522,      0.16896  },
                                                    { 0.0073602,-1.1544,   -0.0065361,-0.36173, 0.049133,0.04454,    0.0089574, -1.4999,    -0.081464, 3.0826,      0.10436  },
                                                    { 0.0049892,-1.2132,   -0.0043696,-0.46223, 0.020326,0.068641,   0.0041052, -1.1912,    -0.033493, 3.2003,      0.07499  }};

    /// <summary>
    /// One row per G0 to G4 at theta 90, evaluated by CalculateGAt90degrees as a polynomial in a/B
    /// and ln(a/2c); only columns 0 to 9 are read, so the trailing zeros have no effect.
    /// </summary>
    readonly double[,] G_ForTheta90 = new double[,] {{ 0.79807 , 0.041621 , -0.55195, 0.94721 , -0.33668, 0.52973   , -0.93391  , -0.064536 , 0.28786  , -0.22806 , 0 },
                                                     { 0.82407 , 0.023018 ,  0.14705, 0.15481 ,  0.048556, 0.16795  , -0.12109  ,  0.0072007, 0.093079 , -0.094413, 0 },
                                                     { 0.75607 , 0.0018397,  0.28788, 0.023688,  0.12715 , 0.0669   , 0.012227 ,  0.021628 , 0.0418   , -0.051236, 0 },
                                                     { 0.68582 ,-0.0016499,  0.30738,-0.033522,  0.13604 , 0.029992 , 0.072309 ,  0.022755 , 0.022788 , -0.030355, 0 },
                                                     { 0.63097 , 0.0084876,  0.30584,-0.067862,  0.13547 , 0.025147 , 0.092532 ,  0.02252  , 0.015831 , -0.029806, 0 }};

    public SIFSurface()
      : base()
    {
      SIFLocationStringsForFatigue = new string[] { "YσP(90)", "YσP(0)" };
    }


    #region ICalculation Members
    /// <summary>
    /// Clearing Results first also empties the memoized factors, so values from a previous flaw
    /// geometry cannot leak into this run.
    /// </summary>
    public void Calculate()
    {
      Results.Clear();
      Results.AddErrors(CheckValues());
      CheckStresses(Results.Errors);
      // CheckValues adds an error whenever the standard is NotSet, so this return also stops a
      // calculation with no standard chosen.
      if (Results.Errors.Count > 0)
        return;

      // Each route is selected by a bit test, but CheckValues throws for any value other than a
      // single standard or NotSet, so in practice only one route runs per call.
      if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
        KI(ViewModel.a);

      if ((StandardToUseForCalculation & CalculationStandard.R6) == CalculationStandard.R6)
        R6KI();

      if ((StandardToUseForCalculation & CalculationStandard.API579) == CalculationStandard.API579)
        APIKI();

      OnResultsReady();
    }

    /// <summary>
    /// Flaw must be replaced before CommonSetup and the checks run, because every check reads c, B
    /// and Theta from it.
    /// </summary>
    public ErrorList CheckValues(AssessmentCase acase)
    {
      Flaw = acase.GeometryData;
      CommonSetup(acase, ViewModel);
      return CheckValues();
    }

    public ErrorList CheckValues()
    {
      ErrorList errList = new ErrorList();

      // GeometryData Checks Here
      errList.AddRange(ViewModel.CheckParameters());

      // NotSet runs all three sets of checks, so the user sees every problem at once, and then
      // adds an error because nothing can be calculated.
      switch (StandardToUseForCalculation)
      {
        case CalculationStandard.BS7910_2008:
          BS7910Check(errList);
          break;
        case CalculationStandard.R6:
          R6Check(errList);
          break;
        case CalculationStandard.API579:
          API579Check(errList);
          break;
        case CalculationStandard.NotSet:
          BS7910Check(errList);
          API579Check(errList);
          R6Check(errList);
          errList.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
          break;
        default:
          throw new NotImplementedException(string.Format("Default branch entered but not supported : {0}", StandardToUseForCalculation));
      }

      return errList;
    }

    public event EventHandler ResultsReady;
    #endregion

    /// <summary>
    /// Raised only at the end of a Calculate that passed validation; an early return leaves
    /// subscribers uninformed.
    /// </summary>
    private void OnResultsReady()
    {
      if (ResultsReady != null)
        ResultsReady(this, EventArgs.Empty);
    }

    #region Checks
    /// <summary>
    /// Specific check for BS7910 type 9
    /// </summary>
    /// <param name="errList"></param>
    private void BS7910Check(ErrorList errList)
    {
      CheckStresses(errList);
      // The Mk solution is optional, so its own checks are added only when one is attached.
      if (MkSolution != null)
        errList.AddRange(MkSolution.CheckValues());
    }

    private void R6Check(ErrorList errList)
    {
      CheckR6TabularLooup(errList);
    }

    /// <summary>
    /// Specific check for R6 types 1:4
    /// </summary>
    /// <param name="errList"></param>
    private void CheckR6TabularLooup(ErrorList errList)
    {
      // Builds the same three lookup keys that R6KI uses, so a failed lookup here predicts a
      // failed lookup there.
      Dictionary<string, double> keyDictionary = new Dictionary<string, double>();
      double a = ViewModel.a;
      double c = Flaw.c;
      double B = Flaw.B;
      keyDictionary.Add("theta", Flaw.Theta);
      keyDictionary.Add("a/2c", a / (2 * c));
      keyDictionary.Add("a/B", a / B);

      // The angle message is added whether or not the lookup succeeds.
      if ((Flaw.Theta != 0) &&
         (Flaw.Theta != 90))
        errList.Add(new ErrorMessage("ParametricAngleValue", "R6: theta <> 0 or 90"));

      // The range messages below are added only when interpolation fails. For example, a = 5 and c
      // = 4 gives a/2c = 0.625, which is above 0.5, so length and height are both flagged.
      if (m_tablesA1and2.InterpolateData(keyDictionary) == null)
      {
        errList.Add(new ErrorMessage("Tabular", "R6: Data outside of tabular lookup", 1, ErrorLevel.Error));
        if ((a / (2 * c)) < 0 || (a / (2 * c)) > 0.5)
        {
          errList.Add(new ErrorMessage("FlawLength", "R6: 0 < a/2c < 0.5"));
          errList.Add(new ErrorMessage("FlawHeight", "R6: 0 < a/2c < 0.5"));
        }

        if (!((a / B) >= 0 && (a / B) <= 0.8))
        {
          errList.Add(new ErrorMessage("SectionThickness", "R6: 0 < a/B < 0.8"));
          errList.Add(new ErrorMessage("FlawHeight", "R6: 0 < a/B < 0.8"));
        }
      }
    }

    private void API579Check(ErrorList errList)
    {
      CheckStresses(errList);
      // The ratio tested is a/c, so a = 6 and c = 5 gives 1.2 and raises the message.
      if ((ViewModel.a / Flaw.c) > 1)
        errList.Add(new ErrorMessage("FlawLength", "API579: a/2c > 1"));

      if ((Flaw.Theta != 0) &&
         (Flaw.Theta != 90))
        errList.Add(new ErrorMessage("ParametricAngleValue", "API579: theta <> 0 or 90"));
    }
    #endregion

    #region API579 

    /// <summary>
    /// With a/c = 0.5 this returns 1.13 − 0.045 = 1.085; above a/c = 1 the formula switches to one
    /// in c/a.
    /// </summary>
    private double M1(double a, double c)
    {
      if (Results.dResults.ContainsKey("M1"))
        return Results.dResults["M1"];

      double retVal = 0;
      double aOver_c = a / c;
      double cOver_a = c / a;
      if (aOver_c <= 1)
        retVal = 1.13 - (0.09 * aOver_c);
      else
        retVal = Math.Pow(cOver_a, 0.5) * (1 + (0.04 * cOver_a));

      Results.AddResult("M1", retVal);
      return retVal;
    }

    /// <summary>
    /// With a/c = 0.5 this returns 0.89 / 0.7 − 0.54 ≈ 0.731.
    /// </summary>
    private double M2(double a, double c)
    {
      if (Results.dResults.ContainsKey("M2"))
        return Results.dResults["M2"];

      double retVal = 0;
      double aOver_c = a / c;
      double cOver_a = c / a;
      if (aOver_c <= 1)
        retVal = (0.89 / (0.2 + aOver_c)) - 0.54;
      else
        retVal = 0.2 * Math.Pow(cOver_a, 4);

      Results.AddResult("M2", retVal);
      return retVal;
    }

    /// <summary>
    /// At a/c = 1 the power term vanishes and the result is 0.5 − 1/1.65 ≈ −0.106.
    /// </summary>
    private double M3(double a, double c)
    {
      if (Results.dResults.ContainsKey("M3"))
        return Results.dResults["M3"];

      double retVal = 0;
      double aOver_c = a / c;
      double cOver_a = c / a;
      if (aOver_c <= 1)
        retVal = 0.5 - (1 / (0.65 + aOver_c)) + 14 * Math.Pow((1 - aOver_c), 24);
      else
        retVal = -0.11 * Math.Pow(cOver_a, 4);

      Results.AddResult("M3", retVal);
      return retVal;
    }

    private double g(double a, double c, double B, double theta)
    {
      //API579 uses theta of 0 or 90 degree flaw location to specify front and back constraints on the plate.
      string gKey = "";
      // Theta 0 and 90 get fixed keys and any other angle a formatted key, so each angle is cached
      // separately.
      if (theta == 0)
        gKey = "g(0)";
      else if (theta == 90)
        gKey = "g(90)";
      else
        gKey = string.Format("g({0})", theta);

      if (Results.dResults.ContainsKey(gKey))
        return Results.dResults[gKey];

      double retVal = 0;
      double aOver_c = a / c;
      double cOver_a = c / a;
      double thetaInRadians = UnitConversion.ToRadians(theta);
      // At theta 90, sin is 1 and g reduces to exactly 1. At theta 0 with a/B = 0.2 and a/c ≤ 1, g
      // = 1 + (0.1 + 0.35·0.04) = 1.114.
      if (aOver_c <= 1)
        retVal = 1 + (0.1 + (0.35 * Math.Pow((a / B), 2))) * Math.Pow((1 - Math.Sin(thetaInRadians)), 2);
      else
        retVal = 1 + (0.1 + (0.35 * cOver_a * Math.Pow((a / B), 2))) * Math.Pow((1 - Math.Sin(thetaInRadians)), 2);

      Results.AddResult(gKey, retVal);
      return retVal;
    }

    private double fTheta(double a, double c, double theta)
    {
      string fThetaKey = "";
      if (theta == 0)
        fThetaKey = "fθ(0)";
      else if (theta == 90)
        fThetaKey = "fθ(90)";
      else
        fThetaKey = string.Format("fθ({0})", theta);

      if (Results.dResults.ContainsKey(fThetaKey))
        return Results.dResults[fThetaKey];

      double retVal = 0;
      double aOver_c = a / c;
      double cOver_a = c / a;
      double thetaInRadians = UnitConversion.ToRadians(theta);
      // With a/c = 0.5 this gives (0.25)^0.25 ≈ 0.707 at theta 0 and exactly 1 at theta 90.
      if (aOver_c <= 1)
        retVal = Math.Pow(((Math.Pow(aOver_c, 2) * Math.Pow(Math.Cos(thetaInRadians), 2)) + (Math.Pow(Math.Sin(thetaInRadians), 2))), 0.25);
      else
        retVal = Math.Pow(((Math.Pow(cOver_a, 2) * Math.Pow(Math.Sin(thetaInRadians), 2)) + (Math.Pow(Math.Cos(thetaInRadians), 2))), 0.25);

      Results.AddResult(fThetaKey, retVal);
      return retVal;
    }

    private double phi(double a, double c)
    {
      if (Results.dResults.ContainsKey("ɸ"))
        return Results.dResults["ɸ"];

      double retVal = 0;
      double a_over_c = a / c;
      // Whichever of a/c and c/a is not above 1 is used. For a/c = 0.5: 0.5^1.65 ≈ 0.319, and √(1
      // + 1.464·0.319) ≈ 1.211.
      double _aOrCOver_a_or_c = a_over_c <= 1 ?
        a_over_c : c / a;

      retVal = Math.Sqrt(1 + (1.464 * Math.Pow(_aOrCOver_a_or_c, 1.65)));

      Results.AddResult("ɸ", retVal);
      return retVal;
    }

    /// <summary>
    /// Q is phi squared, so it reuses the cached phi; a/c = 0.5 gives about 1.466.
    /// </summary>
    private double Q(double a, double c)
    {
      if (Results.dResults.ContainsKey("API579 Q"))
        return Results.dResults["API579 Q"];

      double retVal = Math.Pow(phi(a, c), 2);

      Results.AddResult("API579 Q", retVal, ResultLevel.Info);
      return retVal;
    }

    /// <summary>
    /// Scales the plain membrane polynomial to angle theta; dividing by phi is why the API579
    /// results multiply by phi again.
    /// </summary>
    private double MmMultiplier(double a, double c, double B, double phi, double theta)
    {
      return g(a, c, B, theta) * fTheta(a, c, theta) / phi;
    }

    /// <summary>
    /// Not memoized because it is called at several angles. sin^q makes it equal H1 at theta 0 and
    /// H2 at theta 90.
    /// </summary>
    private double H(double a, double c, double B, double theta)
    {
      double thetaInRadians = UnitConversion.ToRadians(theta);
      double _H1 = H1(a, c, B);
      double _H2 = H2(a, c, B);
      double _q = q(a, c, B);

      double retVal = _H1 + ((_H2 - _H1) * Math.Pow(Math.Sin(thetaInRadians), _q));
      Results.AddResult("H({0})", theta, retVal, true);
      return retVal;
    }

    private double q(double a, double c, double B)
    {
      if (Results.dResults.ContainsKey("q"))
        return Results.dResults["q"];

      double retVal = 0;
      double a_over_c = a / c;
      double _aOrCOver_a_or_c = a_over_c <= 1 ?
        a_over_c : c / a;

      // For a/c = 0.5 and a/B = 0.2: 0.2 + 0.5 + 0.12 = 0.82.
      retVal = 0.2 + _aOrCOver_a_or_c + (0.6 * a / B);
      Results.AddResult("q", retVal, true);
      return retVal;
    }

    private double H1(double a, double c, double B)
    {
      if (Results.dResults.ContainsKey("H1"))
        return Results.dResults["H1"];

      double retVal = 0;
      double a_over_c = a / c;
      double a_over_B = a / B;

      // For a/c = 0.5 and a/B = 0.2: 1 − 0.068 − 0.011 = 0.921.
      if (a_over_c <= 1)
        retVal = 1 - (0.34 * a_over_B) - (0.11 * a_over_c * a_over_B);
      else
      {
        double cOver_a = c / a;
        retVal = 1 - ((0.04 + 0.41 * cOver_a) * a_over_B) +
                      ((0.55 - (1.93 * Math.Pow(cOver_a, 0.75)) + (1.38 * Math.Pow(cOver_a, 1.5))) * Math.Pow(a_over_B, 2));
      }

      Results.AddResult("H1", retVal, true);
      return retVal;
    }

    private double H2(double a, double c, double B)
    {
      if (Results.dResults.ContainsKey("H2"))
        return Results.dResults["H2"];

      double _G1 = G1(a, c);
      double _G2 = G2(a, c);
      // Quadratic in a/B, with coefficients from G1 and G2, which are cached under their own
      // names.
      double retVal = 1 + (_G1 * (a / B)) + (_G2 * Math.Pow((a / B), 2));

      Results.AddResult("H2", retVal, true);
      return retVal;
    }

    private double G1(double a, double c)
    {
      if (Results.dResults.ContainsKey("G1"))
        return Results.dResults["G1"];

      double retVal = 0;
      double a_over_c = a / c;

      // For a/c = 0.5 this gives −1.22 − 0.06 = −1.28.
      if (a_over_c <= 1)
        retVal = -1.22 - (0.12 * a_over_c);
      else
        retVal = -2.11 + (0.77 * (c / a));

      Results.AddResult("G1", retVal, true);
      return retVal;
    }

    private double G2(double a, double c)
    {
      if (Results.dResults.ContainsKey("G2"))
        return Results.dResults["G2"];

      double retVal = 0;
      double a_over_c = a / c;
      double cOver_a = c / a;
      // At a/c = 1 both branches meet the same edge, and the first gives 0.55 − 1.05 + 0.47 =
      // −0.03.
      if (a_over_c <= 1)
        retVal = 0.55 - (1.05 * Math.Pow(a_over_c, 0.75)) + (0.47 * Math.Pow(a_over_c, 1.5));
      else
        retVal = 0.55 - (0.72 * Math.Pow(cOver_a, 0.75)) + (0.14 * Math.Pow(cOver_a, 1.5));

      Results.AddResult("G2", retVal, true);
      return retVal;
    }

    /// <summary>
    /// G0 is Mm·phi and G1 is (B/a)(Mm − Mb)·phi/2, with Mm and Mb returned for the flaw's current
    /// location and theta. For example, Mm = 1.0, Mb = 0.8, phi = 1.2 and B/a = 4 give G0 = 1.2 and
    /// G1 = 0.48.
    /// </summary>
    private void CalculateG01ForaocLessThan0_1(double[] GValues)
    {
      double _phi = phi(ViewModel.a, Flaw.c);
      double MmVal = Mm() * _phi;
      double MbVal = Mb() * _phi;
      GValues[0] = MmVal;
      GValues[1] = (Flaw.B / ViewModel.a) * (MmVal - MbVal) / 2;
    }

    /// <summary>
    /// Calculate API579 paramiters outside of the validity range of Table A.9
    /// (a/c) is less than 0.1 so coefficents in Table A.11 will vary
    /// </summary>
    /// <param name="GValues"></param>
    private void CalculateGAt0degreesFor_a_over_c_lessthan_0_1(double[] GValues)
    {
      CalculateG01ForaocLessThan0_1(GValues);
      double _Q = Q(ViewModel.a, Flaw.c);
      double sqrtQ = Math.Sqrt(_Q);
      double oneOver_piSqrtQ = sqrtQ / Math.PI;
      // N1 to N3 depend only on G0, G1 and √Q; their result keys are prefixed so they do not
      // collide with the cached M-style factors.
      double _N1 = ((3 * Math.PI) / sqrtQ) * (2 * GValues[0] - 5 * GValues[1]) - 8;
      double _N2 = ((15 * Math.PI) / sqrtQ) * (3 * GValues[1] - GValues[0]) + 15;
      double _N3 = ((3 * Math.PI) / sqrtQ) * (3 * GValues[0] - 10 * GValues[1]) - 8;

      Results.AddResult("API579 N1", _N1, Types.ResultLevel.Info);
      Results.AddResult("API579 N2", _N2, Types.ResultLevel.Info);
      Results.AddResult("API579 N3", _N3, Types.ResultLevel.Info);

      // G2 to G4 are weighted sums of N1 to N3, each scaled by √Q/π.
      GValues[2] = oneOver_piSqrtQ * ((4.0 / 5.0) + ((2.0 / 3.0) * _N1) + ((4.0 / 7.0) * _N2) + (1.0 / 2.0) * _N3);
      GValues[3] = oneOver_piSqrtQ * ((4.0 / 7.0) + (1.0 / 2.0 * _N1) + ((4.0 / 9.0) * _N2) + (2.0 / 5.0) * _N3);
      GValues[4] = oneOver_piSqrtQ * ((4.0 / 9.0) + (2.0 / 5.0 * _N1) + ((4.0 / 11.0) * _N2) + (1.0 / 3.0) * _N3);
    }

    /// <summary>
    /// Calculate API579 parameters outside of the validity range of Table A.9
    /// (a/c) is less than 0.1 so coefficents in Table A.11 will vary
    /// </summary>
    /// <param name="GValues"></param>
    private void CalculateGAt90degreesFor_a_over_c_lessthan_0_1(double[] GValues)
    {
      CalculateG01ForaocLessThan0_1(GValues);
      double _Q = Q(ViewModel.a, Flaw.c);
      // This theta 90 form uses √(2Q) where the theta 0 form uses √Q.
      double sqrt2Q = Math.Sqrt(2 * _Q);
      double oneOver_piSqrt2Q = sqrt2Q / Math.PI;
      // M2 is fixed at 3 and is recorded alongside M1 and M3.
      double _M1 = ((2 * Math.PI) / sqrt2Q) * (3 * GValues[1] - GValues[0]) - 4.8;
      double _M2 = 3;
      double _M3 = ((6 * Math.PI) / sqrt2Q) * (GValues[0] - 2 * GValues[1]) + 1.6;

      Results.AddResult("API579 M1", _M1, Types.ResultLevel.Info);
      Results.AddResult("API579 M2", _M2, Types.ResultLevel.Info);
      Results.AddResult("API579 M3", _M3, Types.ResultLevel.Info);

      GValues[2] = oneOver_piSqrt2Q * ((16.0 / 15.0) + (1.0 / 3.0) * _M1 + (16.0 / 35.0) + (1.0 / 12.0) * _M3);
      GValues[3] = oneOver_piSqrt2Q * ((32.0 / 35.0) + (1.0 / 4.0) * _M1 + (32.0 / 105.0) + (1.0 / 20.0) * _M3);
      GValues[4] = oneOver_piSqrt2Q * ((256.0 / 315.0) + (1.0 / 5.0) * _M1 + (256.0 / 1155.0) + (1.0 / 30.0) * _M3);
    }

    /// <summary>
    /// Calculate G0:4 at theta = 0 degrees, used for embedded or surface flaws
    /// </summary>
    /// <returns></returns>
    private double[] CalculateGAt0degrees()
    {
      double _a_over_B = ViewModel.a / Flaw.B;
      double _a_over_2c = ViewModel.a / (2 * Flaw.c);
      double[] GValues = new double[5];

      // The threshold is on a/2c. For example, a = 1 and c = 6 gives about 0.083, so the closed
      // form is used instead of the coefficient table.
      if (_a_over_2c < 0.1)
        CalculateGAt0degreesFor_a_over_c_lessthan_0_1(GValues);
      else
      {
        for (int G = 0; G < 5; G++)
        {
          // Numerator: constant plus the even columns times a/B, a/2c, their squares and their
          // product.
          GValues[G] = G_ForTheta0[G, 0] +
            G_ForTheta0[G, 2] * _a_over_B +
            G_ForTheta0[G, 4] * _a_over_2c +
            G_ForTheta0[G, 6] * Math.Pow(_a_over_B, 2) +
            G_ForTheta0[G, 8] * Math.Pow(_a_over_2c, 2) +
            G_ForTheta0[G, 10] * _a_over_B * _a_over_2c;
          // Denominator: 1 plus the odd columns times the same terms, so the numerator and
          // denominator share one row of coefficients.
          GValues[G] = GValues[G] / (1 +
            G_ForTheta0[G, 1] * _a_over_B +
            G_ForTheta0[G, 3] * _a_over_2c +
            G_ForTheta0[G, 5] * Math.Pow(_a_over_B, 2) +
            G_ForTheta0[G, 7] * Math.Pow(_a_over_2c, 2) +
            G_ForTheta0[G, 9] * _a_over_B * _a_over_2c);
        }
      }

      return GValues;
    }

    /// <summary>
    /// Calculate G0:4 at theta = 90 degrees, used for surface flaws
    /// </summary>
    /// <returns></returns>
    private double[] CalculateGAt90degrees()
    {
      double _a_over_B = ViewModel.a / Flaw.B;
      double _a_over_2c = ViewModel.a / (2 * Flaw.c);
      double _Lns = Math.Log(_a_over_B);
      double _Lnca = Math.Log(_a_over_2c);
      // From here on _Lns holds ln(a/2c), so the column 4 term below squares ln(a/2c).
      _Lns = _Lnca;
      double[] GValues = new double[5];

      // In the table branch a/2c is at least 0.1, so its logarithm is finite.
      if (_a_over_2c < 0.1)
        CalculateGAt90degreesFor_a_over_c_lessthan_0_1(GValues);
      else
      {
        for (int G = 0; G < 5; G++)
        {
          GValues[G] = G_ForTheta90[G, 0] +
            G_ForTheta90[G, 1] * _a_over_B +
            G_ForTheta90[G, 2] * _Lnca +
            G_ForTheta90[G, 3] * Math.Pow(_a_over_B, 2) +
            G_ForTheta90[G, 4] * Math.Pow(_Lns, 2) +
            G_ForTheta90[G, 5] * _a_over_B * _Lnca +
            G_ForTheta90[G, 6] * Math.Pow(_a_over_B, 3) +
            G_ForTheta90[G, 7] * Math.Pow(_Lnca, 3) +
            G_ForTheta90[G, 8] * _a_over_B * Math.Pow(_Lnca, 2) +
            G_ForTheta90[G, 9] * Math.Pow(_a_over_B, 2) * _Lnca;
        }
      }

      return GValues;
    }
    #endregion

    #region ISIFSolution Members
    protected override double fw()
    {
      if (Results.dResults.ContainsKey("fw"))
        return Results.dResults["fw"];

      // Secant width factor √sec((πc/W)·√(a/B)). For example, c = 10, W = 100 and a/B = 0.25 give
      // an angle of about 0.157 and fw ≈ 1.006. The result is real only while the angle stays
      // below π/2.
      double retVal = Math.Sqrt(1 / Math.Cos((Math.PI * Flaw.c) / Flaw.W * Math.Sqrt(ViewModel.a / Flaw.B)));
      Results.AddResult("fw", retVal);
      return retVal;
    }

    protected override double Mm()
    {
      double _a = ViewModel.a;
      double _c = Flaw.c;
      double _B = Flaw.B;
      double MmVal = 0d;
      double _phi = phi(_a, _c);
      // Both fixed angles are always computed and stored, because Mb reads "Mm(0)" and "Mm(90)"
      // directly.
      double _MmMultiplierPerpendicularTo = MmMultiplier(_a, _c, _B, _phi, 0);
      double _MmMultiplierParralelTo = MmMultiplier(_a, _c, _B, _phi, 90);

      MmVal = M1(_a, _c) +
            M2(_a, _c) * Math.Pow(_a / _B, 2) +
            M3(_a, _c) * Math.Pow(_a / _B, 4);

      Results.AddResult("Mm(0)", MmVal * _MmMultiplierPerpendicularTo, false);
      Results.AddResult("Mm(90)", MmVal * _MmMultiplierParralelTo, false);

      // The API579 entries multiply phi back in, undoing the division inside MmMultiplier.
      if (StandardToUseForCalculation == CalculationStandard.API579)
      {
        Results.AddResult("API579 Mm(0)", MmVal * _MmMultiplierPerpendicularTo * _phi, ResultLevel.Info);
        Results.AddResult("API579 Mm(90)", MmVal * _MmMultiplierParralelTo * _phi, ResultLevel.Info);
      }

      // Only return RESULT
      if ((Flaw.Theta != 0) &&
         (Flaw.Theta != 90) &&
         (Flaw.FlawLocation == FlawLocation.other))
      {
        // Reached only for location other at an angle besides 0 or 90; Mb later rebuilds this
        // theta-formatted key with string.Format to read the value back.
        double retVal = MmVal * MmMultiplier(_a, _c, _B, _phi, Flaw.Theta);
        Results.AddResult("Mm({0})", Flaw.Theta, retVal, false);
        return retVal;
      }
      else if (Flaw.FlawLocation == FlawLocation.surface)
        return MmVal * _MmMultiplierPerpendicularTo;
      else if (Flaw.FlawLocation == FlawLocation.deepest)
        return MmVal * _MmMultiplierParralelTo;
      else if (Flaw.Theta == 0)
        return Results.dResults["Mm(0)"];
      else
        return Results.dResults["Mm(90)"];
    }

    protected override double Mb()
    {
      double _a = ViewModel.a;
      double _c = Flaw.c;
      double _B = Flaw.B;
      // Called only for its side effect of storing "Mm(0)" and "Mm(90)", which the next lines
      // read.
      Mm();

      // At theta 0 and theta 90, H reduces to H1 and H2 respectively.
      double MbValP = H(_a, _c, _B, 0) * Results.dResults["Mm(0)"];

      double MbValS = H(_a, _c, _B, 90) * Results.dResults["Mm(90)"];

      Results.AddResult("Mb(0)", MbValP, false);
      Results.AddResult("Mb(90)", MbValS, false);

      if (StandardToUseForCalculation == CalculationStandard.API579)
      {
        double _phi = phi(ViewModel.a, Flaw.c);
        Results.AddResult("API579 Mb(0)", MbValP * _phi, ResultLevel.Info);
        Results.AddResult("API579 Mb(90)", MbValS * _phi, ResultLevel.Info);
      }

      // Only return RESULT
      if ((Flaw.Theta != 0) &&
         (Flaw.Theta != 90) &&
         (Flaw.FlawLocation == FlawLocation.other))
      {
        // Depends on Mm having stored the same theta-formatted key just before.
        double retVal = H(_a, _c, _B, Flaw.Theta) * Results.dResults[string.Format("Mm({0})", Flaw.Theta)];
        Results.AddResult("Mb({0})", Flaw.Theta, retVal, false);
        return retVal;
      }
      else if (Flaw.FlawLocation == FlawLocation.surface)
        return MbValP;
      else if (Flaw.FlawLocation == FlawLocation.deepest)
        return MbValS;
      else if (Flaw.Theta == 0)
        return MbValP;
      else
        return MbValS;
    }

    /// <summary>
    /// Assumes the table lookup succeeds; under R6, CheckR6TabularLooup reports a failed lookup as
    /// an error, so Calculate stops before reaching this.
    /// </summary>
    protected override double R6KI()
    {
      Dictionary<string, double> keyDictionary = new Dictionary<string, double>();
      double a = ViewModel.a;
      double c = Flaw.c;
      double B = Flaw.B;
      keyDictionary.Add("theta", Flaw.Theta);
      keyDictionary.Add("a/2c", a / (2 * c));
      keyDictionary.Add("a/B", a / B);

      Dictionary<string, double> tabularResults =
        (Dictionary<string, double>)m_tablesA1and2.InterpolateData(keyDictionary);

      double _KIValue = 0;
      // The stress object is recalculated for this flaw depth and thickness before the
      // distribution across the flaw is read.
      PrimaryStress.Calculate(new PrimaryStressSettings(ViewModel.a, Flaw.B, 5, false));
      double[] _stressField = PrimaryStress.PAcrossFlaw(ViewModel.a, Flaw.B);

      for (int i = 0; i < _stressField.Length; i++)
      {
        Results.AddResult("R6 sigma " + i, _stressField[i], ResultLevel.Info);
      }

      // All six f values are recorded, but only those with a matching stress term contribute. A
      // two-term stress field uses f0 and f1 only.
      for (int f = 0; f < 6; f++)
      {
        string _fFunction = "f" + f;
        Results.AddResult("R6 " + _fFunction, tabularResults[_fFunction], ResultLevel.Info);
        if (_stressField.Length > f)
          _KIValue += _stressField[f] * tabularResults[_fFunction];
      }

      //MULTIPLY BY SIMPLE FACTOR FOR TYPE 1:4 FROM R6
      _KIValue *= Math.Sqrt(Math.PI * a);

      // The sum is multiplied by √(πa) just above, so the stored value is the final R6 KI.
      Results.AddResult("R6 KI", _KIValue, ResultLevel.Info);
      return _KIValue;
    }

    protected override double APIKI()
    {
      double[] _G0to4 = new double[5];
      double _a_over_B = ViewModel.a / Flaw.B;

      // For any other theta the G array stays all zero; under API579, API579Check rejects such
      // angles before this point.
      if (Flaw.Theta == 0)
        _G0to4 = CalculateGAt0degrees();
      else if (Flaw.Theta == 90)
        _G0to4 = CalculateGAt90degrees();

      PrimaryStress.Calculate(new PrimaryStressSettings(ViewModel.a, Flaw.B, 4, false));
      double[] _stressField = PrimaryStress.PAcrossSection();

      for (int i = 0; i < _stressField.Length; i++)
      {
        Results.AddResult("API579 sigma " + i, _stressField[i], ResultLevel.Info);
      }

      double _KIValue = 0;
      // KI accumulates G_i·σ_i·(a/B)^i. With a/B = 0.2, the σ1 term is weighted by 0.2 and the σ2
      // term by 0.04.
      for (int G = 0; G < 5; G++)
      {
        Results.AddResult("API579 G" + G, _G0to4[G], ResultLevel.Info);
        if ((_stressField.Length > G))
          _KIValue += _G0to4[G] * _stressField[G] * Math.Pow(_a_over_B, G);
      }

      double _Phi = phi(ViewModel.a, Flaw.c);

      // Scaled by √(πa) and the width factor, then divided by phi, which is √Q.
      _KIValue *= (Math.Sqrt(Math.PI * ViewModel.a) * fw()) / _Phi;

      Results.AddResult("API579 Q", Math.Pow(_Phi, 2), ResultLevel.Info);
      Results.AddResult("API579 KI", _KIValue, ResultLevel.Info);

      return _KIValue;
    }

    /// <summary>
    /// Passes the view model and Results through, so the weight function reads the same flaw and
    /// writes to the same result set.
    /// </summary>
    public override double WeightFunction(double[] polynomial)
    {
      return WeightFunctions.WeightFunctions.WeightFunctionQ17(polynomial, ViewModel, Results);
    }
    #endregion

    /// <summary>
    /// Static, so every instance shares one lookup table used by both the R6 check and R6KI.
    /// </summary>
    private static readonly SIFTablesA1and2 m_tablesA1and2 = new SIFTablesA1and2();

  }
}

/*
 * Maps named input parameters onto an assessment case and reads them back, runs that case through
 * the solver, and turns the solver's output into a return code and result fields on a command set.
 * Calculate loads the case from the command set's base file if none is loaded, writes the command
 * set's parameters into it with SetParameters, sets the static solver settings and command-line
 * flag, then runs the solver. It then passes the case to one of three return-code builders, chosen
 * by the case's calculation type. Those builders copy Lr/Kr points, fatigue totals and sampled
 * parameter values into the command set's results. CalculateSingleThreaded wraps Calculate for one
 * batch entry and adds a summary row to a queue that callers supply.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using System.Diagnostics;
using Microsoft.Win32;
using System.Linq;
using System.Collections.Concurrent;

using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.Calculations.Solvers;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Performance;

namespace VELVETRO.CYVAVIO.Calculations.Probabilistic
{
	/// <summary>
	/// The parameter setters and getters are static and act only on the case passed in; the running
	/// methods are instance methods that share only the logger.
	/// </summary>
	public class CaseRunner
	{
		/// <summary>
		/// Logger named after the class; Calculate uses it to report failed runs and their solver
		/// validation errors.
		/// </summary>
		private readonly ILog _logger = LogManager.GetLogger(nameof(CaseRunner));

		#region Case Runner
		/// <summary>
		/// Delegate for output of different command line set ups.
		/// </summary>
		/// <param name="td">The command set.</param>
		/// <param name="_currentCase">The current assessment.</param>
		/// <returns>0 for success, 1 for caution, 2 for error.</returns>
		private delegate int SolverReturnCode(CommandSet td, AssessmentCase _currentCase);

		/// <summary>
		/// Sets the specified parameters to associated values.
		/// </summary>
		/// <param name="assessmentCase">The assessment case.</param>
		/// <param name="parameterList">The parameter list.</param>
		public static void SetParameters(AssessmentCase assessmentCase, Dictionary<string, double> parameterList)
		{
			// Parameters are applied one at a time, in the order the dictionary enumerates them,
			// and ratio names read fields that other names write, so order changes the outcome:
			// with a = 1, applying "a" = 2 and then "a/c (fixed a)" = 0.5 gives c = 4, but the
			// reverse order gives c = 2 and then a = 2.
			foreach (KeyValuePair<string, double> kvp in parameterList)
			{
				SetParameter(assessmentCase, kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// Sets the distribution parameter to a particular value.
		/// </summary>
		/// <param name="assessmentCase">The current case.</param>
		/// <param name="parameter">The parameter description.</param>
		/// <param name="value">The value to assign.</param>
		public static void SetParameter(AssessmentCase assessmentCase, string parameter, double value)
		{
			int i;

			// A name with no matching case falls through the switch and is ignored with no error,
			// whereas GetParameter throws for the same name.
			switch (parameter)
			{
					// Each "_recat" spelling is an alias that writes the same field as the plain
					// name.
					case "a":
					case "a_recat":
						assessmentCase.GeometryData.a = value;
						break;

					case "c":
					case "c_recat":
						assessmentCase.GeometryData.c = value;
						break;

					// Keeps a and derives c from the ratio: with a = 3 and value 0.25, c becomes 3
					// / 0.25 = 12.
					case "a/c (fixed a)":
					case "a/c_(fixed_a)":
						assessmentCase.GeometryData.a = assessmentCase.GeometryData.a;
						assessmentCase.GeometryData.c = assessmentCase.GeometryData.a / value;
						break;

					// Keeps c and derives a from the ratio: with c = 10 and value 0.4, a becomes
					// 4.
					case "a/c (fixed c)":
					case "a/c_(fixed_c)":
						assessmentCase.GeometryData.a = assessmentCase.GeometryData.c * value;
						assessmentCase.GeometryData.c = assessmentCase.GeometryData.c;
						break;

					case "p":
					case "p_recat":
						assessmentCase.GeometryData.p = value;
						break;

					case "B":
						assessmentCase.GeometryData.B = value;
						break;

					case "W":
						assessmentCase.GeometryData.W = value;
						break;

					case "theta":
						assessmentCase.GeometryData.Theta = value;
						break;

				case "Rm":
						assessmentCase.GeometryData.R = value;
						break;

				case "L":
						assessmentCase.GeometryData.L = value;
						break;

					case "sy":
						assessmentCase.BaseMaterial.YieldStrength = value;
						break;

					case "su":
						assessmentCase.BaseMaterial.UTS = value;
						break;

					// Keeps yield and derives UTS: with yield 355 and value 0.71, UTS becomes 500.
					case "sy/su (fixed sy)":
					case "sy/su_(fixed_sy)":
						assessmentCase.BaseMaterial.YieldStrength = assessmentCase.BaseMaterial.YieldStrength;
						assessmentCase.BaseMaterial.UTS = assessmentCase.BaseMaterial.YieldStrength / value;
						break;

					// Keeps UTS and derives yield: with UTS 500 and value 0.71, yield becomes 355.
					case "sy/su (fixed su)":
					case "sy/su_(fixed_su)":
						assessmentCase.BaseMaterial.YieldStrength = assessmentCase.BaseMaterial.UTS * value;
						assessmentCase.BaseMaterial.UTS = assessmentCase.BaseMaterial.UTS;
						break;

					case "E":
						assessmentCase.BaseMaterial.YoungsModulus = value;
						break;

					case "poissons":
						assessmentCase.BaseMaterial.PoissonsRatio = value;
						break;

					case "toughness":
						assessmentCase.Toughness.ToughMat = value;
						break;

					// Accepting u,v instead of m,l (ref to m,l are likely holdovers from 7.x and before) to be consistent with ASC and CSB.
					case "rcurve_m":
					case "rcurve_u":
						assessmentCase.Toughness.RCurveParameters.u = value;
						break;

					case "rcurve_l":
					case "rcurve_v":
						assessmentCase.Toughness.RCurveParameters.v = value;
						break;

					case "rcurve_x":
					case "rcurve_w":
						assessmentCase.Toughness.RCurveParameters.w = value;
						break;

					case "Pm":
						assessmentCase.PrimaryStresses.Pm = value;
						break;

					case "Pb":
						assessmentCase.PrimaryStresses.Pb = value;
						break;

					case "Pma":
						assessmentCase.PrimaryStresses.Pma = value;
						break;

					case "Pmp":
						assessmentCase.PrimaryStresses.Pmp = value;
						break;

					case "Pmb":
						assessmentCase.PrimaryStresses.Pmb = value;
						break;

					case "Pbl":
						assessmentCase.PrimaryStresses.Pbl = value;
						break;

					case "ktm":
						assessmentCase.PrimaryStresses.Ktm = value;
						break;

					case "ktb":
						assessmentCase.PrimaryStresses.Ktb = value;
						break;

					case "Qm":
						assessmentCase.SecondaryStresses.Qm = value;
						break;

					case "Qb":
						assessmentCase.SecondaryStresses.Qb = value;
						break;

					case "Qtm":
						assessmentCase.SecondaryStresses.Qtm = value;
						break;

					case "Qm (Qm/Qb constant)":
					case "Qm_(Qm/Qb_constant)":
						// The existing Qm/Qb ratio is taken before Qm is overwritten, and Qb is
						// then rescaled to keep it: with Qm = 100, Qb = 50 (ratio 2) and value
						// 150, Qm becomes 150 and Qb becomes 75.
						double ratio = assessmentCase.SecondaryStresses.Qm / assessmentCase.SecondaryStresses.Qb;
						assessmentCase.SecondaryStresses.Qm = value;
						assessmentCase.SecondaryStresses.Qb = value / ratio;
						break;

					case "Qtb":
						assessmentCase.SecondaryStresses.Qtb = value;
						break;

					case "app_syRT":
						assessmentCase.SecondaryStresses.AppropriateYieldRT = value;
						break;

					case "app_syAT":
						assessmentCase.SecondaryStresses.AppropriateYieldAT = value;
						break;

					case "app_utsAT":
						assessmentCase.SecondaryStresses.AppropriateUTSAT = value;
						break;

					case "S0":
					case "S1":
					case "S2":
					case "S3":
					case "S4":
					case "S5":
						// The coefficient index comes from the digit after the letter, so "S3"
						// writes slot 3.
						i = Convert.ToInt32(parameter.Substring(1));

						// A missing weight function or coefficient array is created first, so any
						// single coefficient can be set on a case that had none.
						if (assessmentCase.SecondaryStresses.WeightFunction == null)
						{
							assessmentCase.SecondaryStresses.WeightFunction = new WeightFunctionData();
						}

						if (assessmentCase.SecondaryStresses.WeightFunction.PolynomialParameters == null)
						{
							assessmentCase.SecondaryStresses.WeightFunction.PolynomialParameters = new double[6];
						}

						// An array too short for the index is replaced by one of length 6 that
						// keeps the existing values: a 3-element array set at "S4" becomes six
						// elements, with slots 0 to 2 kept, slot 4 set and slots 3 and 5 left at
						// zero.
						if (assessmentCase.SecondaryStresses.WeightFunction.PolynomialParameters.Length <= i)
						{
							var tmp = new double[6];
							assessmentCase.SecondaryStresses.WeightFunction.PolynomialParameters.CopyTo(tmp, 0);
							assessmentCase.SecondaryStresses.WeightFunction.PolynomialParameters = new double[6];
							tmp.CopyTo(assessmentCase.SecondaryStresses.WeightFunction.PolynomialParameters, 0);
						}

						assessmentCase.SecondaryStresses.WeightFunction.PolynomialParameters[i] = value;

						break;

					case "P0":
					case "P1":
					case "P2":
					case "P3":
					case "P4":
					case "P5":
						// Same steps as the S0 to S5 branch, but on the primary stress weight
						// function.
						i = Convert.ToInt32(parameter.Substring(1));

						if (assessmentCase.PrimaryStresses.WeightFunction == null)
						{
							assessmentCase.PrimaryStresses.WeightFunction = new WeightFunctionData();
						}

						if (assessmentCase.PrimaryStresses.WeightFunction.PolynomialParameters == null)
						{
							assessmentCase.PrimaryStresses.WeightFunction.PolynomialParameters = new double[6];
						}

						if (assessmentCase.PrimaryStresses.WeightFunction.PolynomialParameters.Length <= i)
						{
							var tmp = new double[6];
							assessmentCase.PrimaryStresses.WeightFunction.PolynomialParameters.CopyTo(tmp, 0);
							assessmentCase.PrimaryStresses.WeightFunction.PolynomialParameters = new double[6];
							tmp.CopyTo(assessmentCase.PrimaryStresses.WeightFunction.PolynomialParameters, 0);
						}

						assessmentCase.PrimaryStresses.WeightFunction.PolynomialParameters[i] = value;

						break;

					case "Misalignment":
						// Setting the factor also switches the misalignment geometry to
						// UserDefined, so the geometry type and the factor are always written
						// together.
						assessmentCase.Misalignment.MisalignmentGeometry = MisalignmentGeometryType.UserDefined;
						assessmentCase.Misalignment.OverallMisalignmentFactor = value;
						break;

					// Assign Paris law data
					case "dK1":
						// Paris law points are addressed by position 0, 1 and 2, and the list is
						// padded with default points up to that position, so setting "dK3" on an
						// empty list creates three points and only the third gets a value.
						if (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 1)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[0].DeltaK = value;
						break;

					case "m1":
						if (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 1)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[0].m = value;
						break;

					case "A1":
						if (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 1)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[0].A = value;
						break;

					case "ln(A1)":
						if (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 1)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						// The value is a natural log and A is stored as its exponential, so
						// GetParameter's "ln(A1)" branch returns the same value: -25 stores e^-25
						// and reads back as -25.
						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[0].A = Math.Exp(value);
						break;

					case "dK2":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 2)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[1].DeltaK = value;
						break;

					case "m2":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 2)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[1].m = value;
						break;

					case "A2":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 2)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[1].A = value;
						break;

					case "dK3":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 3)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[2].DeltaK = value;
						break;

					case "m3":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 3)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[2].m = value;
						break;

					case "A3":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 3)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						assessmentCase.FatigueCrackGrowthSettings.ParisLawData[2].A = value;
						break;

					case "Fmatl":
						assessmentCase.FatigueCrackGrowthSettings.FMatl = value;
						break;

					case "dKth":
						assessmentCase.FatigueCrackGrowthSettings.Kthreshold = value;
						break;

					// Cyclic
					case "cyclicKtm":
						assessmentCase.CyclicStressSettings.Ktm = value;
						break;

					case "cyclicKtb":
						assessmentCase.CyclicStressSettings.Ktb = value;
						break;
			}
		}

		/// <summary>
		/// Gets the distribution parameter from the assessment case.
		/// </summary>
		/// <param name="assessmentCase">The current case.</param>
		/// <param name="parameter">The parameter description.</param>
		/// <returns>The current value of the distribution parameter.</returns>
		public static double GetParameter(AssessmentCase assessmentCase, string parameter)
		{
			// Every case assigns this value or throws, so the starting 0.0 is never what the
			// method returns.
			double currentValue = 0.0;
			int i;

			switch (parameter)
			{
					case "a":
					case "a_recat":
						currentValue = assessmentCase.GeometryData.a;
						break;

					case "c":
					case "c_recat":
						currentValue = assessmentCase.GeometryData.c;
						break;

					case "p":
					case "p_recat":
						currentValue = assessmentCase.GeometryData.p;
						break;

					case "theta":
						currentValue = assessmentCase.GeometryData.Theta;
						break;

					case "B":
						currentValue = assessmentCase.GeometryData.B;
						break;

					case "W":
						currentValue = assessmentCase.GeometryData.W;
						break;

					case "Rm":
						currentValue = assessmentCase.GeometryData.R;
						break;

				case "L":
						currentValue = assessmentCase.GeometryData.L;
						break;

					case "sy":
						currentValue = assessmentCase.BaseMaterial.YieldStrength;
						break;

					case "su":
						currentValue = assessmentCase.BaseMaterial.UTS;
						break;

					// All four a/c spellings return the same ratio, a / c; which side is held
					// fixed matters only when the value is set.
					case "a/c (fixed a)":
					case "a/c (fixed c)":
					case "a/c_(fixed_a)":
					case "a/c_(fixed_c)":
						currentValue = assessmentCase.GeometryData.a / assessmentCase.GeometryData.c;
						break;

					// Likewise every spelling of the strength ratio returns yield / UTS: 355 / 500
					// = 0.71.
					case "sy/su (fixed su)":
					case "sy/su (fixed sy)":
					case "sy/su_(fixed_su)":
					case "sy/su_(fixed_sy)":
						currentValue = assessmentCase.BaseMaterial.YieldStrength / assessmentCase.BaseMaterial.UTS;
						break;

					case "E":
						currentValue = assessmentCase.BaseMaterial.YoungsModulus;
						break;

					case "poissons":
						currentValue = assessmentCase.BaseMaterial.PoissonsRatio;
						break;

					case "toughness":
						currentValue = assessmentCase.Toughness.ToughMat;
						break;

					case "rcurve_m":
					case "rcurve_u":
						currentValue = assessmentCase.Toughness.RCurveParameters.u;
						break;

					case "rcurve_l":
					case "rcurve_v":
						currentValue = assessmentCase.Toughness.RCurveParameters.v;
						break;

					case "rcurve_x":
					case "rcurve_w":
						currentValue = assessmentCase.Toughness.RCurveParameters.w;
						break;

					case "Pm":
						currentValue = assessmentCase.PrimaryStresses.Pm;
						break;

					case "Pb":
						currentValue = assessmentCase.PrimaryStresses.Pb;
						break;

					case "Pma":
						currentValue = assessmentCase.PrimaryStresses.Pma;
						break;

					case "Pmp":
						currentValue = assessmentCase.PrimaryStresses.Pmp;
						break;

					case "Pmb":
						currentValue = assessmentCase.PrimaryStresses.Pmb;
						break;

					case "Pbl":
						currentValue = assessmentCase.PrimaryStresses.Pbl;
						break;

					case "ktm":
						currentValue = assessmentCase.PrimaryStresses.Ktm;
						break;

					case "ktb":
						currentValue = assessmentCase.PrimaryStresses.Ktb;
						break;

					case "Qm":
						currentValue = assessmentCase.SecondaryStresses.Qm;
						break;

					case "Qb":
						currentValue = assessmentCase.SecondaryStresses.Qb;
						break;

					case "Qtm":
						currentValue = assessmentCase.SecondaryStresses.Qtm;
						break;

					// Returns Qm alone, not the Qm/Qb ratio that the matching setter keeps
					// constant.
					case "Qm (Qm/Qb constant)":
					case "Qm_(Qm/Qb_constant)":
						currentValue = assessmentCase.SecondaryStresses.Qm;
						break;

					case "Qtb":
						currentValue = assessmentCase.SecondaryStresses.Qtb;
						break;

					case "app_syRT":
						currentValue = assessmentCase.SecondaryStresses.AppropriateYieldRT;
						break;

					case "app_syAT":
						currentValue = assessmentCase.SecondaryStresses.AppropriateYieldAT;
						break;

					case "app_utsAT":
						currentValue = assessmentCase.SecondaryStresses.AppropriateUTSAT;
						break;

					case "S0":
					case "S1":
					case "S2":
					case "S3":
					case "S4":
					case "S5":
						// Unlike SetParameter, this read does not create the weight function or
						// resize its array; it indexes the existing array directly.
						i = Convert.ToInt32(parameter.Substring(1));
						currentValue = assessmentCase.SecondaryStresses.WeightFunction.PolynomialParameters[i];
						break;

					case "P0":
					case "P1":
					case "P2":
					case "P3":
					case "P4":
					case "P5":
						i = Convert.ToInt32(parameter.Substring(1));
						currentValue = assessmentCase.PrimaryStresses.WeightFunction.PolynomialParameters[i];
						break;

					case "Misalignment":
						currentValue = assessmentCase.Misalignment.OverallMisalignmentFactor;
						break;

					// Get Paris law data
					case "dK1":
						// Reading a Paris law point pads the list just as SetParameter does, so a
						// call to GetParameter can add default points to the case.
						if (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 1)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[0].DeltaK;
						break;

					case "m1":
						if (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 1)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[0].m;
						break;

					case "A1":
						if (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 1)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[0].A;
						break;

					case "ln(A1)":
						if (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 1)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = Math.Log(assessmentCase.FatigueCrackGrowthSettings.ParisLawData[0].A);
						break;

					case "dK2":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 2)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[1].DeltaK;
						break;

					case "m2":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 2)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[1].m;
						break;

					case "A2":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 2)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[1].A;
						break;

					case "dK3":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 3)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[2].DeltaK;
						break;

					case "m3":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 3)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[2].m;
						break;

					case "A3":
						while (assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Count < 3)
						{
							assessmentCase.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint());
						}

						currentValue = assessmentCase.FatigueCrackGrowthSettings.ParisLawData[2].A;
						break;

					case "Fmatl":
						currentValue = assessmentCase.FatigueCrackGrowthSettings.FMatl;
						break;

					case "dKth":
						currentValue = assessmentCase.FatigueCrackGrowthSettings.Kthreshold;
						break;

					// Cyclic
					case "cyclicKtm":
						currentValue = assessmentCase.CyclicStressSettings.Ktm;
						break;

					case "cyclicKtb":
						currentValue = assessmentCase.CyclicStressSettings.Ktb;
						break;

					default:
						// An unrecognised name throws ArgumentException, so every parameter named
						// by a distribution in use must match one of these cases.
						throw new ArgumentException();
			}

			return currentValue;
		}

		private int FractureOnlyReturnCode(CommandSet td, AssessmentCase _currentCase)
		{
			// The code starts at 1 (caution) and changes only when one of the checks below holds.
			int val = 1;

			// One Lr/Kr pair is stored for each fracture result, in the order the solver produced
			// them.
			td.Results.Lr = new double[_currentCase.FractureResults.Count];
			td.Results.Kr = new double[_currentCase.FractureResults.Count];

			for (int i = 0; i < _currentCase.FractureResults.Count; i++)
			{
				td.Results.Lr[i] = _currentCase.FractureResults[i].Lr;
				td.Results.Kr[i] = _currentCase.FractureResults[i].Kr;
			}

			int _distIndex = 0;
			// Sorts the case's own list in place, so ParameterValues slots follow SortOrder, and
			// only distributions in use with a distribution chosen take a slot, as in the samples.
			_currentCase.ProbabilisticSettings.Distributions.Sort((a1, a2) => a1.SortOrder.CompareTo(a2.SortOrder));

			foreach (var _dist in _currentCase.ProbabilisticSettings.Distributions)
			{
				if (_dist.Use && !string.IsNullOrEmpty(_dist.DistributionName))
				{
					// The sampled values are read back from the case after the run, so
					// ParameterValues must already have at least as many slots as there are
					// distributions in use with a name.
					td.Results.ParameterValues[_distIndex++] = GetParameter(_currentCase, _dist.Parameter);
				}
			}

			// Result is cleared first so that it is an empty string, not a value left from before,
			// when there are no fracture results.
			td.Results.Result = "";
			if (_currentCase.FractureResults != null
					&& _currentCase.FractureResults.Count > 0)
			{
				td.Results.Result = BaseSolver.OverallFractureResult(_currentCase.FractureResults).ToString();
			}

			// Gives 0 when there are fracture results and none lies above the line overall;
			// otherwise it gives 2 only if the first error entry reports errors, and it stays at 1
			// when there are no errors.
			if (_currentCase.FractureResults != null
					&& _currentCase.FractureResults.Count > 0
					&& BaseSolver.OverallFractureResult(_currentCase.FractureResults) != FADResult.AboveLine)
			{
				val = 0;
			}
			else
			{
				if (_currentCase.Errors != null
						&& _currentCase.Errors.Count > 0
						&& _currentCase.Errors[0].HasErrors())
				{
					val = 2;
				}
			}

			return val;
		}

		private int FatigueOnlyReturnCode(CommandSet td, AssessmentCase _currentCase)
		{
			int val = 1;

			// Blocks done and the final crack size are copied for every fatigue run, whether or
			// not it reached its target.
			td.Results.Blocks = _currentCase.ReportedFatigueResult.BlocksDone;
			td.Results.Finala = _currentCase.ReportedFatigueResult.a;
			td.Results.Finalc = _currentCase.ReportedFatigueResult.c;

			// Gives 0 when the run reached the number of blocks required: with Blocks = 10, a run
			// that stopped at 7 keeps code 1. This builder never gives 2.
			if (_currentCase.ReportedFatigueResult.BlocksDone >= _currentCase.CyclicStressSettings.Blocks)
			{
				val = 0;
			}
			else
			{
				// The reason the growth stopped goes into Errors only when the run fell short.
				td.Results.Errors = _currentCase.ReportedFatigueResult.TerminatingCondition;
			}

			return val;
		}

		private int FractureAndFatigueReturnCode(CommandSet td, AssessmentCase _currentCase)
		{
			int val = 1;

			// With no fracture results, count stays 1 and the Lr and Kr arrays hold a single pair
			// of zeros instead of being empty.
			int count = 1;
			if (_currentCase.ReportedFatigueResult.FractureResults != null)
			{
				count = _currentCase.ReportedFatigueResult.FractureResults.Count;
			}

			td.Results.Lr = new double[count];
			td.Results.Kr = new double[count];

			for (int i = 0; i < count; i++)
			{
				if (_currentCase.ReportedFatigueResult.FractureResults != null)
				{
					td.Results.Lr[i] = _currentCase.ReportedFatigueResult.FractureResults[i].Lr;
					td.Results.Kr[i] = _currentCase.ReportedFatigueResult.FractureResults[i].Kr;
				}
			}

			td.Results.Blocks = _currentCase.ReportedFatigueResult.BlocksDone;
			td.Results.Finala = _currentCase.ReportedFatigueResult.a;
			td.Results.Finalc = _currentCase.ReportedFatigueResult.c;

			// When there are no fracture results, Result is not reset here and keeps whatever
			// value it held before.
			if (_currentCase.ReportedFatigueResult.FractureResults != null
					&& _currentCase.ReportedFatigueResult.FractureResults != null
					&& _currentCase.ReportedFatigueResult.FractureResults.Count > 0)
			{
				td.Results.Result = BaseSolver.OverallFractureResult(_currentCase.ReportedFatigueResult.FractureResults).ToString();
			}

			// Code 0 needs both full block completion and a fracture result that is not above the
			// line: a run that completes every block but ends AboveLine gets 1, and its
			// terminating condition goes into Errors.
			if (_currentCase.ReportedFatigueResult.BlocksDone >= _currentCase.CyclicStressSettings.Blocks
					&& _currentCase.ReportedFatigueResult.FractureResults != null
					&& _currentCase.ReportedFatigueResult.FractureResults.Count > 0
					&& BaseSolver.OverallFractureResult(_currentCase.ReportedFatigueResult.FractureResults) != FADResult.AboveLine)
			{
				val = 0;
			}
			else
			{
				td.Results.Errors = _currentCase.ReportedFatigueResult.TerminatingCondition;
			}

			return val;
		}

		/// <summary>
		/// Runs the assessment based on the distributions and sampled values
		/// stored in the command set.
		/// </summary>
		/// <param name="td">The command set.</param>
		/// <returns>The return code.</returns>
		public int Calculate(CommandSet td)
		{
			// Loads the case from the base file only when the command set does not already hold
			// one, so a loaded case is reused as it stands.
			if (td.CurrentAssessment == null)
			{
				td.CurrentAssessment = BasicDataModel.Load(td.BaseCase).CurrentAssessment;
			}

			AssessmentCase _currentCase = td.CurrentAssessment;
			// Increments is saved here and written back in the finally block, so whatever the
			// solver does to it is undone after each run.
			double _blocks = td.CurrentAssessment.CyclicStressSettings.Increments;

			if (td.ParameterList.Count > 0)
			{
				// The parameters are written into the loaded case itself before solving, so the
				// case keeps the sampled values after the call.
				SetParameters(_currentCase, td.ParameterList);
			}

			// SolverSettings is static on AssessmentCase, so this fracture-check interval applies
			// to every case solved after this point, not only to this one.
			AssessmentCase.SolverSettings = new GeneralSolverSettings()
			{
				FractureCheckPercentage = td.FractureCheckInterval
			};

			// A static flag on BasicDataModel is set before solving and is not reset afterwards.
			BasicDataModel.FromCommandLine = true;

			Stopwatch watch = new Stopwatch();

			int val = 1;

			try
			{
				watch.Start();
				// Fracture cases use their own builder; Fatigue uses the fatigue-only builder, and
				// any other calculation type falls to the combined fracture-and-fatigue builder.
				if (_currentCase.CalculationSolver == CalculationType.Fracture)
				{
					SolverFactory.Solver(_currentCase).Calculate();
					val = FractureOnlyReturnCode(td, _currentCase);
				}
				else
				{
					SolverReturnCode fp;
					if (_currentCase.CalculationSolver == CalculationType.Fatigue)
					{
						fp = FatigueOnlyReturnCode;
					}
					else
					{
						fp = FractureAndFatigueReturnCode;
					}

					// The builder is chosen before the solver runs but called only after it
					// returns, so it reads the finished results.
					SolverFactory.Solver(_currentCase).Calculate();
					val = fp(td, _currentCase);
				}
			}
			catch (Solvers.SolverValidationException sve)
			{
				// Validation failures give code 2 and also log the solver's error list when one is
				// attached.
				val = 2;

				_logger.Error("Command line calculation results string:", sve);

				_logger.DebugFormat("Error running {0} - exception {1}", td.BaseCase, sve.Message);

				if (sve.Errors != null)
				{
					_logger.Error(sve.Errors.Debug());
				}
			}
			catch (Exception ex)
			{
				// Any other exception also gives code 2; only its message and stack are logged.
				val = 2;

				_logger.Error("Command line calculation results string:", ex);

				_logger.DebugFormat("Error running {0} - exception {1}", td.BaseCase, ex.Message);
			}
			finally
			{
				// ResultCode is written here, so the command set records the code even when the
				// solver threw.
				td.Results.ResultCode = val;
				_currentCase.CyclicStressSettings.Increments = _blocks;

				watch.Stop();
			}

			return val;
		}

		/// <summary>
		/// Runs one command set of a batch on this thread and adds its row to the results.
		/// </summary>
		public void CalculateSingleThreaded(CommandSet td, ConcurrentQueue<Results> results)
		{
			// A case that could not be run gives its error messages, as the desktop command line does.
			if (Calculate(td) == 2)
			{
				// Collects messages at Error level from every error list of the case and removes
				// duplicates: lists holding "x" and "x", "y" give "x; y".
				td.Results.Errors = string.Join("; ", td.CurrentAssessment.Errors.Values.SelectMany(list => list.Where(e => e.ErrorLevel == ErrorLevel.Error)).Select(e => e.ErrorStr).Distinct());
			}
			// One summary row per command set goes into the shared queue, whatever the return
			// code.
			results.Enqueue(new Results
			{
				id = td.id,
				CaseName = td.CaseStr,
				InputFileName = td.BaseCase,
				CalculationType = td.CurrentAssessment.CalculationSolver.ToString().Replace(", ", "+"),
				FractureResult = td.Results.Result,
				Errors = td.Results.Errors
			});
		}
		#endregion
	}
}

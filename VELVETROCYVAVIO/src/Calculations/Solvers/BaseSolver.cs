/*
 * Base for solvers that evaluate an AssessmentCase. It holds the case and the calculation objects
 * (SIF, limit load, toughness, primary stress, FAD, flaw view model) that SetupFractureProperties
 * builds and derived solvers use in their own Calculate. It adds a license gate, folding of
 * fracture results into one FAD outcome, toughness tables, tearing growth and shrinkage of the
 * flaw, and collection of input-check errors from the components. Derived loops poll the
 * CancelCalculation flag, and progress is raised as an event. Calculate and GetResults throw here,
 * so a derived solver has to override Calculate.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.Calculations.LimitLoadSolution;
using VELVETRO.CYVAVIO.Calculations.Mk;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue;
using VELVETRO.CYVAVIO.Licensing;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Toughness;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.FactoryBuilder.FAD;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
  public class BaseSolver : ICalculation
  {
    readonly ILog _logger = LogManager.GetLogger("BaseSolver");

    public BaseSolver(AssessmentCase currentCase)
    {
      CurrentCase = currentCase;
    }

    public BaseSolver()
    {
    }

    #region properties
    public BaseSIFSolution SIF { get; set; }
    public BaseLimitLoadSolution LimitLoad { get; set; }
    public BaseMk MKSolution { get; set; }
    public AssessmentCase CurrentCase { get; set; }
    protected AbstractVMFlaw ViewModel { get; set; }

    public ICalculation Toughness { get; set; }
    public IPrimaryStress PrimaryStress { get; set; }
    public ICalculation SecondaryStress { get; set; }
    public ICalculation FAD { get; set; }
    protected CyclicStresses CyclicStress { get; set; }
    protected ParisLawConstants CrackGrowth { get; set; }

    /// <summary>
    /// Set from outside while a derived solver runs; the derived loops poll it and throw
    /// SolverCancelledException.
    /// </summary>
    public bool CancelCalculation { get; set; }

    public static LicenseHelper License
    {
      get
      {
        // Every read of this property calls the expiry warning with the argument 30 before
        // returning the instance.
        LicenseHelper.Instance.ShowLicenseExpiryWarning(30);
        return LicenseHelper.Instance;
      }
    }


    /// <summary>
    /// Either returns true or throws. On a disallowed case, it first makes sure the error
    /// dictionary and its list at key 0 exist, then records the message there.
    /// </summary>
    internal bool PreCheckLicense()
    {
      bool run = License.CaseOkToRun(CurrentCase);
      if (!run)
      {
        const string errorString = "Demonstration mode only allows running of Flat Plate Surface flaw cases.";
        const int index = 0;
        if (CurrentCase.Errors == null)
        {
          CurrentCase.Errors = new SerializableDictionary<int, ErrorList>();
        }
        if (CurrentCase.Errors.Count == 0)
        {
          //Put the error list into the dictionary
          CurrentCase.Errors.Add(0, new ErrorList());
        }
        CurrentCase.Errors[index].AddUniqueError(new ErrorMessage("Solver", errorString));

        _logger.Debug("Demonstration mode violation");
        throw new Exception(errorString);
      }
      return run;
    }

    
    internal virtual void SetupFractureProperties()
    {
      // Without an R-curve, toughness is reduced to one calculation with zero tearing, so
      // DeltaA-based growth has nothing to add.
      Toughness = new Toughness.Toughness(CurrentCase);
      if (!CurrentCase.Toughness.UseRCurve)
      {
        CurrentCase.Toughness.NumberCalculations = 1;
        CurrentCase.Toughness.MinTearing = 0;
        CurrentCase.Toughness.MaxTearing = 0;
      }
      // Создаем напряжения
      PrimaryStress = new PrimaryStress(CurrentCase);

      //Построение модели трещины
      ViewModel = GeometryFactory.ViewModelFactory(CurrentCase);

      // Вычисляем коэффициент интенсивности напряжений
      SIF = SIFFactory.SIFSolution(CurrentCase);

      // calculate Limit Load per BS 7910:2013 for use with either R6 or BS 7910
      LimitLoad = LimitLoadFactory.LimitLoadSolution(CurrentCase, PrimaryStress);

      // The FAD type comes from the limit load view model and is written onto the case before
      // FADFactory.Create receives that case.
      CurrentCase.FADType = LimitLoad.TensileViewModel.TypeOfFad;


      FAD = FADFactory.Create(CurrentCase);

      if (SIF == null)
      {
        _logger.DebugFormat("SIF Not implemented {0} {1}", CurrentCase.Geometry.Section, CurrentCase.Geometry.Flaw);
      }

      // The limit load is calculated only for FADs that need it. If the limit load reports errors,
      // SetLrMax is skipped and the method returns with those results attached.
      if (FAD != null && ((BaseFAD)FAD).RequiresLimitLoad)
      {
        LimitLoad.Calculate();
        ((BaseFAD)FAD).LimitLoadResult = LimitLoad.GetResults();

        if (LimitLoad.GetResults().Errors.Count > 0)
          return;

        ((BaseFAD)FAD).SetLrMax();
      }
    }


    public virtual void Calculate()
    {
      throw new NotImplementedException();
    }


    public virtual void PostCalculateTasks()
    {
    }


    #region Static Methods
    /// <summary>
    /// Folds all fracture results into one outcome: any BelowLine wins, otherwise any OnLine,
    /// otherwise AboveLine. Null or empty input gives AboveLine. Example: {AboveLine, OnLine} gives
    /// OnLine, and {OnLine, BelowLine} gives BelowLine.
    /// </summary>
    public static FADResult OverallFractureResult(SerializableDictionary<int, FractureResult> fractureResults)
    {
      FADResult result = FADResult.AboveLine;
      if (fractureResults == null || fractureResults.Count == 0)
      {
        //No results
        return result;
      }


      foreach (var kvp in fractureResults)
      {
        if (kvp.Value.Result == FADResult.BelowLine)
        {
          result = FADResult.BelowLine;
        }
        else if (kvp.Value.Result == FADResult.OnLine && result == FADResult.AboveLine)
        {
          result = FADResult.OnLine;
        }
      }

      return result;
    }
    #endregion

    /// <summary>
    /// Fills one crack-extension value and one material toughness per toughness calculation.
    /// Toughness is looked up by a key built from the extension with default number formatting,
    /// e.g. da 0.5 reads "ToughMat(0.5)".
    /// </summary>
    protected void CalculateToughness(out double[] da, out double[] tmat)
    {
      da = new double[CurrentCase.Toughness.NumberCalculations];
      tmat = new double[CurrentCase.Toughness.NumberCalculations];
      ((Toughness.Toughness)Toughness).Calculate();

      Result toughnessResult = Toughness.GetResults();
      for (int i = 0; i < CurrentCase.Toughness.NumberCalculations; i++)
      {
        da[i] = ((Toughness.Toughness)Toughness).DeltaA(i);
        tmat[i] = toughnessResult.dResults[string.Format("ToughMat({0})", da[i])];
      }
    }

    /// <summary>
    /// Grows the flaw by the tearing increment of calculation i in the toughness direction; a zero
    /// increment leaves the geometry untouched.
    /// </summary>
    protected void GrowFlaw(int i)
    {
      double da = ((Toughness.Toughness)Toughness).DeltaA(i);
      if (da == 0)
        return;
      ViewModel.GrowFlaw(da, CurrentCase.Toughness.Direction);
    }


    /// <summary>
    /// Applies the same increment negated, so it undoes GrowFlaw for the same i.
    /// </summary>
    protected void ShrinkFlaw(int i)
    {
      double da = ((Toughness.Toughness)Toughness).DeltaA(i);
      if (da == 0)
        return;
      ViewModel.GrowFlaw(-1 * da, CurrentCase.Toughness.Direction);
    }


    public ErrorList CheckValues()
    {
      return CheckValues(CurrentCase);
    }


    /// <summary>
    /// Gathers the input-check errors of SIF, limit load, toughness and FAD into one list, with a
    /// "MissingObject" error for each one not yet built. The returned list is stored as the case's
    /// key-0 errors only when that key was absent.
    /// </summary>
    public virtual ErrorList CheckValues(AssessmentCase currentCase)
    {
      ErrorList err = new ErrorList();
      if (!currentCase.Errors.ContainsKey(0))
      {
        currentCase.Errors.Add(0, err);
      }

      List<ICalculation> items = new List<ICalculation> { SIF, LimitLoad, Toughness, FAD };

      items.ForEach(item =>
      {
        if (item == null)
        {
          err.AddUniqueError(new ErrorMessage("MissingObject", "", 0));
          return;
        }
        foreach (ErrorMessage em in item.CheckValues(currentCase))
        {
          err.AddUniqueError(em);
        }
      });

      return err;
    }

    public Result GetResults()
    {
      throw new NotImplementedException();
    }


    #endregion Public methods

    #region Events

    public event EventHandler ResultsReady;


    public event EventHandler<ProgressPercentageChanged> ProgressPercentageUpdate;


    /// <summary>
    /// The percentage is truncated to int; with no subscribers, nothing is raised.
    /// </summary>
    public virtual void OnProgressUpdate(double pct, string msg)
    {
      if (ProgressPercentageUpdate == null)
      {
        return;
      }

      ProgressPercentageUpdate(this, new ProgressPercentageChanged((int)pct, msg));
    }


    #endregion Events

  }
}

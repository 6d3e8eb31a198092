using System.Linq;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.FADs
{
    /// <summary>
    /// The curve is the user's (Lr, Kr) points in Lr order; its cut-off, unless entered, is the
    /// last point's Lr.
    /// </summary>
    public class FADUserDefined : BaseFAD
    {
        public FADUserDefined(AssessmentCase acase) : base(acase) { }

        public override void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            if (Results.HasErrors)
                return;

            SetLrMax();
            // Sorting makes the curve ascend in Lr whatever order the points were entered in.
            var points = FADData.UserDefinedFADPoints.OrderBy(p => p.Lr).ToArray();
            SetCurve(points.Select(p => p.Lr).ToArray(), points.Select(p => p.Kr).ToArray());
        }

        protected override double CalculatedLrMax()
        {
            // The largest entered Lr, which is also the last point after sorting.
            return FADData.UserDefinedFADPoints.Max(p => p.Lr);
        }

        protected override double KrFromLr(double lr)
        {
            return YFromX(lr);
        }

        public override ErrorList CheckValues()
        {
            // Fewer than two points cannot form a curve, so they stop the run before any point is
            // read.
            var errors = new ErrorList();
            if (FADData == null)
                errors.Add(new ErrorMessage("FADData", "FADData is null", 0, ErrorLevel.Error));
            else if (FADData.UserDefinedFADPoints == null || FADData.UserDefinedFADPoints.Count < 2)
                errors.Add(new ErrorMessage("UserDefinedFADPoints", "At least two FAD points are needed", 0, ErrorLevel.Error));
            return errors;
        }
    }
}

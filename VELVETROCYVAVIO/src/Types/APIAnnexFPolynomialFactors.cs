/*
 * Holds an array of coefficients together with the minimum and maximum temperature they apply to,
 * and raises property-change notifications through DataObject when any of the three is replaced.
 */
using System.ComponentModel;
using VELVETRO.CYVAVIO.DataModel;
namespace VELVETRO.CYVAVIO.Types
{
    public class APIAnnexFPolynomialFactors : DataObject
    {
      
        double _MaximumTemperature;
        double _MinimumTemperature;
        double[] _C;

        public double[] C
        {
            get
            {
                return _C;
            }
            set
            {
                // Compared by reference, so changing elements of the current array in place raises
                // no notification; only assigning a different array does.
                if (_C == value) return;
                _C = value;
                OnPropertyChanged("C");
            }
        }
        public double MinimumTemperature
        {
            get
            {
                return _MinimumTemperature;
            }
            set
            {
                if (_MinimumTemperature == value) return;
                _MinimumTemperature = value;
                OnPropertyChanged("MinimumTemperature");
            }
        }
        public double MaximumTemperature
        {
            get
            {
                return _MaximumTemperature;
            }
            set
            {
                if (_MaximumTemperature == value) return;
                _MaximumTemperature = value;
                OnPropertyChanged("MaximumTemperature");
            }
        }
        public APIAnnexFPolynomialFactors(double minimumTemperature, double maximumTemperature, double[] c)
        {
            // Sets the fields directly, so construction raises no notifications, and the array
            // passed in is kept rather than copied.
            _MaximumTemperature = maximumTemperature;
            _MinimumTemperature = minimumTemperature;
            _C = c;
        }
    }
}

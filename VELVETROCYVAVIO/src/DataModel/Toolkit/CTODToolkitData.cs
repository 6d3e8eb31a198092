/*
 * Holds material inputs and computed results for a toolkit calculation as observable properties.
 * Every property follows one pattern: the setter ignores a value equal to the stored one, and
 * otherwise stores it and calls OnPropertyChanged with the property name. Debug renders the first
 * seven values as tab-separated label and value lines, grouped under an inputs part and a Results
 * part.
 */
using System;
using DeployLX.Licensing.v5;
using DeployLX.Licensing.v5.Model;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Security.Principal;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit {
    [Serializable]
    public class CTODToolkitData : DataObject { 
        private double _YieldStrength;
        public double YieldStrength
        {
            get { return _YieldStrength; }
            set
            {
                // Equality uses double ==, so setting NaN notifies every time, and setting the
                // same finite value again does nothing.
                if (_YieldStrength == value) return;
                _YieldStrength = value;
                OnPropertyChanged("YieldStrength");
            }
        }

        private double _UltimateTensileStrength;
        public double UltimateTensileStrength
        {
            get { return _UltimateTensileStrength; }
            set
            {
                if (_UltimateTensileStrength == value) return;
                _UltimateTensileStrength = value;
                OnPropertyChanged("UltimateTensileStrength");
            }
        }

        private double _YoungsModulus;
        public double YoungsModulus
        {
            get { return _YoungsModulus; }
            set
            {
                if (_YoungsModulus == value) return;
                _YoungsModulus = value;
                OnPropertyChanged("YoungsModulus");
            }
        }

        private double _PoissonsRatio;
        public double PoissonsRatio
        {
            get { return _PoissonsRatio; }
            set
            {
                if (_PoissonsRatio == value) return;
                _PoissonsRatio = value;
                OnPropertyChanged("PoissonsRatio");
            }
        }

        private double _DeltaMat;
        public double DeltaMat
        {
            get { return _DeltaMat; }
            set
            {
                if (_DeltaMat == value) return;
                _DeltaMat = value;
                OnPropertyChanged("DeltaMat");
            }
        }

        private double _KMat;
        public double KMat
        {
            get { return _KMat; }
            set
            {
                if (_KMat == value) return;
                _KMat = value;
                OnPropertyChanged("KMat");
            }
        }

        private double _M;
        public double m
        {
            get { return _M; }
            set
            {
                if (_M == value) return;
                _M = value;
                OnPropertyChanged("m");
            }
        }

        
        /// <summary>
        /// UserDefinedM, UseUserdefinedM and KMatUserDefinedm are kept as separate fields beside m
        /// and KMat; nothing in this class reads the flag to choose between them.
        /// </summary>
        private double _userDefinedM;
        public double UserDefinedM
        {
            get { return _userDefinedM; }
            set
            {
                if (_userDefinedM == value) return;
                _userDefinedM = value;
                OnPropertyChanged("UserDefinedM");
            }
        }

        private bool _useUserdefinedM;
        public bool UseUserdefinedM
        {
            get { return _useUserdefinedM; }
            set
            {
                if (_useUserdefinedM == value) return;
                _useUserdefinedM = value;
                OnPropertyChanged("UseUserdefinedM");
            }
        }

        private double _kMatUserDefinedm;
        public double KMatUserDefinedm
        {
            get { return _kMatUserDefinedm; }
            set
            {
                if (_kMatUserDefinedm == value) return;
                _kMatUserDefinedm = value;
                OnPropertyChanged("KMatUserDefinedm");
            }
        }

        /// <summary>
        /// Debug reports only YieldStrength through m; UserDefinedM, UseUserdefinedM and
        /// KMatUserDefinedm are left out.
        /// </summary>
        public string Debug()
        {
            // Placeholder {7} is Environment.NewLine and ends every line, and the doubled {7}{7}
            // after DMat leaves a blank line before the Results heading. For example, with
            // YieldStrength 355 the first line reads Yield, a tab, then 355; numbers are formatted
            // with the current culture.
            return string.Format("Yield\t{0}{7}UTS\t{1}{7}E\t{2}{7}v\t{3}{7}DMat\t{4}{7}{7}Results{7}KMat\t{5}{7}m\t{6}{7}", this.YieldStrength, this.UltimateTensileStrength, this.YoungsModulus, this.PoissonsRatio, this.DeltaMat, this.KMat, this.m, Environment.NewLine);
        }

    }
}

/*
 * Holds the inputs and results of one toolkit calculation as observable properties on DataObject,
 * with no calculation of its own. Each setter compares the new value with the stored one and
 * returns early when they are equal. Otherwise it stores the value and calls OnPropertyChanged
 * with the property's own name, so listeners hear only of real changes.
 */
using System;
using DeployLX.Licensing.v5;
using DeployLX.Licensing.v5.Model;
using VELVETRO.CYVAVIO.Types;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Security.Principal;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit {
    [Serializable]
    public class BS7910ConstraintToolkitData : DataObject { 


        private AnnexNTable _table;
        public AnnexNTable Table
        {
            get { return _table; }
            set
            {
                // The check uses the == operator of AnnexNTable; for a class without an overload
                // that means the same instance, so assigning an equal but separate table still
                // notifies.
                if (_table == value) return;
                _table = value;
                OnPropertyChanged("Table");
            }
        }


        private double _A;
        public double a
        {
            get { return _A; }
            set
            {
                // For doubles, == treats NaN as unequal to itself, so assigning NaN raises a
                // notification every time, while 0.0 and -0.0 count as equal and raise none.
                if (_A == value) return;
                _A = value;
                OnPropertyChanged("a");
            }
        }

        private double _C;
        public double c
        {
            get { return _C; }
            set
            {
                if (_C == value) return;
                _C = value;
                OnPropertyChanged("c");
            }
        }

        private double _B;
        public double B
        {
            get { return _B; }
            set
            {
                if (_B == value) return;
                _B = value;
                OnPropertyChanged("B");
            }
        }

        private double _W;
        public double W
        {
            get { return _W; }
            set
            {
                if (_W == value) return;
                _W = value;
                OnPropertyChanged("W");
            }
        }

        private double _R;
        public double R
        {
            get { return _R; }
            set
            {
                if (_R == value) return;
                _R = value;
                OnPropertyChanged("R");
            }
        }


        private double _Alpha;
        public double alpha
        {
            get { return _Alpha; }
            set
            {
                if (_Alpha == value) return;
                _Alpha = value;
                OnPropertyChanged("alpha");
            }
        }

        private double[] _BetaT;
        public double[] BetaT
        {
            get { return _BetaT; }
            set
            {
                // Arrays compare by reference: replacing BetaT with a new array of identical
                // values notifies, but editing elements of the current array in place does not.
                if (_BetaT == value) return;
                _BetaT = value;
                OnPropertyChanged("BetaT");
            }
        }


        private string[] _ResultName;
        public string[] ResultName
        {
            get { return _ResultName; }
            set
            {
                if (_ResultName == value) return;
                _ResultName = value;
                OnPropertyChanged("ResultName");
            }
        }
    }


}

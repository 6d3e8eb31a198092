/*
 * Holds the Lüders plateau toolkit's three material descriptions, a yield strength and the plateau
 * result, each as a property on a DataObject. Each setter compares the new value with the stored
 * one using ==, returns when they are equal, and otherwise stores it and passes the property's
 * name to OnPropertyChanged. Nothing here computes AssumeYieldPlateau from the other four
 * properties; it holds whatever is assigned.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit
{
    /// <summary>
    /// Inputs and result of the Lüders plateau toolkit.
    /// </summary>
    [Serializable]
    public class LudersPlateauToolkitData : DataObject
    {
        private LudersComposition _Composition;
        public LudersComposition Composition
        {
            get { return _Composition; }
            set
            {
                if (_Composition == value) return;
                _Composition = value;
                OnPropertyChanged("Composition");
            }
        }

        private LudersHeatTreatment _HeatTreatment;
        public LudersHeatTreatment HeatTreatment
        {
            get { return _HeatTreatment; }
            set
            {
                if (_HeatTreatment == value) return;
                _HeatTreatment = value;
                OnPropertyChanged("HeatTreatment");
            }
        }

        private LudersProcessRoute _ProcessRoute;
        public LudersProcessRoute ProcessRoute
        {
            get { return _ProcessRoute; }
            set
            {
                if (_ProcessRoute == value) return;
                _ProcessRoute = value;
                OnPropertyChanged("ProcessRoute");
            }
        }

        private double _YieldStrength;
        public double YieldStrength
        {
            get { return _YieldStrength; }
            set
            {
                // NaN never compares equal to itself, so each assignment of NaN stores it again
                // and calls OnPropertyChanged.
                if (_YieldStrength == value) return;
                _YieldStrength = value;
                OnPropertyChanged("YieldStrength");
            }
        }

        /// <summary>
        /// The result is set like any input, and the guard means writing the same result again
        /// sends no change notification.
        /// </summary>
        private LudersResult _AssumeYieldPlateau;
        public LudersResult AssumeYieldPlateau
        {
            get { return _AssumeYieldPlateau; }
            set
            {
                if (_AssumeYieldPlateau == value) return;
                _AssumeYieldPlateau = value;
                OnPropertyChanged("AssumeYieldPlateau");
            }
        }
    }
}

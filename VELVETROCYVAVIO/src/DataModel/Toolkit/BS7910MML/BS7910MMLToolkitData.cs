/*
 * Groups the master curve toolkit's calculation method, its specimens and its material. Only
 * CalculationType calls OnPropertyChanged, and both the list and the material are created with the
 * object.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit.BS7910MML
{
    /// <summary>
    /// Inputs and results of the BS 7910 master curve toolkit: the material and its specimens.
    /// </summary>
    [Serializable]
    public class BS7910MMLToolkitData : DataObject
    {
        private CalculationMethod _CalculationType;
        public CalculationMethod CalculationType
        {
            get { return _CalculationType; }
            set
            {
                if (_CalculationType == value) return;
                _CalculationType = value;
                OnPropertyChanged("CalculationType");
            }
        }

        /// <summary>
        /// This is a plain List, so adding or removing specimens calls no OnPropertyChanged.
        /// </summary>
        public List<BS7910MMLSpecimen> Specimens { get; set; } = new List<BS7910MMLSpecimen>();

        public BS7910MMLMaterialProperties Material { get; set; } = new BS7910MMLMaterialProperties();
    }
}

/*
 * Defines two serializable data holders for toolkit inputs. BS7910AnnexQToolkitData is a plain bag
 * of auto-properties that raise no change notifications, and it serializes under the XML root
 * element BS7910AnnexQToolkitData. BS7910AnnexTToolkitData keeps each choice in a backing field,
 * raises OnPropertyChanged with the property name only when a value actually changes, and can copy
 * itself with Clone.
 */
using System;
using DeployLX.Licensing.v5;
using DeployLX.Licensing.v5.Model;
using VELVETRO.CYVAVIO.Types;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Security.Principal;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit {
    [Serializable, XmlRoot("BS7910AnnexQToolkitData")]
    public class BS7910AnnexQToolkitData : DataObject { 
        /// <summary>
        /// These auto-properties bypass OnPropertyChanged, so bound views are not told when the
        /// values are set.
        /// </summary>
        public AnnexQMaterial Material { get; set; }
        public AnnexQOrientation Orientation { get; set; }
        public AnnexQSection DocumentSection { get; set; }
        public AnnexQCalculationPosition CalculationPosition { get; set; }

        public double ElectricalPower { get; set; }
        public double Zr { get; set; }
        public double B { get; set; }
        public double Yield { get; set; }
        public UnitSystem UnitScheme { get; set; }
    }

    [Serializable]
    public class BS7910AnnexTToolkitData : DataObject { 


        private AnnexTMaterial _Material;
        public AnnexTMaterial Material
        {
            get { return _Material; }
            set
            {
                // Returning early on an equal value keeps a repeated assignment of the same
                // selection from firing a notification.
                if (_Material == value) return;
                _Material = value;
                OnPropertyChanged("Material");
            }
        }

        private AnnexTNDTMethod _NDTMethod;
        public AnnexTNDTMethod NDTMethod
        {
            get { return _NDTMethod; }
            set
            {
                if (_NDTMethod == value) return;
                _NDTMethod = value;
                OnPropertyChanged("NDTMethod");
            }
        }

        private AnnexTWallThickness _WallThickness;
        public AnnexTWallThickness WallThickness
        {
            get { return _WallThickness; }
            set
            {
                if (_WallThickness == value) return;
                _WallThickness = value;
                OnPropertyChanged("WallThickness");
            }
        }

        private AnnexTFlawType _FlawType;
        public AnnexTFlawType FlawType
        {
            get { return _FlawType; }
            set
            {
                if (_FlawType == value) return;
                _FlawType = value;
                OnPropertyChanged("FlawType");
            }
        }

        private UnitSystem _UnitScheme;
        public UnitSystem UnitScheme
        {
            get { return _UnitScheme; }
            set
            {
                if (_UnitScheme == value) return;
                _UnitScheme = value;
                OnPropertyChanged("UnitScheme");
            }
        }
        /// <summary>
        /// MemberwiseClone makes a shallow copy without running a constructor or any setter, so
        /// creating the copy raises no notifications; reference-typed fields, if any, are shared
        /// with the original.
        /// </summary>
        public BS7910AnnexTToolkitData Clone() {
            return (BS7910AnnexTToolkitData)this.MemberwiseClone();
        }
    }


}

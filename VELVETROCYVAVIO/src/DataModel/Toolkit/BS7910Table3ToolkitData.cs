using System;
using System.Xml.Serialization;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit
{
    /// <summary>
    /// DataModel for BS 7910 Table 3 Toolkit
    /// </summary>
    [Serializable]
    [XmlRoot("BS7910Table3ToolkitData")]
    public class BS7910Table3ToolkitData : DataObject
    {
        #region Public Variables

        /// <summary>
        /// Operating/Design Temperature
        /// </summary>
        public double Temperature { get; set; }

        /// <summary>
        /// Youngs Modulus
        /// </summary>
        public double YoungsModulus { get; set; }

        /// <summary>
        /// Is Material Austenitic
        /// </summary>
        public bool isAustenitic { get; set; }

        /// <summary>
        /// Current Unit System
        /// </summary>
        public VELVETRO.CYVAVIO.Types.UnitSystem UnitScheme { get; set; }

        #endregion
    }
}

namespace VELVETRO.CYVAVIO.Types
{
    public enum RCurveType
    {
        /// <summary>
        /// NotSet is the default value, 0.
        /// </summary>
        NotSet,
        SingleValue,                //single value of toughness entered is used for every tearing value
        OffsetPowerBS7448,          //BS7448 style curve with power at the last 20%
        OffsetPower2,               //similar to the above but with user defined percentage of toughness for the last part of the tabular data
        /// <summary>
        /// For Linear, only the first and last points matter, and the points between them are
        /// ignored.
        /// </summary>
        Linear,                     //linear based on first and last points
        UserDefined                 //user defined based on list of tearing and toughness values entered by user
    }
}

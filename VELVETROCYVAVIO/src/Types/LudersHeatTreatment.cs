namespace VELVETRO.CYVAVIO.Types
{
    public enum LudersHeatTreatment
    {
        /// <summary>
        /// NotSet is the default. The other members are heat-treatment routes, some split by the
        /// 690 ReH threshold.
        /// </summary>
        NotSet,
        ConventionalNormalising,
        LightTMCR,                              //low temperature thermomechanically control rolled
        HeavyTMCR,                              //high temperature thermomechanically control rolled
        HeavyTemperingFavoursPlateau,
        LightTemperingFavoursNoPlateau,
        HeavyTempering,
        LightTempering,
        TemperingUptoReH_690,
        TemperingFromReH_690
    }
}

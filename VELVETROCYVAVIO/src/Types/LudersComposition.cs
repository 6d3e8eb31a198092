namespace VELVETRO.CYVAVIO.Types
{
    public enum LudersComposition
    {
        /// <summary>
        /// NotSet means no composition has been selected. The remaining members are composition
        /// classes for Luders plateau prediction.
        /// </summary>
        NotSet,
        ConventionalSteels, //'Normal' steels
        MoCrVNbAlorTiPresent,  //heat treated
        EN10025_2_WithoutMicroalloy, //Normalised
        EN10025_3_WithoutMicroalloy, //Boron steels, more restrictive
        EN10025_3and10025_4, //Control rolled
        MoOrBPresent, 
        MoOrBNotPresentStrongV, // To be used where V content is more than 0.02%
        MoOrBNotPresent,        // This is more restricive than the strong V option above
        AllCompositions

    }
}

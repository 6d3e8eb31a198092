namespace VELVETRO.CYVAVIO.Types
{
    public enum LudersResult //Whether a plateau will appear in the strain range defined
    {
        NotSet,//process not yet run
        Yes,
        No,
        YesButNotCertain, //i.e. possible that will appear but not certain
        NoButNotCertain,  //i.e. current material state is not certain among the ones suggested to have present or not present a Luders strain
    }
}

namespace VELVETRO.CYVAVIO.Types
{
    /// <summary>
    /// Names a constant of the cyclic stress settings (the key of VMCyclicStresses' ConstPair).
    /// </summary>
    public enum ConstantVariable
    {
    }
}

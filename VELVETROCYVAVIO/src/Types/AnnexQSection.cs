/*
 * Annex Q section choice; Q2Pipe sits last with value 5, apart from Q2Plate.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum AnnexQSection
    {
        Q2Plate,
        Q3,
        Q4,
        Q5,
        Q6,
        Q2Pipe
    }
}

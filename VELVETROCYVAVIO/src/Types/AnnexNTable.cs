/*
 * Selects one of tables N1 to N12. Each value matches its table number, and NotSet is 0, the
 * default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum AnnexNTable
    {
        NotSet      =   0,
        N1          =   1,
        N2          =   2,
        N3          =   3,
        N4          =   4,
        N5          =   5,
        N6          =   6,
        N7          =   7,
        N8          =   8,
        N9          =   9,
        N10         =   10,
        N11         =   11,
        N12         =   12

    }
}

/*
 * Flaw shapes with explicit values 0 to 14, which keep each shape's number fixed if members are
 * reordered. ThroughThickness, 0, is the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum FlawType
    {
        ThroughThickness = 0,
        Surface = 1,
        LongSurface = 2,
        Embedded = 3,
        LongEmbedded = 4,
        Edge = 5,
        Corner = 6,
        InternalSurface = 7,
        InternalLongSurface = 8,
        ExternalSurface = 9,
        ExternalLongSurface = 10,
        SymmetricCorner = 11,
        WeldToe = 12,
        SemiEllipticalSurface = 13,
        SemiCircularSurface = 14
    }
}

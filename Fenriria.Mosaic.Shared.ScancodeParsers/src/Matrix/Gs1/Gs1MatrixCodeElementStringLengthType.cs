/*
 * Tells whether an element string is cut at a fixed length or runs to a separator within a
 * maximum.
 */
namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1
{
    enum Gs1MatrixCodeElementStringLengthType
    {
        Variable,
        Fixed
    }
}

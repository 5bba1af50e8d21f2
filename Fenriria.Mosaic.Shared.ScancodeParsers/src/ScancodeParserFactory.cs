/*
 * Maps a parser type to a new parser for that scan code format; every call creates a fresh object.
 */
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Ccad;
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1;
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Ifa;
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Singapur;
using Fenriria.Mosaic.Shared.ScancodeParsers.Raw;

namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    public static class ScancodeParserFactory
    {
        public static IScancodeParser CreateCodeParser(ScancodeParserType codeParserType)
        {
            IScancodeParser result = null;

            switch (codeParserType)
            {
                // The raw parser turns the whole input into the item code and accepts anything but
                // null.
                case ScancodeParserType.Raw:
                    result = new RawScancodeParser();
                    break;

                case ScancodeParserType.Singapur:
                    result = new SingapurMatrixCodeParser();
                    break;

                case ScancodeParserType.GS1:
                    result = new Gs1MatrixCodeParser();
                    break;

                case ScancodeParserType.IFA:
                    result = new IfaMatrixCodeParser();
                    break;

                case ScancodeParserType.CCAD:
                    result = new CcadMatrixCodeParser();
                    break;

                // Any other value, including an integer cast to the enum, falls back to the raw
                // parser. So this method never returns null, unlike the composer factory.
                default:
                    result = new RawScancodeParser();
                    break;
            }

            return result;
        }
    }
}

namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    /// <summary>
    /// Interface of a scancode parser.
    /// </summary>
    public interface IScancodeParser
    {
        /// <summary>
        /// Try to parse the scancode string and return the result.
        /// </summary>
        /// <param name="value">string to be parsed.</param>
        /// <param name="result">Out parameter representing the <see cref="ScancodeParseResult"/>.</param>
        /// <returns>True if parsing was successful.</returns>
        bool TryParse(string value, out ScancodeParseResult result);

        /// <summary>
        /// Parse the scancode string and return the result.
        /// </summary>
        /// <param name="value">string to be parsed.</param>
        /// <returns><see cref="ScancodeParseResult"/>.</returns>
        ScancodeParseResult Parse(string value);
    }
}

/*
 * Parses a CCAD datamatrix string with one regular expression that captures a 14-character item
 * code, a dd/MM/yyyy expiry date and a trailing alphanumeric batch number. The captures are then
 * wrapped in a CcadMatrixCodeParseResult. Parse throws on failure, and the inherited TryParse
 * turns that into false.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Ccad
{
    public class CcadMatrixCodeParser : ScancodeParser
    {
        /// <summary>
        /// The pattern is not anchored, so the first matching run anywhere in the input is used and
        /// the text around it is ignored. The batch group takes every alphanumeric character that
        /// follows the date.
        /// </summary>
        private const string _scanCodePattern = @"(?<itemCode>[\dA-Za-z]{14})(?<expiryDate>\d{2}/\d{2}/\d{4})(?<batchNumber>[\dA-Za-z]+)";

        private readonly Regex _scanCodeExpression = new Regex(_scanCodePattern);

        public override ScancodeParseResult Parse(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Null was rejected above, so only the empty string reaches this branch.
            if (string.IsNullOrEmpty(value))
            {
                throw new ScancodeParseException(value, "An empty CCAD datamatrix code cannot be parsed.");
            }

            try
            {
                var scanCodeMatch = _scanCodeExpression.Match(value);

                if (scanCodeMatch.Success)
                {
                    return BuildParseResult(scanCodeMatch);
                }

                throw new ScancodeParseException(value,
                    $"The specified scan code '{value}' does not match the expected pattern (CCAD).");
            }
            catch (Exception)
            {
                throw new ScancodeParseException(value, $"Error during parsing of CCAD datamatrix code {value}.");
            }
        }

        private CcadMatrixCodeParseResult BuildParseResult(Match match)
        {
            string itemCode = null;
            DateTimeOffset? expiryDate = null;
            string batchNumber = null;

            itemCode = match.Groups["itemCode"].Value;
            batchNumber = match.Groups["batchNumber"].Value;

            // A date that fits the shape but not the calendar, such as day 31 in a 30-day month,
            // leaves expiryDate null and does not fail the parse. AssumeUniversal gives the date
            // an offset of zero.
            if (DateTimeOffset.TryParseExact(match.Groups["expiryDate"].Value, "dd/MM/yyyy",
                CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var parsedExpiryDate))
            {
                expiryDate = parsedExpiryDate;
            }

            return new CcadMatrixCodeParseResult(expiryDate, itemCode, batchNumber, null, null);
        }
    }
}

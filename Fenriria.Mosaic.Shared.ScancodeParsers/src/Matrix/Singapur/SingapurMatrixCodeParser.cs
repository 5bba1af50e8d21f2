/*
 * Parses a pipe-delimited Singapore datamatrix string against two regular expressions. The strict
 * one has fixed field widths and is preferred when it matches; the looser one allows variable
 * widths and adds a trailing sub-item quantity. The matched groups become an item code, batch,
 * repackage ID, expiry date and quantity in a SingapurMatrixCodeParseResult.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Singapur
{
    public class SingapurMatrixCodeParser : ScancodeParser
    {
        /// <summary>
        /// Field widths are 20, 4, 3, 10, 14 and 6 characters. The pattern is not anchored, so text
        /// before or after a match is ignored.
        /// </summary>
        private const string ScanCodePattern =
            @"(?<itemCode>.{20})\|(?<packSize>\d{4})\|(?<brandCode>.{3})\|(?<batchNumber>.{10})\|(?<repackageID>.{14})\|(?<expiryDate>\d{6})";
        /// <summary>
        /// Every field except the item code and the six-digit date may be empty. A seventh
        /// pipe-separated quantity field must be present, though it may also be empty.
        /// </summary>
        private const string ScanCodePatternEx =
            @"(?<itemCode>.{1,})\|(?<packSize>\d{0,})\|(?<brandCode>.{0,})\|(?<batchNumber>.{0,})\|(?<repackageID>.{0,})\|(?<expiryDate>\d{6})\|(?<subItemQuantity>\d{0,})";

        private static readonly Regex ScanCodeExpression = new Regex(ScanCodePattern, RegexOptions.Compiled);
        private static readonly Regex ScanCodeExpressionEx = new Regex(ScanCodePatternEx);

        public SingapurMatrixCodeParser()
        {
        }

        public override ScancodeParseResult Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ScancodeParseException(value, "An empty Singapore datamatrix code cannot be parsed.");
            }

            try
            {
                var scanCodeMatch = ScanCodeExpression.Match(value);
                // Both expressions run on every call, even when the strict one has already
                // matched.
                var scanCodeMatchEx = ScanCodeExpressionEx.Match(value);

                if (scanCodeMatch.Success)
                {
                    return BuildParseResult(scanCodeMatch);
                }

                if (scanCodeMatchEx.Success)
                {
                    return BuildParseResult(scanCodeMatchEx);
                }

                throw new ScancodeParseException(value,
                    $"The specified scan code '{value}' does not match the expected pattern (Singapore).");
            }
            catch (Exception ex)
            {
                // The no-match exception thrown above is also caught here and becomes the inner
                // exception of this one.
                throw new ScancodeParseException(value, $"Error during parsing of Singapore datamatrix code {value}.",
                    ex);
            }
        }

        private static SingapurMatrixCodeParseResult BuildParseResult(Match match)
        {
            var (itemCode, batchNumber, externalId, expiryDate, subItemQuantity) = ExtractRegexValues(match);
            return new SingapurMatrixCodeParseResult(expiryDate, itemCode, batchNumber, externalId, null,
                subItemQuantity);
        }

        private static (string, string, string, DateTimeOffset?, int
            ) ExtractRegexValues(Match dataMatrixCodeMatch)
        {
            DateTimeOffset? expiryDate = null;

            // The item code joins the trimmed 20-character field with the pack size and brand. For
            // example, "ABC" padded with spaces, "0010" and "XYZ" give "ABC0010XYZ"; batch and
            // repackage ID keep their padding.
            var itemCode = dataMatrixCodeMatch.Groups["itemCode"].Value.Trim() +
                           dataMatrixCodeMatch.Groups["packSize"].Value +
                           dataMatrixCodeMatch.Groups["brandCode"].Value;
            var batchNumber = dataMatrixCodeMatch.Groups["batchNumber"].Value;
            var externalId = dataMatrixCodeMatch.Groups["repackageID"].Value;

            var expiryDateValue = dataMatrixCodeMatch.Groups["expiryDate"].Value;
            // The ddMMyy digits are rearranged to ddMM20yy; an impossible date leaves expiryDate
            // null.
            if (DateTimeOffset.TryParseExact(expiryDateValue.Substring(0, 2) +
                                             expiryDateValue.Substring(2, 2) + "20" +
                                             expiryDateValue.Substring(4, 2), "ddMMyyyy",
                CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var parsedDate))
            {
                expiryDate = parsedDate;
            }

            // The strict pattern has no such group, so its empty value fails TryParse and the
            // quantity is 0. An empty loose field also gives 0.
            int.TryParse(dataMatrixCodeMatch.Groups["subItemQuantity"].Value, out var subItemQuantity);

            return (itemCode, batchNumber, externalId, expiryDate, subItemQuantity);
        }
    }
}

/*
 * Parses an IFA datamatrix string by splitting it on group and record separator characters and
 * reading each element by its leading identifier. 9N or 8P marks the PPN, 1T the batch, D the
 * expiry date and S the serial number. The values travel back through a tuple into an
 * IfaMatrixCodeParseResult, and any exception is turned into a ScancodeParseException.
 */
using System;
using System.Globalization;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Ifa
{
    public class IfaMatrixCodeParser : ScancodeParser
    {
        private static readonly char FieldSeparator = Convert.ToChar(29);
        private static readonly char RecordSeparator = Convert.ToChar(30);

        public IfaMatrixCodeParser()
        {
        }

        public override ScancodeParseResult Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ScancodeParseException(value, "An empty IFA datamatrix code cannot be parsed.");
            }

            try
            {
                var result = ExtractDataMatrixCodeValues(value);
                // The tuple order is PPN, batch, serial, expiry. An identifier that never appears
                // leaves its field null, and ExternalID is always empty.
                return new IfaMatrixCodeParseResult(result.Item4, result.Item1, result.Item2, string.Empty, result.Item3);
            }
            catch (Exception)
            {
                throw new ScancodeParseException(value, $"Error during parsing of IFA datamatrix code {value}.");
            }
        }

        private Tuple<string, string, string, DateTimeOffset?> ExtractDataMatrixCodeValues(string dataMatrixCode)
        {
            DateTimeOffset? expiryDate = null;
            string ppn = null;
            string batch = null;
            string serialNumber = null;
            // Elements with an unknown identifier are skipped. A repeated identifier overwrites
            // the earlier value, so the last one wins.
            var elements = dataMatrixCode.Split(FieldSeparator, RecordSeparator);
            foreach (var element in elements)
            {
                if (element.StartsWith("9N") || element.StartsWith("8P")) // PPN
                {
                    ppn = element.Substring(2);
                }
                else if (element.StartsWith("1T")) // Batch
                {
                    batch = element.Substring(2);
                }
                else if (element.StartsWith("D")) // Expiry date
                {
                    // Any element starting with D is read as a date. One shorter than seven
                    // characters makes Substring throw, and Parse reports that as a parse error.
                    expiryDate = GetExpiryDate(element);
                }
                else if (element.StartsWith("S")) // serial number
                {
                    serialNumber = element.Substring(1);
                }
            }

            return Tuple.Create(ppn, batch, serialNumber, expiryDate);
        }

        private DateTimeOffset? GetExpiryDate(string element)
        {
            DateTimeOffset? result = null;
            // The YYMMDD digits get a leading "20", so every year produced starts with 20.
            var calcDate = "20" + element.Substring(1, element.Length - 1);
            // A day of "00" stands for the whole month: only the year and month are parsed, then
            // DaysInMonth minus one days are added. So the first of a 30-day month becomes the
            // 30th.
            if (calcDate.Substring(6, 2) == "00")
            {
                if (!DateTimeOffset.TryParseExact(calcDate.Substring(0, 6), "yyyyMM", CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal, out var resultEx))
                {
                    return result;
                }

                return resultEx.AddDays(DateTime.DaysInMonth(resultEx.Year, resultEx.Month) - 1);
            }
            else
            {
                if (!DateTimeOffset.TryParseExact(calcDate, "yyyyMMdd", CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal, out var resultEx))
                {
                    return result;
                }

                return resultEx;
            }
        }
    }
}

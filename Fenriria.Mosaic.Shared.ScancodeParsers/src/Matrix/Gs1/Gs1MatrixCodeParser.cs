/*
 * Parses a GS1 data matrix scan string into a Gs1MatrixCodeParseResult. Parse strips one of four
 * three-character prefixes, then GetElements walks the rest. It matches each application
 * identifier through Gs1MatrixCodeElementString, cuts the value either at a fixed length or up to
 * the group separator, and collects identifier-value pairs in a dictionary. GetResult turns that
 * dictionary into the result, taking the item code from the custom 91/92 pair or else from the
 * GTIN, while GetExpiryDate converts the YYMMDD date. Empty input, input that cannot be cut into
 * elements and a result without an item code raise ScancodeParseException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1
{
    /// <summary>
    /// Parser that parses a GS1 datamatrix code.
    /// </summary>
    public class Gs1MatrixCodeParser : ScancodeParser
    {
        /// <summary>
        /// ASCII group separator character (0x1D) that ends a variable-length element and may also
        /// follow a fixed-length one.
        /// </summary>
        private static readonly char GroupSeparator = (char)0x1d;

        /// <summary>
        /// A code identifier always at the beginning of a GS1-DataMatrix;
        /// indicates that certain value formats etc are by default used... Datamatrix c1
        /// </summary>
        public const string Prefix1 = "]C1";

        /// <summary>
        /// A code identifier always at the beginning of a GS1-DataMatrix;
        /// indicates that certain value formats etc are by default used... Datamatrix e0
        /// </summary>
        public const string Prefix2 = "]e0";

        /// <summary>
        /// A code identifier always at the beginning of a GS1-DataMatrix;
        /// indicates that certain value formats etc are by default used... Datamatrix d2
        /// </summary>
        public const string Prefix3 = "]d2";

        /// <summary>
        /// A code identifier always at the beginning of a GS1-DataMatrix;
        /// indicates that certain value formats etc are by default used... Datamatrix 84w
        /// </summary>
        public const string Prefix4 = "]Q3";

        public Gs1MatrixCodeParser()
        {
        }

        /// <inheritdoc />
        public override ScancodeParseResult Parse(string value)
        {
            // Null or empty input is rejected before prefix handling, which calls StartsWith on
            // the string.
            if (string.IsNullOrEmpty(value))
            {
                throw new ScancodeParseException(value, "An empty GS1 datamatrix code cannot be parsed.");
            }

            Gs1MatrixCodeParseResult result = null;
            // Input without any of the four prefixes is parsed unchanged.
            string cleanedValue = RemovePrefix(value);
            // Input that is only a prefix, such as "]C1", leaves nothing to parse.
            if (cleanedValue.Length > 0)
            {
                if (this.GetElements(cleanedValue, out var elements))
                {
                    result = this.GetResult(elements);
                }
                else
                {
                    throw new ScancodeParseException(value, "Error during parsing of GS1 datamatrix code " + value + ".");
                }
            }
            else
            {
                throw new ScancodeParseException(value, "GS1 datamatrix code contains no elements.");
            }

            // ItemCode is the 92 value when the custom marker is present and the GTIN otherwise,
            // so a code lacking both is rejected here.
            if (string.IsNullOrEmpty(result.ItemCode))
            {
                throw new ScancodeParseException(value, "GS1 datamatrix code contains no item code.");
            }

            return result;
        }

        private static bool StartsWithPrefix(string value)
        {
            // Builds the four-prefix list on each call and matches only at position zero.
            return new List<string> { Prefix1, Prefix2, Prefix3, Prefix4 }.Any(i => value.StartsWith(i));
        }

        private static bool StartsWithGroupSeparator(string value)
        {
            // An empty string yields -1 and so false.
            return value.IndexOf(GroupSeparator) == 0;
        }

        private static string RemovePrefix(string value)
        {
            if (!StartsWithPrefix(value))
            {
                return value;
            }

            // Every prefix is three characters long, which is why a fixed count of three is
            // removed.
            return value?.Remove(0, 3);
        }

        private static string RemoveGroupSeparator(string value)
        {
            if (!StartsWithGroupSeparator(value))
            {
                return value;
            }

            return value.Remove(0, 1);
        }

        /// <summary>
        /// Converts the element dictionary into the result; identifiers missing from the code leave
        /// their strings null.
        /// </summary>
        private Gs1MatrixCodeParseResult GetResult(IDictionary<string, string> results)
        {
            DateTimeOffset? expiryDate = GetExpiryDate(results);

            results.TryGetValue(Gs1MatrixCodeElementString.Gtin.ApplicationIdentifier, out var gtin);
            results.TryGetValue(Gs1MatrixCodeElementString.BatchNumber.ApplicationIdentifier, out var batchNumber);
            results.TryGetValue(Gs1MatrixCodeElementString.SerialNumber.ApplicationIdentifier, out var serialNumber);
            results.TryGetValue(Gs1MatrixCodeElementString.SubItemQuantity.ApplicationIdentifier, out var subItemQuantityString);
            // A missing or non-numeric quantity gives 0, because TryParse sets its out value to
            // zero on failure.
            int.TryParse(subItemQuantityString, out var subItemQuantity);
            var fieldParser = new CustomFields.Gs1CustomFieldParser(results);

            bool hasCustomFields = true;

            // With 91 = marker and 92 = "A7", itemCode becomes "A7" and hasCustomFields stays
            // true; otherwise the GTIN is used and the flag is cleared.
            if (!fieldParser.GetCustomField(CustomFields.Gs1CustomField.FenririaItemCode, out var itemCode))
            {
                itemCode = gtin;
                hasCustomFields = false;
            }

            // The external ID has no source among the GS1 elements and is passed as an empty
            // string.
            return new Gs1MatrixCodeParseResult(expiryDate, gtin, itemCode, batchNumber, string.Empty, serialNumber, subItemQuantity, hasCustomFields);
        }

        /// <summary>
        /// Returns null when the date element is missing or does not parse as a date.
        /// </summary>
        private DateTimeOffset? GetExpiryDate(IDictionary<string, string> dataMatrixCodeElements)
        {
            DateTimeOffset? result = default;
            dataMatrixCodeElements.TryGetValue(Gs1MatrixCodeElementString.ExpiryDate.ApplicationIdentifier, out var value);
            if (string.IsNullOrEmpty(value))
            {
                return result;
            }

            // The century is fixed at 20, so "251231" becomes "20251231".
            value = "20" + value;
            // Day "00" stands for the last day of the month. For "250200", "202502" parses to 1
            // February 2025, and adding 28 - 1 = 27 days gives 28 February.
            if (value.Substring(6, 2) == "00")
            {
                // AssumeUniversal gives the parsed date a zero UTC offset, since the text carries
                // none.
                if (!DateTimeOffset.TryParseExact(value.Substring(0, 6), "yyyyMM", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var parsedDate))
                {
                    return result;
                }

                return parsedDate.AddDays(DateTime.DaysInMonth(parsedDate.Year, parsedDate.Month) - 1);
            }

            if (!DateTimeOffset.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date))
            {
                return result;
            }

            return date;
        }

        /// <summary>
        /// Fills result with identifier-value pairs and returns false once an element cannot be
        /// cut. The loop stops at that point, so the dictionary may still hold the earlier
        /// elements.
        /// </summary>
        private bool GetElements(string value, out Dictionary<string, string> result)
        {
            result = new Dictionary<string, string>();
            bool success = true;
            string remaining = value;
            do
            {
                // A null from Find is handled as an unknown identifier at the start of remaining.
                Gs1MatrixCodeElementString gs1DataElement = Gs1MatrixCodeElementString.Find(remaining);
                if (gs1DataElement != null)
                {
                    // Drops the identifier so that remaining begins with its value.
                    remaining = remaining.Substring(gs1DataElement.ApplicationIdentifier.Length);
                    switch (gs1DataElement.LengthType)
                    {
                        case Gs1MatrixCodeElementStringLengthType.Variable:
                            // The &= keeps an earlier failure from being overwritten by later
                            // successes, and the loop condition then stops on it.
                            success &= GetVariableLengthElement(result, ref remaining, gs1DataElement.ApplicationIdentifier, gs1DataElement.Length);
                            break;
                        case Gs1MatrixCodeElementStringLengthType.Fixed:
                            success &= GetFixedLengthElement(result, ref remaining, gs1DataElement.ApplicationIdentifier, gs1DataElement.Length);
                            break;
                    }

                    // Variable-length elements stop before the separator, so it is removed here to
                    // let the next identifier line up.
                    if (StartsWithGroupSeparator(remaining))
                    {
                        remaining = RemoveGroupSeparator(remaining);
                    }
                }
                else
                {
                    // For an unknown identifier, its data is dropped by skipping to just past the
                    // next separator, or parsing ends when no separator follows.
                    int index = remaining.IndexOf(GroupSeparator);
                    if (index >= 0)
                    {
                        remaining = remaining.Substring(index + 1);
                    }
                    else
                    {
                        remaining = string.Empty;
                    }
                }
            } while (remaining.Length > 0 && success);

            return success;
        }

        /// <summary>
        /// requiredLength acts as a maximum and is checked only when no separator follows.
        /// </summary>
        private bool GetVariableLengthElement(Dictionary<string, string> result, ref string remaining, string applicationIdentifier, int requiredLength)
        {
            int index = remaining.IndexOf(GroupSeparator);
            if (index >= 0)
            {
                // The separator stays at the front of remaining for GetElements to strip.
                string thisElement = remaining.Substring(0, index);
                // Dictionary.Add throws ArgumentException when an identifier appears twice in one
                // code, here and in GetFixedLengthElement alike.
                result.Add(applicationIdentifier, thisElement);
                remaining = remaining.Substring(thisElement.Length);
            }
            else if (remaining.Length <= requiredLength) /* Must be the last element */
            {
                // Without a separator, the element must be the last one and fit the maximum. With
                // a maximum of 20, 8 remaining characters are all taken, while 21 would fail.
                result.Add(applicationIdentifier, remaining);
                remaining = string.Empty;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Takes exactly requiredLength characters. With 6 and remaining "2512311012", it stores
        /// "251231" and leaves "1012", while fewer than 6 characters fail.
        /// </summary>
        private bool GetFixedLengthElement(Dictionary<string, string> result, ref string remaining, string applicationIdentifier, int requiredLength)
        {
            if (remaining.Length < requiredLength)
            {
                return false;
            }

            string thisElement = remaining.Substring(0, requiredLength);
            result.Add(applicationIdentifier, thisElement);
            remaining = remaining.Substring(requiredLength); /* auto remove 29d char at the end of fixed length field */
            return true;
        }
    }
} //namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1

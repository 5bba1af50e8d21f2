/*
 * Builds a GS1-style element string. It starts with a 91 entry naming the item-code custom field
 * and a 92 entry holding the ASCII-converted item code, followed by optional expiry (17), batch
 * (10) and quantity (30) entries. Group separator characters end the variable-length entries, and
 * one left at the very end is removed.
 */
using System;
using System.Globalization;
using System.Text;
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1.CustomFields;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1
{
    public class Gs1PartPackComposer : IScanCodeComposer
    {
        private const string AI_INTERNALINFORMATION_KEY = "91";
        private const string AI_INTERNALINFORMATION_VALUE = "92";

        private const string AI_BATCHNUMBER = "10";

        private const string AI_EXPIRYDATE = "17";

        private const string AI_COUNTOFITEMS = "30";
        private const char GS = (char) 29;

        public string Compose(DateTimeOffset? expiryDate, string itemCode, string batchNumber, string externalId,
            string serialNumber, int? subItemQuantity)
        {
            // EncodeString returns null for a null item code, and concatenation turns that into
            // nothing, so the 92 entry is then empty but still present.
            var result = AI_INTERNALINFORMATION_KEY + Gs1CustomFieldConstants.GetCustomField(Gs1CustomField.FenririaItemCode) + GS + AI_INTERNALINFORMATION_VALUE + EncodeString(itemCode) + GS;
            if (expiryDate.HasValue)
            {
                // The yyMMdd date has a fixed length and gets no separator after it, so a batch or
                // quantity entry follows directly.
                result += AI_EXPIRYDATE + expiryDate.Value.ToString("yyMMdd", CultureInfo.InvariantCulture);
            }

            if (!string.IsNullOrEmpty(batchNumber))
            {
                result += AI_BATCHNUMBER + EncodeString(batchNumber) + GS;
            }
            
            // Zero, negative and null quantities are omitted.
            if (subItemQuantity.HasValue && subItemQuantity.Value > 0)
            {
                result += AI_COUNTOFITEMS + subItemQuantity.Value + GS;
            }

            // remove last GS if exists
            if (result[result.Length - 1] == GS)
            {
                // The string always begins with the 91 block, so it is never empty here. If an
                // expiry date is the last entry, the string ends in a digit and nothing is cut.
                result = result.Substring(0, result.Length - 1);
            }

            return result;
        }

        private string EncodeString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Characters with no ASCII equivalent come out as '?', the ASCII encoding's
            // replacement character.
            var sourceEncoding = Encoding.Default;
            var targetEncoding = Encoding.ASCII;
            var sourceBytes = sourceEncoding.GetBytes(value);
            var convertedBytes = Encoding.Convert(sourceEncoding, targetEncoding, sourceBytes);
            return targetEncoding.GetString(convertedBytes);
        }
    }
}

/*
 * Immutable base for parse results, holding expiry date, item code, batch, external ID, serial
 * number, sub-item quantity and a custom-field flag, all set once in the constructor.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    public abstract class ScancodeParseResult
    {
        protected ScancodeParseResult(DateTimeOffset? expiryDate, string itemCode, string batchNumber, string externalID,
            string serialNumber, int subItemQuantity, bool hasCustomFields)
        {
            ExpiryDate = expiryDate;
            ItemCode = itemCode;
            BatchNumber = batchNumber;
            ExternalID = externalID;
            SerialNumber = serialNumber;
            SubItemQuantity = subItemQuantity;
            HasCustomFields = hasCustomFields;
        }

        public DateTimeOffset? ExpiryDate { get; }

        public string ItemCode { get; }

        public string BatchNumber { get; }

        public string ExternalID { get; }

        public string SerialNumber { get; }

        /// <summary>
        /// Parsers that find no quantity leave this at 0.
        /// </summary>
        public int SubItemQuantity { get; }

        public bool HasCustomFields { get; }

        /// <summary>
        /// Returns the item code, or an empty string when it is null.
        /// </summary>
        public override string ToString()
        {
            var result = string.Empty;
            if (ItemCode != null)
            {
                result = ItemCode;
            }

            return result;
        }
    }
}

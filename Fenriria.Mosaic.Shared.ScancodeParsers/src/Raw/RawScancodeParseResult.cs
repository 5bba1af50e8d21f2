/*
 * Result type for raw scan codes; HasCustomFields is always false, and the raw parser stores the
 * whole input as the item code.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Raw
{
    public class RawScancodeParseResult : ScancodeParseResult
    {
        public RawScancodeParseResult(DateTimeOffset? expiryDate, string itemCode, string batchNumber, string externalID,
            string serialNumber, int subItemQuantity = default)
            : base(expiryDate, itemCode, batchNumber, externalID, serialNumber, subItemQuantity, false)
        {
        }
    }
}

/*
 * Contract for building a scan code string from item data, where expiry date and sub-item quantity
 * may be absent.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    public interface IScanCodeComposer
    {
        string Compose(DateTimeOffset? expiryDate, string itemCode, string batchNumber, string externalId, string serialNumber, int? subItemQuantity);
    }
}

/*
 * Result of a GS1 matrix parse: the base scan code fields plus the GTIN, with sub-item quantity
 * defaulting to 0 and the custom-field flag defaulting to false.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1
{
    public class Gs1MatrixCodeParseResult :ScancodeParseResult
    {
        public Gs1MatrixCodeParseResult(DateTimeOffset? expiryDate, string gtin, string itemCode, string batchNumber, string externalID, string serialNumber, int subItemQuantity = 0, bool hasCustomFields = false) 
            : base(expiryDate, itemCode, batchNumber, externalID, serialNumber, subItemQuantity, hasCustomFields)
        {
            Gtin = gtin;
        }

        public string Gtin { get; }
    }
}

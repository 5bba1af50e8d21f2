/*
 * Result type for CCAD datamatrix codes; it adds nothing to the base and, unlike the other result
 * types, lets callers set HasCustomFields.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Ccad
{
    public class CcadMatrixCodeParseResult : ScancodeParseResult
    {
        public CcadMatrixCodeParseResult(DateTimeOffset? expiryDate, string itemCode, string batchNumber,
            string externalID, string serialNumber, int subItemQuantity = default, bool hasCustomFields = default)
            : base(expiryDate, itemCode, batchNumber, externalID, serialNumber, subItemQuantity, hasCustomFields)
        {
        }
    }
}

/*
 * Result type for Singapore datamatrix codes; HasCustomFields is always false. The parser puts the
 * repackage ID into ExternalID and leaves SerialNumber null.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Singapur
{
    public class SingapurMatrixCodeParseResult : ScancodeParseResult
    {
        public SingapurMatrixCodeParseResult(DateTimeOffset? expiryDate, string itemCode, string batchNumber,
            string externalID, string serialNumber, int subItemQuantity = default)
            : base(expiryDate, itemCode, batchNumber, externalID, serialNumber, subItemQuantity, false)
        {
        }
    }
}

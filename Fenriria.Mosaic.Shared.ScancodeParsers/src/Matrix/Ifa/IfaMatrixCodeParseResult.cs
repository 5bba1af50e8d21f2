/*
 * Result type for IFA datamatrix codes, with HasCustomFields always false.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Ifa
{
    public class IfaMatrixCodeParseResult : ScancodeParseResult
    {
        public IfaMatrixCodeParseResult(DateTimeOffset? expiryDate, string itemCode, string batchNumber,
            string externalID, string serialNumber, int subItemQuantity = default)
            : base(expiryDate, itemCode, batchNumber, externalID, serialNumber, subItemQuantity, false)
        {
        }

        /// <summary>
        /// Ppn is another name for ItemCode, which the IFA parser fills from the PPN element.
        /// </summary>
        public string Ppn => ItemCode;
    }
}

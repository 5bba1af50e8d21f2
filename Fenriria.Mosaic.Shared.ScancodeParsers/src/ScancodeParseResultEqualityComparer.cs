/*
 * Compares parse results by value over all their stored fields, ignoring the concrete result type,
 * so results from different parsers with the same data are equal. The hash is built from the same
 * fields.
 */
using System;
using System.Collections.Generic;

namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    public class ScancodeParseResultEqualityComparer : IEqualityComparer<ScancodeParseResult>
    {
        public ScancodeParseResultEqualityComparer()
        {
        }

        public bool Equals(ScancodeParseResult x, ScancodeParseResult y)
        {
            var result = false;
            // Two nulls are equal; one null and one non-null are not.
            if (x == null && y == null)
            {
                result = true;
            }
            else if (x != null && y != null)
            {
                // The nullable values are compared boxed. Two DateTimeOffset values are equal when
                // they denote the same instant, even if their offsets differ.
                result = Equals(x.ExpiryDate, y.ExpiryDate);
                // String comparison is ordinal and case-sensitive, and null differs from the empty
                // string.
                result &= string.Equals(x.ItemCode, y.ItemCode);
                result &= string.Equals(x.BatchNumber, y.BatchNumber);
                result &= string.Equals(x.ExternalID, y.ExternalID);
                result &= string.Equals(x.SerialNumber, y.SerialNumber);
                result &= x.SubItemQuantity == y.SubItemQuantity;
                result &= x.HasCustomFields == y.HasCustomFields;
            }

            return result;
        }

        /// <summary>
        /// Fields are combined with XOR. Null and empty strings are both skipped and
        /// HasCustomFields is left out. Every hashed field is also compared in Equals, so equal
        /// results still get equal hashes.
        /// </summary>
        public int GetHashCode(ScancodeParseResult obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            var expiryDate = obj.ExpiryDate;
            var itemCode = obj.ItemCode;
            var batchNumber = obj.BatchNumber;
            var externalID = obj.ExternalID;
            var serialNumber = obj.SerialNumber;
            var subItemQuantity = obj.SubItemQuantity;

            var result = 0;
            if (expiryDate.HasValue)
            {
                result ^= expiryDate.GetHashCode();
            }

            if (!string.IsNullOrEmpty(itemCode))
            {
                result ^= itemCode.GetHashCode();
            }

            if (!string.IsNullOrEmpty(batchNumber))
            {
                result ^= batchNumber.GetHashCode();
            }

            if (!string.IsNullOrEmpty(externalID))
            {
                result ^= externalID.GetHashCode();
            }

            if (!string.IsNullOrEmpty(serialNumber))
            {
                result ^= serialNumber.GetHashCode();
            }

            result ^= subItemQuantity.GetHashCode();

            return result;
        }
    }
}

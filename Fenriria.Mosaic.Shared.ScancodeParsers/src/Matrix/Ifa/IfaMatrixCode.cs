/*
 * Recognises a PZN inside a 12-character IFA item code that starts with "11" and returns the next
 * eight characters. For example, "11" + "12345678" + "90" gives "12345678"; any other input gives
 * false and null.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Ifa
{
    public static class IfaMatrixCode
    {
        private const string PznPrefix = "11";
        private const int ItemCodeLength = 12;

        public static bool TryGetPzn(string itemCode, out string result)
        {
            result = null;
            var success = false;

            if (!string.IsNullOrEmpty(itemCode) && itemCode.StartsWith(PznPrefix) && itemCode.Length == ItemCodeLength)
            {
                result = itemCode.Substring(PznPrefix.Length, 8);
                success = true;
            }

            return success;
        }
    }
}

/*
 * Static helpers for numeric item codes: a weighted modulo-10 check digit, and PZN extraction from
 * free text.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Linear.Ean
{
    public static class EanLinearCode
    {
        public static string GetChecksum(string barcode)
        {
            if (barcode == null)
            {
                throw new ArgumentNullException(nameof(barcode));
            }

            var sum = 0;
            for (var i = 0; i < barcode.Length; i++)
            {
                // Weights alternate 3, 1, 3, … starting from the rightmost digit, so pass the
                // digits without their check digit; any non-digit makes int.Parse throw.
                sum += int.Parse(barcode[barcode.Length - 1 - i].ToString()) * (i % 2 == 0 ? 3 : 1);
            }

            // A sum of 57 gives 3; a sum ending in 0 gives 0, not 10.
            var result = (10 - sum % 10) % 10;
            return result.ToString();
        }

        public static bool TryGetPzn(string itemCode, out string result)
        {
            var pzn = "";
            if (!string.IsNullOrEmpty(itemCode))
            {
                pzn = Regex.Replace(Regex.Replace(itemCode, "pzn", "", RegexOptions.IgnoreCase), @"[\+ -]", "");
            }

            // For example, "PZN-1234567" becomes "1234567". Only one to eight digits succeed;
            // anything else sets result to null.
            var isSuccessful = !string.IsNullOrEmpty(pzn) && pzn.Length < 9 && pzn.All(char.IsDigit);
            result = isSuccessful ? pzn : null;
            return isSuccessful;
        }
    }
}

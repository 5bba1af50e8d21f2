/*
 * Recognises a PZN inside a 14-character GS1 item code that begins with the PznPrefix digits, and
 * returns the eight characters after that prefix.
 */
namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1
{
    public static class Gs1MatrixCode
    {
        private const string PznPrefix = "04150";
        private const int PznLength = 8;
        private const int ItemCodeLength = 14;

        public static bool TryGetPzn(string itemCode, out string result)
        {
            result = null;
            var success = false;

            if (!string.IsNullOrEmpty(itemCode) && itemCode.StartsWith(PznPrefix) && itemCode.Length == ItemCodeLength)
            {
                // For example, "04150" + "12345678" + "9" yields "12345678"; the final character
                // is dropped.
                result = itemCode.Substring(PznPrefix.Length, PznLength);
                success = true;
            }

            return success;
        }
    }
}

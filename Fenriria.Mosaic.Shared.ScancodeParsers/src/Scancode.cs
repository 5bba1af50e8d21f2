/*
 * Extracts a PZN from an item code by trying the GS1, IFA and EAN rules in that order and stopping
 * at the first success.
 */
using Fenriria.Mosaic.Shared.ScancodeParsers.Linear.Ean;
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1;
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Ifa;

namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    public static class Scancode
    {
        public static bool TryGetPzn(string itemCode, out string result)
        {
            var isSuccessful = false;
            // Each failing attempt resets result to null, so if every attempt fails, result ends
            // up null.
            if (Gs1MatrixCode.TryGetPzn(itemCode, out result))
            {
                isSuccessful = true;
            }
            else if (IfaMatrixCode.TryGetPzn(itemCode, out result))
            {
                isSuccessful = true;
            }
            else if (EanLinearCode.TryGetPzn(itemCode, out result))
            {
                isSuccessful = true;
            }

            return isSuccessful;
        }
    }
}

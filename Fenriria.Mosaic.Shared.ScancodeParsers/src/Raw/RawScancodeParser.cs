/*
 * Treats any non-null string as a result whose item code is the full input and whose other text
 * fields are empty.
 */
using System;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Raw
{
    public class RawScancodeParser : ScancodeParser
    {
        /// <summary>
        /// Unlike the base TryParse, this accepts the empty string and never calls Parse; only null
        /// gives false.
        /// </summary>
        public override bool TryParse(string value, out ScancodeParseResult result)
        {
            result = null;
            var success = false;
            if (value != null)
            {
                result = new RawScancodeParseResult(null, value, string.Empty, string.Empty, string.Empty);
                success = true;
            }

            return success;
        }

        public override ScancodeParseResult Parse(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            return new RawScancodeParseResult(null, value, string.Empty, string.Empty, string.Empty);
        }
    }
}

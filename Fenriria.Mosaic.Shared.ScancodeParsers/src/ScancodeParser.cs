/*
 * Base parser that derives a non-throwing TryParse from the abstract Parse each subclass supplies.
 */
namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    public abstract class ScancodeParser : IScancodeParser
    {
        protected ScancodeParser()
        {
        }

        /// <summary>
        /// Null or empty input returns false without calling Parse. Any exception from Parse also
        /// returns false, with result still null.
        /// </summary>
        public virtual bool TryParse(string value, out ScancodeParseResult result)
        {
            result = null;
            var success = false;
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    result = Parse(value);
                    success = true;
                }
                catch
                {
                    success = false;
                }
            }

            return success;
        }

        public abstract ScancodeParseResult Parse(string value);
    }
}

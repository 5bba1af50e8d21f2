/*
 * Maps each custom GS1 field to the marker text that identifier 91 must hold; Gs1CustomFieldParser
 * looks markers up here through GetCustomField.
 */
using System.Collections.Generic;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1.CustomFields
{
    enum Gs1CustomField
    {
        FenririaItemCode
    }

    static class Gs1CustomFieldConstants
    {
        private static readonly Dictionary<Gs1CustomField, string> _customFields = new Dictionary<Gs1CustomField, string>
        {
            { Gs1CustomField.FenririaItemCode, "#RWITMCODE"}
        };

        /// <summary>
        /// Indexes the map directly, so an enum value without an entry throws KeyNotFoundException.
        /// </summary>
        public static string GetCustomField(Gs1CustomField field)
        {
            return _customFields[field];
        }
    }
}

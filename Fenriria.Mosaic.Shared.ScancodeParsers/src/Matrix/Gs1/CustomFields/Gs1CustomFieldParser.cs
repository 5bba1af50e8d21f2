/*
 * Reads a custom field from an already parsed identifier-to-value dictionary. Identifier 91 must
 * hold the field's marker from Gs1CustomFieldConstants, and identifier 92 then supplies the value.
 * Gs1MatrixCodeParser builds one per parse from its element map and asks it for the item code.
 */
using System.Collections.Generic;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1.CustomFields
{
    class Gs1CustomFieldParser
    {
        private const string InternalApplicationIdentifier1 = "91";
        private const string InternalApplicationIdentifier2 = "92";
        private readonly IDictionary<string, string> _fields;

        public Gs1CustomFieldParser(IDictionary<string, string> results)
        {
            _fields = results;
        }

        /// <summary>
        /// Returns false and a null result when the map is null, when either key is absent or when
        /// 91 holds another marker. For example, 91 = "#RWITMCODE" and 92 = "A7" yield true and
        /// "A7".
        /// </summary>
        public bool GetCustomField(Gs1CustomField field, out string result)
        {
            result = null;
            if (_fields == null)
            {
                return false;
            }

            if (!_fields.ContainsKey(InternalApplicationIdentifier1) || !_fields.ContainsKey(InternalApplicationIdentifier2))
            {
                return false;
            }

            var fieldIdentifier = Gs1CustomFieldConstants.GetCustomField(field);
            if (_fields[InternalApplicationIdentifier1] != fieldIdentifier)
            {
                return false;
            }

            result = _fields[InternalApplicationIdentifier2];
            return true;
        }
    }
}

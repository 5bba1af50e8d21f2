/*
 * Holds a fixed table of GS1 application identifiers, each with a declared length and a fixed or
 * variable length type, and resolves the identifier at the start of a string to its table entry.
 * The private constructor is called only from the static table initializer, so the eight entries
 * are the only instances. The named accessors return those same objects, which means entries can
 * be compared by reference. Find is the entry point for a string that starts with an identifier.
 */
using System.Collections.Generic;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1
{
    internal class Gs1MatrixCodeElementString
    {
        private const string GtinIdentifier = "01";
        private const string BatchNumberIdentifier = "10";
        private const string ExpiryDateIdentifier = "17";
        private const string SerialNumberIdentifier = "21";
        private const string SubItemQuantityIdentifier = "30";
        private const string ProductionDateIdentifier = "11";
        private const string InternalApplication1Identifier = "91";
        private const string InternalApplication2Identifier = "92";

        /// <summary>
        /// Each key equals its entry's ApplicationIdentifier. The fixed entries carry lengths 14
        /// and 6; the variable entries carry 20, 8 and 90.
        /// </summary>
        public static readonly IDictionary<string, Gs1MatrixCodeElementString> ElementStrings =
            new Dictionary<string, Gs1MatrixCodeElementString>
            {
                {GtinIdentifier, new Gs1MatrixCodeElementString(GtinIdentifier, 14, Gs1MatrixCodeElementStringLengthType.Fixed)},
                {BatchNumberIdentifier, new Gs1MatrixCodeElementString(BatchNumberIdentifier, 20, Gs1MatrixCodeElementStringLengthType.Variable)},
                {ExpiryDateIdentifier, new Gs1MatrixCodeElementString(ExpiryDateIdentifier, 6, Gs1MatrixCodeElementStringLengthType.Fixed)},
                {SerialNumberIdentifier, new Gs1MatrixCodeElementString(SerialNumberIdentifier, 20, Gs1MatrixCodeElementStringLengthType.Variable)},
                {ProductionDateIdentifier, new Gs1MatrixCodeElementString(ProductionDateIdentifier, 6, Gs1MatrixCodeElementStringLengthType.Fixed)},
                {SubItemQuantityIdentifier, new Gs1MatrixCodeElementString(SubItemQuantityIdentifier, 8, Gs1MatrixCodeElementStringLengthType.Variable)},
                {InternalApplication1Identifier, new Gs1MatrixCodeElementString(InternalApplication1Identifier, 90, Gs1MatrixCodeElementStringLengthType.Variable)},
                {InternalApplication2Identifier, new Gs1MatrixCodeElementString(InternalApplication2Identifier, 90, Gs1MatrixCodeElementStringLengthType.Variable)},
            };

        /// <summary>
        /// Each accessor indexes the table on every read and returns the shared instance for that
        /// identifier.
        /// </summary>
        public static Gs1MatrixCodeElementString Gtin => ElementStrings[GtinIdentifier];

        public static Gs1MatrixCodeElementString BatchNumber => ElementStrings[BatchNumberIdentifier];

        public static Gs1MatrixCodeElementString ExpiryDate => ElementStrings[ExpiryDateIdentifier];

        public static Gs1MatrixCodeElementString SerialNumber => ElementStrings[SerialNumberIdentifier];

        public static Gs1MatrixCodeElementString SubItemQuantity => ElementStrings[SubItemQuantityIdentifier];

        public static Gs1MatrixCodeElementString ProductionDate => ElementStrings[ProductionDateIdentifier];

        public static Gs1MatrixCodeElementString InternalApplication1 =>
            ElementStrings[InternalApplication1Identifier];

        public static Gs1MatrixCodeElementString InternalApplication2 =>
            ElementStrings[InternalApplication2Identifier];

        /// <summary>
        /// Returns null for null input or when no prefix is a key; the rest of the string is not
        /// inspected.
        /// </summary>
        public static Gs1MatrixCodeElementString Find(string value)
        {
            Gs1MatrixCodeElementString result = null;
            if (value != null)
            {
                var partialValueG4 = string.Empty;
                var partialValueG3 = string.Empty;
                var partialValueG2 = string.Empty;

                // A string shorter than a given width keeps an empty prefix for that width, which
                // is not a key. So "17" can only succeed on the two-character lookup.
                if (value.Length >= 4)
                {
                    partialValueG4 = value.Substring(0, 4);
                }

                if (value.Length >= 3)
                {
                    partialValueG3 = value.Substring(0, 3);
                }

                if (value.Length >= 2)
                {
                    partialValueG2 = value.Substring(0, 2);
                }

                // Longer prefixes are tried first, so a three- or four-character identifier would
                // win over its two-character start. All keys in the present table have two
                // characters, so only the last lookup can match. For "10LOT7", "10LO" and "10L"
                // miss and "10" returns BatchNumber.
                if (!ElementStrings.TryGetValue(partialValueG4, out result))
                {
                    if (!ElementStrings.TryGetValue(partialValueG3, out result))
                    {
                        ElementStrings.TryGetValue(partialValueG2, out result);
                    }
                }
            }

            return result;
        }

        private Gs1MatrixCodeElementString(string applicationIdentifier, int length,
            Gs1MatrixCodeElementStringLengthType lengthType)
        {
            ApplicationIdentifier = applicationIdentifier;
            Length = length;
            LengthType = lengthType;
        }

        public string ApplicationIdentifier { get; }

        public int Length { get; }

        public Gs1MatrixCodeElementStringLengthType LengthType { get; }
    }
}

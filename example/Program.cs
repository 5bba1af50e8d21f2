/*
 * Runs a console demo of the scancode library and the simulator's identity. It writes the title,
 * product and company. It then either composes a GS1 part-pack code from the arguments and feeds
 * it straight back to the GS1 parser, or parses a given code with the parser type named in the
 * first argument. Both paths end in Print. The exit code is 0 on success, 1 when parsing throws
 * ScancodeParseException, and 2 for any other argument shape.
 */
using System;
using System.Globalization;
using Fenriria.Mosaic.Shared.ScancodeParsers;
using Fenriria.Mosaic.Shared.ScancodeParsers.Composer;
using StorageSystem.Simulators.Core;

namespace Example
{
    /// <summary>
    /// Tries both libraries: prints the simulator identity, then parses "&lt;ParserType&gt; &lt;code&gt;" or
    /// composes "compose &lt;itemCode&gt; &lt;batch&gt; &lt;expiry yyyy-MM-dd&gt; &lt;quantity&gt;" and parses it back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine(SimulatorApp.Title);
            Console.WriteLine(SimulatorApp.Product);
            Console.WriteLine(SimulatorApp.Company);

            try
            {
                // Exactly five arguments, with the case-sensitive word compose first, select
                // composing; any other shape falls through to the parse or usage branches.
                if (args.Length == 5 && args[0] == "compose")
                {
                    var composer = ScanCodeComposerFactory.CreateScanCodeComposer(ScanCodeComposerType.GS1PartPack);
                    // AssumeUniversal fixes the parsed day at offset zero, so 2025-12-31 stays
                    // that date instead of taking the local time zone.
                    var expiryDate = DateTimeOffset.ParseExact(args[3], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                    var code = composer.Compose(expiryDate, args[1], args[2], null, null, int.Parse(args[4]));
                    // GS (character 29) ends variable-length fields but does not print, so it is
                    // shown as <GS>.
                    Console.WriteLine("Composed:          " + code.Replace(((char)29).ToString(), "<GS>"));
                    Print(ScancodeParserFactory.CreateCodeParser(ScancodeParserType.GS1).Parse(code));
                }
                else if (args.Length == 2 && Enum.TryParse(args[0], true, out ScancodeParserType parserType))
                {
                    // Enum.TryParse ignores case here, so gs1 or ifa also select a parser.
                    Print(ScancodeParserFactory.CreateCodeParser(parserType).Parse(args[1]));
                }
                else
                {
                    Console.WriteLine("Usage: <Raw|Singapur|GS1|IFA|CCAD> <code>");
                    Console.WriteLine("       compose <itemCode> <batch> <expiry yyyy-MM-dd> <quantity>");
                    return 2;
                }
            }
            catch (ScancodeParseException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }

            return 0;
        }

        private static void Print(ScancodeParseResult result)
        {
            Console.WriteLine("Item code:         " + result.ItemCode);
            // A missing expiry prints as an empty value, because the null-conditional call yields
            // null.
            Console.WriteLine("Expiry date:       " + result.ExpiryDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Console.WriteLine("Batch:             " + result.BatchNumber);
            Console.WriteLine("External ID:       " + result.ExternalID);
            Console.WriteLine("Serial:            " + result.SerialNumber);
            Console.WriteLine("Sub-item quantity: " + result.SubItemQuantity);
            Console.WriteLine("Custom fields:     " + result.HasCustomFields);
            // A PZN line appears only when the item code yields one.
            if (Scancode.TryGetPzn(result.ItemCode, out var pzn))
            {
                Console.WriteLine("PZN:               " + pzn);
            }
        }
    }
}

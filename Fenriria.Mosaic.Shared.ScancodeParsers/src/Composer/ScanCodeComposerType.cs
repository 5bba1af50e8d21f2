/*
 * Lists the scan code composer kinds; GS1PartPack is the only member.
 */
namespace Fenriria.Mosaic.Shared.ScancodeParsers.Composer
{
    public enum ScanCodeComposerType
    {
        GS1PartPack,
    }
}

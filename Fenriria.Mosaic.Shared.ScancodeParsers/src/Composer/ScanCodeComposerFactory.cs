/*
 * Maps a composer type to a new composer: GS1PartPack yields a Gs1PartPackComposer, and every
 * other value yields null.
 */
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1;

namespace Fenriria.Mosaic.Shared.ScancodeParsers.Composer
{
	public static class ScanCodeComposerFactory
	{
		public static IScanCodeComposer CreateScanCodeComposer(ScanCodeComposerType scancodeComposerType)
		{
			if (scancodeComposerType == ScanCodeComposerType.GS1PartPack)
			{
				return new Gs1PartPackComposer();
			}
			return null;
		}
	}
}

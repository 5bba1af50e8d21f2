namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    /// <summary>
    /// Enumeration of all supported <see cref="ScancodeParserType"/>.
    /// </summary>
    public enum ScancodeParserType
    {
        /// <summary>
        /// A <see cref="Matrix.Singapur.SingapurMatrixCodeParser"/> instance will be created.
        /// </summary>
        Singapur,

        /// <summary>
        /// A <see cref="Matrix.Gs1.Gs1MatrixCodeParser"/> instance will be created.
        /// </summary>
        GS1,

        /// <summary>
        /// A <see cref="Raw.RawScancodeParser"/> instance will be created.
        /// </summary>
        Raw,

        /// <summary>
        /// These members carry no doc comment naming the parser they create.
        /// </summary>
        IFA,

        CCAD
    }
}

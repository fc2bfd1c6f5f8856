/*
 * Byte-backed status with two members starting at 1, so 0 matches none.
 */
namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public enum DesAdvAbgleichStatus : byte
    {
        TeilmengeAmWarenkorb = 1,
        AmWarenkorb = 2
    }
}

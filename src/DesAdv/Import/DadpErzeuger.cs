/*
 * Builds one despatch-advice position record (Dadp) from a line segment, the package segment in
 * effect for that line, and the header, and marks it for insertion. The header's message number
 * ties the position to its header as the delivery note number. The position key is not set here;
 * FunDesAdvSegmentVerarbeiter numbers it just before saving.
 */
using ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class DadpErzeuger : IDadpErzeuger
    {
        public Dadp Erzeuge(ServerParameter parameter, LinSegment linSegment, PacSegment pacSegment, HdrSegment hdrSegment)
        {
            return new Dadp
            {
                dadp_mandant = parameter.Mandant,
                dadp_auftragsnummer_lieferant = linSegment.OrderNumberSupplier,
                dadp_auftragsnummer_kunde = linSegment.OrderNumberBuyer,
                dadp_paketnummer = pacSegment.UnitIdentity,
                dadp_ean = linSegment.ArtikelIdentifier,
                dadp_menge = linSegment.DispatchQuantity,
                dadp_mengenabweichung = linSegment.QuantityDifference,
                dadp_editor = (byte) parameter.Editor,
                dadp_editdat = DatumsBereitsteller.Jetzt(),
                dadp_lieferscheinnummer = hdrSegment.MessageNumber,
                Status = ElementStatus.NeuEinzufuegen
            };
        }
    }
}

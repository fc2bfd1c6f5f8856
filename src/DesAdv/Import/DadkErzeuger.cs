/*
 * Builds a despatch-advice header record (Dadk) from the server parameters, the envelope segment,
 * the header segment and the file name, and marks it for insertion. Sender and receiver
 * identifiers come from the envelope. Order numbers, parties and dates come from the header. The
 * message number fills both the message id and the delivery note number, and the supplier
 * identifier fills both the supplier and the manufacturer field.
 */
using System;
using System.IO;
using ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.Fun;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class DadkErzeuger : IDadkErzeuger
    {
        public Dadk Erzeuge(ServerParameter parameter, EnvSegment envSegment, HdrSegment hdrSegment, string dateiname)
        {
            return new Dadk
            {
                dadk_mandant = parameter.Mandant,
                dadk_nachrichtenid = hdrSegment.MessageNumber,
                dadk_nachrichtentyp = Nachrichtentyp.DESADV.ToString(),
                dadk_version = string.Empty,
                dadk_gln_ersteller = envSegment.SenderEan,
                dadk_auftragsnummer_lieferant = hdrSegment.OrderNumberSupplier,
                dadk_auftragsnummer_kunde = hdrSegment.OrderNumberBuyer,
                dadk_lieferdatum = _ErmittleLieferdatum(hdrSegment),
                dadk_erstelldatum = hdrSegment.MessageDate,
                dadk_gln_lieferant = hdrSegment.SupplierIdentifier,
                dadk_gln_hersteller = hdrSegment.SupplierIdentifier,
                dadk_gln_kaeufer = hdrSegment.BuyerIdentifier,
                dadk_gln_empfaenger = envSegment.ReceiverEan,
                dadk_gln_filiale = hdrSegment.DeliveryIdentifier,
                dadk_dateiname = Path.GetFileName(dateiname),
                dadk_editor = (byte) parameter.Editor,
                dadk_editdat = DatumsBereitsteller.Jetzt(),
                dadk_lieferscheinnummer = hdrSegment.MessageNumber,
                Status = ElementStatus.NeuEinzufuegen
            };
        }

        /// <summary>
        /// Returns the header's DeliveryDate when it has a value, otherwise its MessageDate; if
        /// both are null the result is null.
        /// </summary>
        private static DateTime? _ErmittleLieferdatum(HdrSegment hdrSegment)
        {
            return hdrSegment.DeliveryDate ?? hdrSegment.MessageDate;
        }
    }
}

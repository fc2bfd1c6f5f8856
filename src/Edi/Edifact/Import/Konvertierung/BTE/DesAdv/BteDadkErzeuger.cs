/*
 * Builds the DESADV header record (Dadk) for a parsed BTE DESADV message and marks it for
 * insertion. Sender and receiver GLNs come from the message header. The message id, the dates and
 * the supplier, buyer and branch GLNs are taken from the first position only. Fields with no
 * source here are set to null or to an empty string.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv.BTE
{
    public class BteDadkErzeuger : IBteDadkErzeuger
    {
        public Dadk Erzeuge(ServerParameter parameter, BteDesAdv desAdv, string dateiname)
        {
            // Validation runs before the initializer so Kopf and at least one position exist,
            // which keeps the First() calls below from failing on an empty list.
            _PruefeParameter(parameter, desAdv);

            // The first position's order confirmation number serves as the message id; positions
            // after the first do not influence the header.
            return new Dadk
            {
                dadk_mandant = parameter.Mandant,
                dadk_nachrichtenid = desAdv.Positionen.First().NummerDerBestellbestaetigung,
                dadk_nachrichtentyp = Nachrichtentyp.DESADV.ToString(),
                dadk_version = string.Empty,
                dadk_gln_ersteller = desAdv.Kopf.Absender,
                dadk_auftragsnummer_lieferant = null,
                dadk_auftragsnummer_kunde = null,
                dadk_lieferdatum = desAdv.Positionen.First().Lieferscheindatum,
                dadk_erstelldatum = desAdv.Positionen.First().Auftragsdatum,
                dadk_gln_lieferant = desAdv.Positionen.First().GlnLieferant,
                dadk_gln_hersteller = null,
                dadk_gln_kaeufer = desAdv.Positionen.First().GlnKaeufer,
                dadk_gln_empfaenger = desAdv.Kopf.Empfaenger,
                dadk_gln_filiale = desAdv.Positionen.First().GlnFiliale,
                dadk_dateiname = Path.GetFileName(dateiname),
                dadk_editor = (byte) parameter.Editor,
                dadk_editdat = DatumsBereitsteller.Jetzt(),
                dadk_lieferscheinnummer = null,
                Status = ElementStatus.NeuEinzufuegen
            };
        }

        private void _PruefeParameter(ServerParameter parameter, BteDesAdv desAdv)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            if (desAdv == null)
            {
                throw new ArgumentNullException("desAdv");
            }

            if (desAdv.Kopf == null)
            {
                // A missing header is reported under the parameter name desAdv.
                throw new ArgumentNullException("desAdv");
            }

            if (!desAdv.Positionen.HatElemente())
            {
                // Without positions there is nothing to build the header from; this is reported as
                // an InvalidDataException without a message.
                throw new InvalidDataException();
            }
        }
    }
}

/*
 * Turns the positions of a BTE DESADV message into Dadp position records marked for insertion,
 * numbering them in list order starting from 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv.BTE
{
    public class BteDadpErzeuger : IBteDadpErzeuger
    {
        public System.Collections.Generic.IList<Dadp> Erzeuge(ServerParameter parameter, IList<BteDesAdvPosition> positionen)
        {
            _PruefeParameter(parameter, positionen);
            // The lambda captures this counter, and the pre-increment gives the first position key
            // 1; for example, three positions get keys 1, 2 and 3.
            var keyDadp = 0;

            // ToList runs the projection once, here; a lazily enumerated result would keep
            // incrementing the counter on every new enumeration.
            return positionen.Select(position => _Erzeuge(parameter, position, ++keyDadp)).ToList();
        }

        private Dadp _Erzeuge(ServerParameter parameter, BteDesAdvPosition position, int keyDadp)
        {
            // Each record stamps the current time separately and uses the delivery note number for
            // both the delivery note field and the reference field; the quantity deviation is left
            // null.
            return new Dadp
            {
                dadp_mandant = parameter.Mandant,
                dadp_key_dadp = keyDadp,
                dadp_auftragsnummer_lieferant = position.AuftragsnummerLieferant,
                dadp_auftragsnummer_kunde = position.AuftragsnummerKaeufer,
                dadp_paketnummer = position.Epc,
                dadp_ean = position.Gtin,
                dadp_menge = position.Liefermenge,
                dadp_mengenabweichung = null,
                dadp_editor = (byte) parameter.Editor,
                dadp_editdat = DatumsBereitsteller.Jetzt(),
                dadp_lieferscheinnummer = position.Lieferscheinnummer,
                dadp_referenznummer = position.Lieferscheinnummer,
                Status = ElementStatus.NeuEinzufuegen
            };
        }

        private void _PruefeParameter(ServerParameter parameter, IEnumerable<BteDesAdvPosition> positionen)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            // An empty list is rejected with InvalidDataException, so callers never receive an
            // empty result.
            if (!positionen.HatElemente())
            {
                throw new InvalidDataException();
            }
        }
    }
}

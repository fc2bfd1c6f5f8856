/*
 * Converts an order response read from a BTE file into header and position records, then hands
 * them to a saver. Wandle splits the input lines into groups that share supplier and buyer order
 * numbers. For each group, the header converter builds one header and the position converter
 * builds its positions under that header's key. The pairs are collected in Positionen and saved
 * only when no group failed.
 */
using ElvoNex.Tools;
using GlobaleDefinitionen;
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteOrdRspWandler : IBteWandlerBasis<BteOrdRsp>
    {
        /// <summary>
        /// Filled afresh by each Wandle call with non-empty input; an empty input returns before it
        /// is reset.
        /// </summary>
        public IList<OrdRsp> Positionen { get; private set; }

        private readonly IBteOrdRspOrdkWandler _BteOrdRspOrdkWandler;
        private readonly IBteOrdRspOrdpWandler _BteOrdRspOrdpWandler;
        private readonly IBteOrdRspSpeicherer _BteOrdRspSpeicherer;

        public BteOrdRspWandler() : this(new BteOrdRspOrdkWandler(), new BteOrdRspOrdpWandler(), new BteOrdRspSpeicherer())
        {
        }

        public BteOrdRspWandler(IBteOrdRspOrdkWandler bteOrdRspOrdkWandler, IBteOrdRspOrdpWandler bteOrdRspOrdpWandler, IBteOrdRspSpeicherer bteOrdRspSpeicherer)
        {
            _BteOrdRspOrdkWandler = bteOrdRspOrdkWandler;
            _BteOrdRspOrdpWandler = bteOrdRspOrdpWandler;
            _BteOrdRspSpeicherer = bteOrdRspSpeicherer;
        }

        public FehlerObjekt Wandle(ServerParameter serverParameter, BteOrdRsp bteOrdRsp, string dateiName)
        {
            var fehlerObjekt = new FehlerObjekt();
            try
            {
                // With nothing to convert or save, an empty input gives an error-free result.
                if (!bteOrdRsp.Positionen.Any())
                {
                    return fehlerObjekt;
                }

                Positionen = new List<OrdRsp>();
                var gruppierterOrdRsp = _GruppiereOrdRspNachKeys(bteOrdRsp);
                fehlerObjekt.AddRange(_Wandle(serverParameter, dateiName, gruppierterOrdRsp));
                // A failed group stops the run before saving, so no partial result reaches the
                // saver.
                if (fehlerObjekt.HatFehler())
                    return fehlerObjekt;

                fehlerObjekt.AddRange(_BteOrdRspSpeicherer.Speichere(serverParameter, Positionen));
            }
            catch (Exception ex)
            {
                // Any exception replaces the errors gathered so far with a single error carrying
                // its message.
                fehlerObjekt = new FehlerObjekt(ex.Message,null,FehlerNummer.Normal);
            }

            return fehlerObjekt;

        }

        private FehlerObjekt _Wandle(ServerParameter serverParameter, string dateiName, IEnumerable<BteOrdRsp> gruppiertePositionen)
        {
            foreach (var gruppierterOrdRsp in gruppiertePositionen)
            {
                // Each group carries the original Kopf plus only its own lines.
                var ordk = _BteOrdRspOrdkWandler.Wandle(serverParameter, gruppierterOrdRsp, dateiName);

                if (ordk == null)
                {
                    // Ends the loop at the first group whose header cannot be built; later groups
                    // are not converted.
                    return new FehlerObjekt("Daten konnten nicht gewandelt werden");
                }

                // Positions receive the new header's key, which links them to it.
                var ordpListe = _BteOrdRspOrdpWandler.Wandle(serverParameter, ordk.ordk_key_ordk, gruppierterOrdRsp.Positionen);
                Positionen.Add(new OrdRsp() { Kopf = ordk, Positionen = ordpListe });
            }
            return new FehlerObjekt();
        }

        private IEnumerable<BteOrdRsp> _GruppiereOrdRspNachKeys(BteOrdRsp bteOrdRsp)
        {
            // Tuples compare by value, so lines keyed (A, X), (A, X) and (B, X) form two groups of
            // two and one line. Every group keeps the original Kopf.
            return bteOrdRsp.Positionen
                .GroupBy(x => new Tuple<string, string>(x.AuftragsnummerLieferant, x.AuftragsnummerKaeufer))
                .Select(x => new BteOrdRsp() { Kopf = bteOrdRsp.Kopf, Positionen = x.ToList(), })
                .ToList();
        }
    }
}

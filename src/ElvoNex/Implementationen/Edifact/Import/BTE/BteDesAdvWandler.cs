/*
 * Converts one parsed BteDesAdv into one or more stored despatch advices. Wandle validates the
 * arguments, then splits the positions into groups that share Lieferscheindatum, GlnLieferant,
 * GlnKaeufer and GlnFiliale. For each group it builds a DespatchAdvice from the head generator and
 * the position generator and hands it to the service's Speichere. The errors returned by all saves
 * are merged into one FehlerObjekt, so a group whose save returns errors does not keep later
 * groups from being saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Import.DesAdv.BTE;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteDesAdvWandler : IBteDesAdvWandler
    {
        private readonly IBteDadkErzeuger _BteDadkErzeuger;
        private readonly IBteDadpErzeuger _BteDadpErzeuger;
        private readonly IDesAdvService _DesAdvService;

        /// <summary>
        /// Wires in the concrete generators and service; the second constructor lets callers pass
        /// their own implementations.
        /// </summary>
        public BteDesAdvWandler() : this
        (
            new BteDadkErzeuger(),
            new BteDadpErzeuger(),
            new DesAdvImplementation()
        ) { }

        public BteDesAdvWandler(IBteDadkErzeuger bteDadkErzeuger, IBteDadpErzeuger bteDadpErzeuger, IDesAdvService desAdvService)
        {
            _BteDadkErzeuger = bteDadkErzeuger;
            _BteDadpErzeuger = bteDadpErzeuger;
            _DesAdvService = desAdvService;
        }

        public FehlerObjekt Wandle(ServerParameter serverParameter, BteDesAdv bteDesAdv, string dateiName)
        {
            _PruefeParameter(serverParameter, bteDesAdv, dateiName);

            var retval = new FehlerObjekt();

            // Example: positions A and B share the delivery date and the three GLNs, and C differs
            // only in GlnFiliale. This yields two groups, [A, B] and [C], and each is saved
            // separately with the same head.
            IEnumerable<BteDesAdv> bteDesAdvs = _GruppiereBteDesAdv(bteDesAdv);
            foreach (BteDesAdv bteDesAdv1 in bteDesAdvs)
            {
                retval.AddRange(_Speichere(serverParameter, bteDesAdv1, dateiName));
            }
            return retval;
        }

        private FehlerObjekt _Speichere(ServerParameter serverParameter, BteDesAdv bteDesAdv, string dateiName)
        {
            var desadv = new DespatchAdvice
            {
                Kopf = _BteDadkErzeuger.Erzeuge(serverParameter, bteDesAdv, dateiName),
                Positionen = _BteDadpErzeuger.Erzeuge(serverParameter, bteDesAdv.Positionen)
            };
            return _DesAdvService.Speichere(serverParameter, desadv);
        }

        /// <summary>
        /// GroupBy keeps the groups in the order of their first occurrence. Select reduces each
        /// group to a placeholder position that carries only the four key values, and
        /// _ErmittlePositionenFuerDieGruppierung then looks up the real positions again. ToList
        /// evaluates the grouping once. Only Kopf and Positionen are set on the resulting objects.
        /// </summary>
        private IEnumerable<BteDesAdv> _GruppiereBteDesAdv(BteDesAdv bteDesAdv)
        {
            IEnumerable<BteDesAdvPosition> gruppen = bteDesAdv.Positionen
                                   .GroupBy(x => new
                                   {
                                       x.Lieferscheindatum,
                                       x.GlnLieferant,
                                       x.GlnKaeufer,
                                       x.GlnFiliale
                                   })
                                   .Select(y => new BteDesAdvPosition
                                   {
                                       Lieferscheindatum = y.First().Lieferscheindatum,
                                       GlnLieferant = y.First().GlnLieferant,
                                       GlnKaeufer = y.First().GlnKaeufer,
                                       GlnFiliale = y.First().GlnFiliale
                                   });
            return gruppen.Select((gruppe) => new BteDesAdv
            {
                Kopf = bteDesAdv.Kopf,
                Positionen = _ErmittlePositionenFuerDieGruppierung(bteDesAdv, gruppe)
            }).ToList();
        }

        /// <summary>
        /// Filters on the same four fields, with the same equality, as the grouping key, so every
        /// position lands in exactly one group and keeps its original order. A null GLN matches
        /// another null GLN.
        /// </summary>
        private List<BteDesAdvPosition> _ErmittlePositionenFuerDieGruppierung(BteDesAdv bteDesAdv, BteDesAdvPosition gruppe)
        {
            return bteDesAdv.Positionen.Where(
                x => x.Lieferscheindatum == gruppe.Lieferscheindatum &&
                     x.GlnLieferant == gruppe.GlnLieferant &&
                     x.GlnKaeufer == gruppe.GlnKaeufer &&
                     x.GlnFiliale == gruppe.GlnFiliale)
                            .ToList();
        }

        /// <summary>
        /// Throws instead of returning errors, so Wandle fails before any group is saved. A missing
        /// Kopf is reported under the parameter name bteDesAdv.
        /// </summary>
        private static void _PruefeParameter(ServerParameter serverParameter, BteDesAdv bteDesAdv, string dateiName)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }
            if (bteDesAdv == null)
            {
                throw new ArgumentNullException("bteDesAdv");
            }
            if (bteDesAdv.Kopf == null)
            {
                throw new ArgumentNullException("bteDesAdv");
            }
            // A position list without elements raises InvalidDataException, because grouping it
            // would yield no advice to save.
            if (!bteDesAdv.Positionen.HatElemente())
            {
                throw new InvalidDataException();
            }
            if (dateiName == null)
            {
                throw new ArgumentNullException("dateiName");
            }
        }
    }
}

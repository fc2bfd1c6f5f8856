/*
 * Import side of RechnungImplementation. Filtered loading rebuilds each invoice from its header
 * keys, and list saving stores invoices one by one while collecting every error.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    public partial class RechnungImplementation : INachrichtenImportImplementation<Rechnung>
    {
        protected override FehlerObjekt _TrageNeuenSchluesselInKopfEin(ServerParameter parameter)
        {
            // Reports no error and assigns no key to the header.
            return new FehlerObjekt();
        }

        protected override void _SchluesselFuerNachrichtenpositionEintragen(Ivop pos, int key)
        {
            // Positions receive the key narrowed to short.
            pos.ivop_key_ivok = (short)key;
        }

        public ObservableCollection<Rechnung> HoleAlleFuerFilter(ServerParameter parameter, IList<Filterkriterium> filterkriterien)
        {
            var koepfe = _ServiceKopf.HoleAlleFuerFilter(parameter, filterkriterien);
            // Makes one HoleFuerKey call per header, using ivok_key_ivod and ivok_key_ivok;
            // headers whose invoice comes back null are dropped instead of failing the whole list.
            return new ObservableCollection<Rechnung>(koepfe.Select(k => HoleFuerKey(parameter, k.ivok_key_ivod, k.ivok_key_ivok)).Where(r => r != null));
        }

        public FehlerObjekt SpeichereListe(ServerParameter parameter, IList<Rechnung> elemente)
        {
            var fehler = new FehlerObjekt();
            foreach (var rechnung in elemente)
            {
                // Saving continues after a failed invoice, and all errors end up in one
                // FehlerObjekt.
                fehler.AddRange(Speichere(parameter, rechnung));
            }
            return fehler;
        }
    }
}

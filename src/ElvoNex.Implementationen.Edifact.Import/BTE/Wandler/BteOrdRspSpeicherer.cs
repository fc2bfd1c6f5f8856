/*
 * Saves a list of order responses, each head through the Ordk service and then its positions
 * through the Ordp service, and collects their errors.
 */
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteOrdRspSpeicherer : IBteOrdRspSpeicherer
    {
        private readonly IOrdkService _OrdkService;
        private readonly IOrdpService _OrdpService;

        public BteOrdRspSpeicherer()
            : this(new OrdkImplementation(),
                    new OrdpImplementation())
        { }


        public BteOrdRspSpeicherer(IOrdkService ordkService, IOrdpService ordpService)
        {
            _OrdkService = ordkService;
            _OrdpService = ordpService;
        }
        public FehlerObjekt Speichere(ServerParameter serverParameter, IList<OrdRsp> ordRsps)
        {
            var fehler = new FehlerObjekt();

            // A null or empty list gives an empty error object.
            if (ordRsps == null || !ordRsps.Any())
                return fehler;

            foreach (var ordRsp in ordRsps)
            {
                // Stops at the first error. A failed head skips its positions through continue,
                // and this check then ends the loop before the next response.
                if (fehler.HatFehler())
                    return fehler;

                fehler.AddRange(_OrdkService.Speichere(serverParameter, ordRsp.Kopf));
                if (fehler.HatFehler())
                    continue;

                fehler.AddRange(_OrdpService.SpeichereListe(serverParameter, ordRsp.Positionen));
            }
            return fehler;
        }
    }
}

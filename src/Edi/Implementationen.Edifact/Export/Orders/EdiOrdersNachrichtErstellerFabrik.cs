/*
 * Creates one EdiOrdersNachrichtErsteller per order. Each one receives the server parameters, the
 * output path and the result of validating that order.
 */
using ElvoNex.Implementationen.Edifact.Export;
using ElvoNex.Implementationen.Edifact.Export.Orders;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiOrdersNachrichtErstellerFabrik : IEdiOrdersNachrichtErstellerFabrik
    {
        private readonly IBestellungPruefung _Validierung;
        private readonly IPfadErmittler _PfadErmittler;
        private string _Pfad;

        public EdiOrdersNachrichtErstellerFabrik()
            :this(new EdiOrdersPruefung(), new EdiOrdersNachrichtenPfadErmittler())
        {

        }
        public EdiOrdersNachrichtErstellerFabrik(IBestellungPruefung validierung, IPfadErmittler pfadErmittler)
        {
            _Validierung = validierung;
            _PfadErmittler = pfadErmittler;
        }

        private string _ErmittlePfad(ServerParameter parameter, EdiBestellung bestellung)
        {
            // The path is found on the first call and cached for the life of this factory, so
            // later calls reuse it even if their parameters differ.
            return _Pfad ?? (_Pfad = _PfadErmittler.ErmittlePfad(parameter));
        }

        private FehlerObjekt _Validiere(ServerParameter parameter, EdiBestellung bestellung)
        {
            return _Validierung.Validiere(parameter, bestellung);
        }

        public IEdiOrdersNachrichtErsteller Validiere(ServerParameter parameter, EdiBestellung bestellung)
        {
            // C# evaluates arguments left to right, so the path is found before the order is
            // validated.
            return new EdiOrdersNachrichtErsteller(parameter, _ErmittlePfad(parameter,bestellung), _Validiere(parameter, bestellung), bestellung);
        }
    }
}

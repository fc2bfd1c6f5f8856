/*
 * Hooks that store a despatch advice for the generic message import base. A new header gets a key
 * from the generator and is saved through the header service on the shared database access. Each
 * new position then receives that header key before the positions are saved. The positions read
 * the header key, so it must be assigned first.
 */
using ElvoNex;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact
{
    public class DesAdvImplementation : NachrichtenImportImplementation<DespatchAdvice, Dadk, Dadp>,
        IDesAdvService
    {
        public DesAdvImplementation()
            : this(
                new DbSessionFactory(),
                new DadkImplementation(), 
                new DadpImplementation(),
                SchluesselGeneratorFabrik.ErzeugeSchluesselgenerator(typeof(DadkSchluesselGenerator)))
        {
        }

        public DesAdvImplementation(
            IDbSessionFactory factory, 
            INachrichtenImportImplementation<Dadk> serviceKopf, 
            INachrichtenImportImplementation<Dadp> servicePosition,
            ISchluesselGenerator schluesselGenerator) 
            : base(factory, serviceKopf, servicePosition, schluesselGenerator)
        {
        }

        protected override FehlerObjekt _SpeichereNachrichtenkopf(ServerParameter parameter)
        {
            var fehler = _TrageNeuenSchluesselInKopfEin(parameter);
            if (fehler.HatFehler())
            {
                // If no key could be assigned, the header is not saved.
                return fehler;
            }

            _ServiceKopf.InitialisiereImplementation(_DbZugriff);
            return _ServiceKopf.Speichere(parameter, _Nachricht.Kopf);
        }

        protected override FehlerObjekt _TrageNeuenSchluesselInKopfEin(ServerParameter parameter)
        {
            // Headers that are not new keep their key, and an empty error object is returned.
            if (_Nachricht.Kopf.Status != ElementStatus.NeuEinzufuegen)
            {
                return new FehlerObjekt();
            }

            _SchluesselGenerator.InitialisiereSchluesselGenerator(_DbZugriff);

            try
            {
                _Nachricht.Kopf.dadk_key_dadk = _SchluesselGenerator.HoleSchluesselFuer(parameter);
            }
            catch (System.Exception ex)
            {
                // Generator failures are logged under "IPOS" and returned as an error message
                // instead of being thrown.
                LogSchreiber.SchreibeException(ex, parameter.UserId, "IPOS");
                return new FehlerObjekt(ex.Message);
            }

            return new FehlerObjekt();
        }

        protected override FehlerObjekt _SpeichereNachrichtenpositionen(ServerParameter serverParameter)
        {
            // Read once, so every position gets the same header key.
            var keyDadk = _Nachricht.Kopf.dadk_key_dadk;

            _ServicePosition.InitialisiereImplementation(_DbZugriff);

            _Nachricht.Positionen.Each(x => _SchluesselFuerNachrichtenpositionEintragen(x, keyDadk));

            return _SpeichereNachrichtenpositionen(serverParameter, _Nachricht.Positionen);
        }

        protected override void _SchluesselFuerNachrichtenpositionEintragen(Dadp pos , int key)
        {
            // Positions that are not new keep their old header key and are marked as
            // GeaendertAberNichtVollstaendig.
            if (pos.Status != ElementStatus.NeuEinzufuegen)
            {
                pos.Status = ElementStatus.GeaendertAberNichtVollstaendig;
                return;
            }

            pos.dadp_key_dadk = key;
        }
    }
}

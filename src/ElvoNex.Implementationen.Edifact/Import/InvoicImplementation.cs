/*
 * Imports an invoice message by saving its header (Ivod) and then each of its invoice positions
 * (Rechnung) through two injected services that share the base class's database access
 * `_DbZugriff`. Saving the header first draws a new key from the key generator, but only when the
 * header status is New. The positions then copy that header key before each is saved. Because
 * positions read `Kopf.ivod_key_ivod`, the header key step must have run before positions are
 * saved.
 */
using System;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact
{
    public class InvoicImplementation : NachrichtenImportImplementation<global::GlobaleDefinitionen.Invoic, global::GlobaleDefinitionen.Ivod, global::GlobaleDefinitionen.Rechnung>, IInvoicService
    {
        /// <summary>
        /// Wires the default collaborators, including a key generator obtained from the factory for
        /// the `IvodSchluesselGenerator` type.
        /// </summary>
        public InvoicImplementation()
            : this(new DbSessionFactory(), new IvodImplementation(), new RechnungImplementation(), SchluesselGeneratorFabrik.ErzeugeSchluesselgenerator(typeof(IvodSchluesselGenerator)))
        {
        }

        public InvoicImplementation(IDbSessionFactory factory, INachrichtenImportImplementation<global::GlobaleDefinitionen.Ivod> serviceKopf, INachrichtenImportImplementation<global::GlobaleDefinitionen.Rechnung> serviceRechnung, ISchluesselGenerator schluesselGenerator)            
            : base(factory, serviceKopf, serviceRechnung, schluesselGenerator)
        {
        }

        protected override FehlerObjekt _SpeichereNachrichtenkopf(ServerParameter parameter)
        {
            // The key is assigned before the header is saved so the stored header row carries the
            // new key; a key failure returns early and nothing is saved.
            FehlerObjekt _fehler = _TrageNeuenSchluesselInKopfEin(parameter);
            if (_fehler.HatFehler())
            {
                return _fehler;
            }

            // Binding the header service to the same `_DbZugriff` keeps its save on the database
            // access used for key generation.
            _ServiceKopf.InitialisiereImplementation(_DbZugriff);
            return _ServiceKopf.Speichere(parameter, _Nachricht.Kopf);
        }

        protected override FehlerObjekt _TrageNeuenSchluesselInKopfEin(ServerParameter parameter)
        {
            // A header that is not New keeps its existing key, and the empty `FehlerObjekt`
            // reports success.
            if (_Nachricht.Kopf.Status != ElementStatus.New)
            {
                return new FehlerObjekt();
            }

            _SchluesselGenerator.InitialisiereSchluesselGenerator(_DbZugriff);
            try
            {
                _Nachricht.Kopf.ivod_key_ivod = _SchluesselGenerator.HoleSchluesselFuer(parameter);
            }
            catch (Exception e)
            {
                // A generator failure is logged and returned as an error holding the exception
                // message; the header key is left unchanged.
                ElvoNex.LogSchreiber.SchreibeException(e, parameter.UserId, "IPOS");
                return new FehlerObjekt(e.Message);
            }
            return new FehlerObjekt();
        }

        protected override FehlerObjekt _SpeichereNachrichtenpositionen(ServerParameter parameter)
        {
            int neuerKey = _Nachricht.Kopf.ivod_key_ivod;
            _ServicePosition.InitialisiereImplementation(_DbZugriff);
            // Each position gets the header key before it is saved; the first failing position
            // stops the loop and its error is returned, and positions saved earlier are not undone
            // here.
            foreach (var pos in _Nachricht.Rechnungen)
            {
                _SchluesselFuerNachrichtenpositionEintragen(pos, neuerKey);

                FehlerObjekt fehler = _SpeichereNachrichtenposition(parameter, pos);
                if (fehler.HatFehler())
                {
                    return fehler;
                }
            }
            return new FehlerObjekt();
        }

        protected override void _SchluesselFuerNachrichtenpositionEintragen(Rechnung pos, int key)
        {
            pos.SetzeKeyIvod(key);
        }
    }
}

/*
 * Saves an invoice message made of a header, positions, Mwst entries and Rabatte through one
 * import service per part, and reads such an invoice back by its two keys. Saving runs header,
 * positions, Mwst and Rabatte in that order, stops at the first part that reports errors and
 * writes a log entry for it. The public Fehler property carries the latest result between
 * _Speichere, the already-imported check and HoleFuerKey, and each of those calls overwrites it.
 */
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using ElvoNex.Implementationen.Edifacts;
using GlobaleDefinitionen;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace ElvoNex.Implementationen.Edifact
{
    public partial class RechnungImplementation : NachrichtenImportImplementation<Rechnung, Ivok, Ivop>, IRechnungService
    {
        /// <summary>
        /// Services for the Mwst and Rabatte parts; the header and position services are handed to
        /// the base constructor and used here as _ServiceKopf and _ServicePosition.
        /// </summary>
        protected INachrichtenImportImplementation<Ivom> _ServiceMwst;
        protected INachrichtenImportImplementation<Ivor> _ServiceRabatt;

        /// <summary>
        /// Result of the last save or lookup; HoleFuerKey returns null on failure, so its error
        /// messages can only be read from here.
        /// </summary>
        public FehlerObjekt Fehler { get; set; }



        /// <summary>
        /// Wires up the concrete Ivok, Ivop, Ivom and Ivor implementations with a new
        /// DbSessionFactory and passes null as the key generator.
        /// </summary>
        public RechnungImplementation()
            : this(new DbSessionFactory(), new global::Implementationen.IvokImplementation(), new global::Implementationen.IvopImplementation(), new global::Implementationen.IvomImplementation(), new global::Implementationen.IvorImplementation(), null)
        {
        }

        public RechnungImplementation(IDbSessionFactory factory, INachrichtenImportImplementation<Ivok> serviceKopf, INachrichtenImportImplementation<Ivop> servicePosition, INachrichtenImportImplementation<Ivom> serviceMwst, INachrichtenImportImplementation<Ivor> serviceRabatt, ISchluesselGenerator schluesselGenerator)
            : base(factory, serviceKopf, servicePosition, schluesselGenerator)
        {
            _ServiceMwst = serviceMwst;
            _ServiceRabatt = serviceRabatt;
        }

        protected override FehlerObjekt _Speichere(ServerParameter parameter, Rechnung nachricht, IDbZugriff dbZugriff)
        {
            // Both fields must be set before any of the save helpers run, because the helpers read
            // them instead of taking them as parameters.
            _Nachricht = nachricht;
            _DbZugriff = dbZugriff;
            // The message is updated with the server parameters before any part of it is stored.
            _AktualisiereRechnung(parameter);

            Fehler = _SpeichereNachrichtenkopf(parameter);
            // Checked before the error test: if the header save failed only because the invoice
            // was already imported, the call counts as success, and positions, Mwst and Rabatte
            // are skipped with no log entry.
            if (_WurdeDieRechnungBereitsImportiert())
                return new FehlerObjekt();

            if (Fehler.HatFehler())
                return _SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, Fehler );

            // Each later part runs only when every earlier part succeeded; the first failing part
            // is logged and its errors returned.
            Fehler = _SpeichereNachrichtenpositionen(parameter);
            if (Fehler.HatFehler())
                return _SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, Fehler);

            Fehler = _SpeichereMwst(parameter);
            if (Fehler.HatFehler())
                return _SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, Fehler);

            Fehler = _SpeichereRabatte(parameter);
            if (Fehler.HatFehler())
                return _SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, Fehler);

            // Reaching this line means the Rabatte step reported no errors, and Fehler holds that
            // result.
            return Fehler;
        }

        bool _WurdeDieRechnungBereitsImportiert()
        {
            // True only if the header save reported errors and every one of them is
            // EntityWurdeBereitsImportiert; a single other error number makes this false, so the
            // normal error path logs it.
            if (Fehler.HatFehler())
                return Fehler.Fehlermeldungen.All(x => x.Fehlernummer == FehlerNummer.EntityWurdeBereitsImportiert);
            return false;
        }

        void _AktualisiereRechnung(ServerParameter parameter)
        {
            _Nachricht.Aktualisiere(parameter);
        }

        protected override FehlerObjekt _SpeichereNachrichtenkopf(ServerParameter parameter)
        {
            // The service gets the current database access before saving, so the header goes
            // through the same IDbZugriff as the other parts.
            _ServiceKopf.InitialisiereImplementation(_DbZugriff);
            return _ServiceKopf.Speichere(parameter, _Nachricht.Kopf);
        }

        protected override FehlerObjekt _SpeichereNachrichtenpositionen(ServerParameter parameter)
        {
            _ServicePosition.InitialisiereImplementation(_DbZugriff);
            // Saves one position at a time through the base helper and returns the first error,
            // leaving the remaining positions unsaved.
            foreach (Ivop position in _Nachricht.Positionen)
            {
                FehlerObjekt fehler = _SpeichereNachrichtenposition(parameter, position);
                if (fehler.HatFehler())
                    return fehler;
            }
            return new FehlerObjekt();
        }

        FehlerObjekt _SpeichereRabatte(ServerParameter parameter)
        {
            // A null or empty Rabatte list counts as success without initialising the service;
            // HoleFuerKey sets Rabatte to null when there are none.
            if (_Nachricht.Rabatte == null || _Nachricht.Rabatte.Any() == false)
                return new FehlerObjekt();

            _ServiceRabatt.InitialisiereImplementation(_DbZugriff);
            foreach (Ivor position in _Nachricht.Rabatte)
            {
                var fehler = _ServiceRabatt.Speichere(parameter, position);
                if (fehler.HatFehler())
                    return fehler;
            }

            return new FehlerObjekt();
        }

        FehlerObjekt _SpeichereMwst(ServerParameter parameter)
        {
            // Only null is skipped here; an empty Mwst list still initialises the service and then
            // saves nothing.
            if(_Nachricht.Mwst == null)
                return new FehlerObjekt();

            _ServiceMwst.InitialisiereImplementation(_DbZugriff);
            foreach (Ivom position in _Nachricht.Mwst)
            {
                var fehler = _ServiceMwst.Speichere(parameter, position);
                if (fehler.HatFehler())
                    return fehler;
            }

            return new FehlerObjekt();
        }

        /// <summary>
        /// WCF setting that lets this operation run under the caller's identity when the service is
        /// configured to impersonate.
        /// </summary>
        [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
        public Rechnung HoleFuerKey(ServerParameter serverparameter, int ivodkey, short ivokkey)
        {
            // Fehler is reset, so afterwards it holds only this lookup's messages.
            Fehler = new FehlerObjekt();
            Ivok kopf = _HoleKopf(serverparameter, ivodkey, ivokkey);
            if (kopf == null)
            {
                Fehler.Add(string.Format("Es konnte kein Rechnungskopf für KeyIvod:{0} und KeyIvok:{1} gefunden werden.", ivodkey, ivokkey));
                // The returned error object is discarded; callers see a null result and read the
                // message from Fehler.
                _SchreibeLogEintragUndGebeFehlerObjektZurueck(serverparameter, Fehler);
                return null;
            }

            IList<Ivop> positionen = _HolePositionen(serverparameter, ivodkey, ivokkey);
            // An invoice without positions counts as not found, while Mwst and Rabatte may be
            // empty.
            if (positionen.Any() == false)
            {
                Fehler.Add(string.Format("Es konnten keine Rechnungspositionen für KeyIvod:{0} und KeyIvok:{1} gefunden werden.", ivodkey, ivokkey));
                _SchreibeLogEintragUndGebeFehlerObjektZurueck(serverparameter, Fehler);
                return null;
            }

            IList<Ivom> mwst = _HoleMwst(serverparameter, ivodkey, ivokkey);
            IList<Ivor> rabatte = _HoleRabatte(serverparameter, ivodkey, ivokkey);

            return new Rechnung { Kopf = kopf, Positionen = positionen, Mwst = mwst, Rabatte = rabatte };
        }

        Ivok _HoleKopf(ServerParameter serverparameter, int ivodkey, short ivokkey)
        {
            // Both keys must match: ivodkey 4711 and ivokkey 2 select rows with ivok_key_ivod =
            // 4711 and ivok_key_ivok = 2. If several rows match, only the first returned is used;
            // if none match, the result is null.
            var filter = new List<Filterkriterium>
            {
                new Filterkriterium{Tabellenfeld = "ivok_key_ivod", Operator = Operator.Gleich, Wert = ivodkey},
                new Filterkriterium{Tabellenfeld = "ivok_key_ivok", Operator = Operator.Gleich, Wert = ivokkey}
            };
            return _ServiceKopf.HoleAlleFuerFilter(serverparameter, filter).FirstOrDefault();
        }

        IList<Ivop> _HolePositionen(ServerParameter serverparameter, int ivodkey, short ivokkey)
        {
            var filter = new List<Filterkriterium>
            {
                new Filterkriterium{Tabellenfeld = "ivop_key_ivod", Operator = Operator.Gleich, Wert = ivodkey},
                new Filterkriterium{Tabellenfeld = "ivop_key_ivok", Operator = Operator.Gleich, Wert = ivokkey}
            };
            return _ServicePosition.HoleAlleFuerFilter(serverparameter, filter);
        }

        IList<Ivom> _HoleMwst(ServerParameter serverparameter, int ivodkey, short ivokkey)
        {
            var filter = new List<Filterkriterium>
            {
                new Filterkriterium{Tabellenfeld = "ivom_key_ivod", Operator = Operator.Gleich, Wert = ivodkey},
                new Filterkriterium{Tabellenfeld = "ivom_key_ivok", Operator = Operator.Gleich, Wert = ivokkey}
            };
            return _ServiceMwst.HoleAlleFuerFilter(serverparameter, filter);
        }
        IList<Ivor> _HoleRabatte(ServerParameter serverparameter, int ivodkey, short ivokkey)
        {
            var filter = new List<Filterkriterium>
            {
                new Filterkriterium{Tabellenfeld = "ivor_key_ivod", Operator = Operator.Gleich, Wert = ivodkey},
                new Filterkriterium{Tabellenfeld = "ivor_key_ivok", Operator = Operator.Gleich, Wert = ivokkey}
            };
            var rabatte = _ServiceRabatt.HoleAlleFuerFilter(serverparameter, filter);
            // No Rabatte yields null rather than an empty list, which _SpeichereRabatte treats the
            // same as an empty list.
            if (rabatte.Any() == false)
                return null;
            return rabatte;
        }

        /// <summary>
        /// Does nothing; saving takes its database access from the dbZugriff argument of
        /// _Speichere.
        /// </summary>
        public void InitialisiereImplementation(IDbZugriff dbZugriff)
        {
        }
    }
}

/*
 * Generic base for saving an imported EDIFACT message (T1) made of a header (T2) and positions
 * (T3), with services for header and positions. Speichere opens a new database access from the
 * session factory. SpeichereInBestehenderTransaktion uses one given by the caller. Both lead to
 * _Speichere, which stores the message and database access in fields and saves the header, then
 * the positions. It stops and logs at the first step that reports errors. Subclasses supply the
 * header and position steps and key handling through the abstract members.
 */
using System;
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public abstract class NachrichtenImportImplementation<T1, T2, T3>
    {
        /// <summary>
        /// Static, so one value is shared by all instances of the same closed generic type. Each
        /// constructor call replaces it, and the last factory passed in is the one every instance
        /// uses.
        /// </summary>
        private static IDbSessionFactory _DbSessionFactory;
        protected IDbZugriff _DbZugriff;
        protected INachrichtenImportImplementation<T2> _ServiceKopf;
        protected INachrichtenImportImplementation<T3> _ServicePosition;
        protected ISchluesselGenerator _SchluesselGenerator;
        protected T1 _Nachricht;

        protected NachrichtenImportImplementation(IDbSessionFactory factory, INachrichtenImportImplementation<T2> serviceKopf, INachrichtenImportImplementation<T3> servicePosition, ISchluesselGenerator schluesselGenerator)
        {
            NachrichtenImportImplementation<T1, T2, T3>._DbSessionFactory = factory;
            _ServiceKopf = serviceKopf;
            _ServicePosition = servicePosition;
            _SchluesselGenerator = schluesselGenerator;
        }

        /// <summary>
        /// The lambda reads the static factory when it is called, not when the instance is created.
        /// Each Speichere call therefore gets a new session from the current factory.
        /// </summary>
        private readonly Func<IDbSession> _DbSession = () => _DbSessionFactory.CreateSession();

        [System.ServiceModel.OperationBehaviorAttribute(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
        public FehlerObjekt Speichere(ServerParameter parameter, T1 nachricht)
        {
            return SpeichereInBestehenderTransaktion(parameter, nachricht, _DbSession().ErzeugeDbZugriff());
        }

        [System.ServiceModel.OperationBehaviorAttribute(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
        public FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, T1 nachricht, IDbZugriff dbZugriff)
        {
            return _Speichere(parameter, nachricht, dbZugriff);
        }

        protected virtual FehlerObjekt _Speichere(ServerParameter parameter, T1 nachricht, IDbZugriff dbZugriff)
        {
            // These fields are how the abstract steps reach the message and database access. They
            // have to be set before the header and positions are saved.
            _Nachricht = nachricht;
            _DbZugriff = dbZugriff;

            FehlerObjekt fehler = _SpeichereNachrichtenkopf(parameter);
            // A null result counts as success, so the positions are still saved.
            if (fehler != null && fehler.HatFehler())
            {
                return _SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, fehler);
            }

            fehler = _SpeichereNachrichtenpositionen(parameter);
            if (fehler != null && fehler.HatFehler())
            {
                return _SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, fehler);
            }

            // This may be null if the position step returned null, so callers must allow for that.
            return fehler;
        }

        protected FehlerObjekt _SchreibeLogEintragUndGebeFehlerObjektZurueck(ServerParameter parameter, FehlerObjekt fehler)
        {
            LogSchreiber.SchreibeLogEintrag(LogLevel.Error, fehler.ToString(), parameter.UserId, "IPOS");
            return fehler;
        }

        protected abstract FehlerObjekt _SpeichereNachrichtenkopf(ServerParameter parameter);

        protected abstract FehlerObjekt _TrageNeuenSchluesselInKopfEin(ServerParameter parameter);

        protected abstract FehlerObjekt _SpeichereNachrichtenpositionen(ServerParameter parameter);

        protected abstract void _SchluesselFuerNachrichtenpositionEintragen(T3 pos, int key);

        protected virtual FehlerObjekt _SpeichereNachrichtenposition(ServerParameter parameter, T3 pos)
        {
            // By default each position is saved through the position service. Subclasses may
            // override this.
            return _ServicePosition.Speichere(parameter, pos);
        }

        protected virtual FehlerObjekt _SpeichereNachrichtenpositionen(ServerParameter parameter, IList<T3> liste)
        {
            // By default the whole list goes to the position service in one call.
            return _ServicePosition.SpeichereListe(parameter, liste);
        }
    }
}

/*
 * Base for services that wrap an IDatenMapper and decide which database access it uses. Once
 * InitialisiereImplementation has bound an outside access, every call goes straight to the mapper.
 * Otherwise, each save opens a new session and runs inside its transaction, and each read first
 * gives the mapper a new access with no transaction. Before saving, any public Mandant property on
 * T is set from the ServerParameter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public abstract class ImplementationenBasis<T, TMapper> : IImplementation<T> where TMapper : IDatenMapper<T>
    {
        private readonly IDbSessionFactory _SessionFactory;
        /// <summary>
        /// Once true, the service never creates its own sessions again, and the caller's access
        /// serves all later calls.
        /// </summary>
        private bool _InSitzungInitialisiert;

        protected ImplementationenBasis(TMapper mapper) : this(mapper, new DbSessionFactory())
        {
        }

        protected ImplementationenBasis(TMapper mapper, IDbSessionFactory sessionFactory)
        {
            Mapper = mapper;
            _SessionFactory = sessionFactory;
        }

        protected TMapper Mapper { get; private set; }

        public void InitialisiereImplementation(IDbZugriff dbZugriff)
        {
            Mapper.InitialisiereMapper(dbZugriff);
            _InSitzungInitialisiert = true;
        }

        public virtual FehlerObjekt Speichere(ServerParameter parameter, T element)
        {
            _SetzeMandant(parameter, element);
            return _SpeichereInSitzung(() => Mapper.Speichere(parameter, element));
        }

        public virtual FehlerObjekt SpeichereListe(ServerParameter parameter, IList<T> elemente)
        {
            // elemente must not be null: this loop throws before the mapper's own null handling is
            // reached.
            foreach (var element in elemente)
            {
                _SetzeMandant(parameter, element);
            }
            return _SpeichereInSitzung(() => Mapper.SpeichereListe(parameter, elemente));
        }

        public virtual ObservableCollection<T> HoleAlle(ServerParameter parameter)
        {
            _OeffneSitzung();
            return Mapper.HoleAlle(parameter);
        }

        public virtual ObservableCollection<T> HoleAlleFuerFilter(ServerParameter parameter, IList<Filterkriterium> filterkriterien)
        {
            _OeffneSitzung();
            return Mapper.HoleAlleFuerFilter(parameter, filterkriterien);
        }

        private FehlerObjekt _SpeichereInSitzung(Func<FehlerObjekt> speichern)
        {
            if (_InSitzungInitialisiert)
            {
                return speichern();
            }

            return _SessionFactory.CreateSession().FuehreInTransaktionAus(dbZugriff =>
            {
                // Rebinding the mapper to the transactional access on every save makes all its
                // statements run in that transaction, and returned errors make the session roll
                // back.
                Mapper.InitialisiereMapper(dbZugriff);
                return speichern();
            });
        }

        private static void _SetzeMandant(ServerParameter parameter, T element)
        {
            // Types without a Mandant property are left alone; a Mandant whose type does not fit
            // parameter.Mandant makes SetValue throw.
            typeof(T).GetProperty("Mandant")?.SetValue(element, parameter.Mandant);
        }

        private void _OeffneSitzung()
        {
            if (!_InSitzungInitialisiert)
            {
                // A fresh access is bound on every read, replacing the one a previous save left on
                // the mapper after its transaction ended.
                Mapper.InitialisiereMapper(_SessionFactory.CreateSession().ErzeugeDbZugriff());
            }
        }
    }
}

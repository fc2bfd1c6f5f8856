/*
 * Base class for mappers that load T from SQL rows and save T by updating or inserting it.
 * Subclasses supply the SQL text, the key check, the parameter lists and the row-to-object
 * conversion. _Initialisiere runs the statement hooks once per instance and makes sure an Abfragen
 * exists. Reads go through _HoleAlleFuerFilter, which adds filter conditions to a SELECT, and then
 * _FuehreSqlStatementAus, which builds each row. Errors collect in AktuelleFehlermeldungen, which
 * the read and save paths reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public abstract class DatenMapper<T> : IDatenMapper<T>, IDatenObjektErzeuger<T>
    {
        /// <summary>
        /// Marker a SELECT can contain to show where the filter conditions go; without it they are
        /// appended at the end.
        /// </summary>
        private const string _PlatzhalterWhere = "<<PlatzhalterWhere>>";

        private FehlerObjekt _AktuelleFehlermeldungen = new FehlerObjekt();
        /// <summary>
        /// Set once the statement hooks have run, so later _Initialisiere calls do not define the
        /// SQL again.
        /// </summary>
        private bool _SqlStatementsDefiniert;

        /// <summary>
        /// Filled by the subclass hooks: _SqlSelectAlle feeds HoleAlle, _SqlSelectEinen the
        /// existence check in Speichere, and _SqlInsert or _SqlUpdate the save itself.
        /// </summary>
        protected string _SqlSelectAlle;
        protected string _SqlSelectEinen;
        protected string _SqlInsert;
        protected string _SqlUpdate;
        protected string _SqlDelete;
        protected string _SqlDeleteFuerFilter;
        protected string _SqlSelectKurzliste;

        /// <summary>
        /// _Initialisiere calls the virtual SQL hooks here, before the subclass constructor body
        /// has run, so those hooks must not rely on fields that constructor sets.
        /// </summary>
        protected DatenMapper()
        {
            _Initialisiere();
        }

        public FehlerObjekt AktuelleFehlermeldungen
        {
            get { return _AktuelleFehlermeldungen; }
            // Null is replaced by an empty FehlerObjekt, so HatFehler can be called on this
            // property without a null check.
            set { _AktuelleFehlermeldungen = value ?? new FehlerObjekt(); }
        }

        protected Abfragen Abfragen { get; private set; }

        #region IDatenMapper

        /// <summary>
        /// Replaces Abfragen with one bound to the given access, such as the transaction-bound
        /// access that ImplementationenBasis passes in.
        /// </summary>
        public void InitialisiereMapper(IDbZugriff dbZugriff)
        {
            Abfragen = new Abfragen(dbZugriff);
        }

        public void SetAbfrage(Abfragen abfragen)
        {
            Abfragen = abfragen;
        }

        public virtual ObservableCollection<T> HoleAlle(ServerParameter serverParameter)
        {
            return _HoleAlleFuerFilter(serverParameter, null, _SqlSelectAlle);
        }

        public virtual ObservableCollection<T> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlSelectAlle);
        }

        public virtual FehlerObjekt Speichere(ServerParameter serverParameter, T element)
        {
            // The argument check throws before anything else, and the error list is reset so
            // messages from an earlier call do not carry over.
            _PruefeServerParameter(serverParameter);
            _Initialisiere();
            AktuelleFehlermeldungen = new FehlerObjekt();
            try
            {
                _PruefeSchluesselFelder(element);
                // The default replaces AktuelleFehlermeldungen with an empty list, so an override
                // is where validation errors are added; any error stops the save before the
                // database is touched.
                _SetzeAktuelleFehlermeldungenFuer(element);
                if (AktuelleFehlermeldungen.HatFehler())
                {
                    return AktuelleFehlermeldungen;
                }

                // The same parameter array serves both the existence SELECT and the following
                // INSERT or UPDATE; DbZugriff clears each command's parameters afterwards so the
                // objects can be attached again.
                var parameter = _ErstelleParameterListeFuerSpeicherung(element);
                // Any non-null scalar counts as existing, including DBNull when the selected
                // column is null.
                var vorhanden = Abfragen.ErmittleWertAusStatement(serverParameter, _SqlSelectEinen, parameter, CommandType.Text) != null;
                Abfragen.FuehreStatementAus(serverParameter, vorhanden ? _SqlUpdate : _SqlInsert, parameter, CommandType.Text);
            }
            catch (Exception exception)
            {
                // Exceptions, including any thrown by the key check, become one error entry
                // prefixed with the type name, so only a null ServerParameter makes Speichere
                // throw.
                AktuelleFehlermeldungen.Add(typeof(T).Name + ": " + exception);
            }

            return AktuelleFehlermeldungen;
        }

        public virtual FehlerObjekt SpeichereListe(ServerParameter serverParameter, IList<T> elemente)
        {
            var fehler = new FehlerObjekt();
            // A null list is treated as empty and yields an empty FehlerObjekt.
            foreach (var element in elemente ?? new List<T>())
            {
                // Each Speichere resets AktuelleFehlermeldungen, so errors are gathered locally
                // and assigned at the end; a failing element does not stop the rest.
                fehler.AddRange(Speichere(serverParameter, element));
            }

            return AktuelleFehlermeldungen = fehler;
        }

        public abstract T ErzeugeDatenObjektAus(IDataRecord datensatz);

        #endregion

        #region Von den Mappern zu füllen

        protected abstract void _DefiniereGenerierteSqlStatements();

        protected virtual void _DefiniereZusaetzlicheSqlStatements()
        {
        }

        protected abstract void _PruefeSchluesselFelder(T element);

        protected abstract IDataParameter[] _ErstelleParameterListeFuerSpeicherung(T element);

        protected abstract IDataParameter[] _ErstelleParameterListeFuerLoeschung(T element);

        protected virtual void _SetzeAktuelleFehlermeldungenFuer(T element)
        {
            AktuelleFehlermeldungen = new FehlerObjekt();
        }

        /// <summary>
        /// Hook run on every loaded row after ErzeugeDatenObjektAus; by default it returns the
        /// object unchanged.
        /// </summary>
        protected virtual T _AktualisiereDatenobjektAus(IDataRecord datensatz, T element)
        {
            return element;
        }

        #endregion

        #region Hilfsmethoden der Mapper

        protected void _Initialisiere()
        {
            // Abfragen may already be set by InitialisiereMapper or SetAbfrage; only when it is
            // not does a default Abfragen with lazily created access take over.
            if (Abfragen == null)
            {
                Abfragen = new Abfragen();
            }

            if (_SqlStatementsDefiniert)
            {
                return;
            }

            _DefiniereGenerierteSqlStatements();
            _DefiniereZusaetzlicheSqlStatements();
            _SqlStatementsDefiniert = true;
        }

        protected void _PruefeServerParameter(ServerParameter serverParameter)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }
        }

        protected ObservableCollection<T> _HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string sqlStatement)
        {
            _PruefeServerParameter(serverParameter);
            _Initialisiere();
            AktuelleFehlermeldungen = new FehlerObjekt();

            // @Mandant is always the first parameter, so filter parameters are numbered from
            // @Filter1, using the current list count.
            var parameter = new List<IDataParameter> { Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) };
            var bedingungen = new List<string>();
            foreach (var kriterium in filterkriterien ?? new List<Filterkriterium>())
            {
                // SelectIn writes Wert into the SQL text as the IN list instead of binding it, and
                // it adds no parameter to the list.
                if (kriterium.Operator == Operator.SelectIn)
                {
                    bedingungen.Add(string.Format("{0} IN ({1})", kriterium.Tabellenfeld, kriterium.Wert));
                    continue;
                }

                var name = "@Filter" + parameter.Count;
                parameter.Add(Abfragen.ErzeugeParameter(name, kriterium.Wert));
                // A missing operator falls back to Operator.Gleich, and the operator is written
                // into the SQL through its string form.
                bedingungen.Add(string.Format("{0} {1} {2}", kriterium.Tabellenfeld, kriterium.Operator ?? Operator.Gleich, name));
            }

            var position = sqlStatement.IndexOf(_PlatzhalterWhere, StringComparison.Ordinal);
            var sqlDavor = position < 0 ? sqlStatement : sqlStatement.Substring(0, position);
            // Example: one Gleich filter on kunde and one SelectIn on land, against "SELECT ...
            // WHERE m = @Mandant" with no marker, gives "... WHERE m = @Mandant AND kunde {op}
            // @Filter1 AND land IN (Wert)". The WHERE check is a plain word search, so a WHERE
            // inside an earlier subquery also counts.
            var bedingung = bedingungen.Count == 0
                ? string.Empty
                : (Regex.IsMatch(sqlDavor, @"\bWHERE\b", RegexOptions.IgnoreCase) ? " AND " : " WHERE ") + string.Join(" AND ", bedingungen);
            // Without the marker the conditions go at the very end, so a statement ending in ORDER
            // BY or GROUP BY needs the marker.
            var sql = position < 0 ? sqlStatement + bedingung : sqlStatement.Replace(_PlatzhalterWhere, bedingung);

            return _FuehreSqlStatementAus(serverParameter, parameter.ToArray(), sql);
        }

        protected virtual ObservableCollection<T> _FuehreSqlStatementAus(ServerParameter serverParameter, IDataParameter[] parameter, string sqlStatement)
        {
            _PruefeServerParameter(serverParameter);
            _Initialisiere();
            // Each row first becomes a new object from ErzeugeDatenObjektAus, which is then passed
            // through _AktualisiereDatenobjektAus.
            var datensaetze = Abfragen.HoleDatensaetze(serverParameter, sqlStatement, parameter, CommandType.Text,
                datensatz => _AktualisiereDatenobjektAus(datensatz, ErzeugeDatenObjektAus(datensatz)));
            return new ObservableCollection<T>(datensaetze);
        }

        /// <summary>
        /// Finds the column by name, ignoring case, and converts it to TWert; a missing column and
        /// a DB null both give default(TWert), such as 0 for int or null for int?.
        /// </summary>
        protected TWert _ErmittleWert<TWert>(IDataRecord datensatz, string spalte)
        {
            for (var index = 0; index < datensatz.FieldCount; index++)
            {
                if (!string.Equals(datensatz.GetName(index), spalte, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (datensatz.IsDBNull(index))
                {
                    return default(TWert);
                }

                var wert = datensatz.GetValue(index);
                // Nullable targets convert to their underlying type. For int?, a decimal 3 from
                // the reader becomes int 3 through Convert.ChangeType and is then unboxed as int?.
                // Enums are built from the raw number with Enum.ToObject.
                var zielTyp = Nullable.GetUnderlyingType(typeof(TWert)) ?? typeof(TWert);
                if (zielTyp.IsInstanceOfType(wert))
                {
                    return (TWert)wert;
                }

                // Convert.ChangeType uses the invariant culture, so a string such as "1.5"
                // converts the same way on every server locale.
                return (TWert)(zielTyp.IsEnum ? Enum.ToObject(zielTyp, wert) : Convert.ChangeType(wert, zielTyp, CultureInfo.InvariantCulture));
            }

            return default(TWert);
        }

        #endregion
    }
}

/*
 * Mapper contract for T: bind to a database access, read all or filtered rows for a
 * ServerParameter, and save one or many elements, with errors reported through FehlerObjekt and
 * AktuelleFehlermeldungen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IDatenMapper<T>
    {
        FehlerObjekt AktuelleFehlermeldungen { get; }

        void InitialisiereMapper(IDbZugriff dbZugriff);

        ObservableCollection<T> HoleAlle(ServerParameter serverParameter);

        ObservableCollection<T> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);

        FehlerObjekt Speichere(ServerParameter serverParameter, T element);

        FehlerObjekt SpeichereListe(ServerParameter serverParameter, IList<T> elemente);
    }
}

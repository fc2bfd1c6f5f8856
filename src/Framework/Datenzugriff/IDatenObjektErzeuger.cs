/*
 * Lets a caller set the query helper and build T from one row.
 */
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public interface IDatenObjektErzeuger<T>
    {
        void SetAbfrage(Abfragen abfragen);

        T ErzeugeDatenObjektAus(IDataRecord datensatz);
    }
}

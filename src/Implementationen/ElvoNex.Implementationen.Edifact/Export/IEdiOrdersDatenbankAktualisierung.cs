/*
 * Returned by the FTP and email transfer steps; AktualisiereDatenbank performs the database
 * update.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public interface IEdiOrdersDatenbankAktualisierung
    {
        FehlerObjekt AktualisiereDatenbank();
    }
}

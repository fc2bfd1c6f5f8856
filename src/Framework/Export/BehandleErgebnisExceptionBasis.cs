/*
 * Turns an exception into a failed Ergebnis for derived classes.
 */
using System;
using ElvoNex;
using GlobaleDefinitionen;

namespace Implementationen
{
    public abstract class BehandleErgebnisExceptionBasis
    {
        protected Ergebnis _BehandleException(ServerParameter serverParameter, Exception exception)
        {
            // An ErgebnisException already carries its Fehler and is returned unlogged; any other
            // exception is logged under the user id (empty when serverParameter is null) and the
            // derived runtime type name.
            var ergebnisException = exception as ErgebnisException;
            if (ergebnisException != null)
            {
                return Ergebnis.Fehlschlag(ergebnisException.Fehler);
            }

            LogSchreiber.SchreibeException(exception, serverParameter?.UserId ?? string.Empty, GetType().Name);
            return Ergebnis.Fehlschlag(exception.Message);
        }
    }
}

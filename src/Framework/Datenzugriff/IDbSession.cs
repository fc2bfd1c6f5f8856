/*
 * Session contract: a plain database access, or an action run inside one transaction.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IDbSession
    {
        IDbZugriff ErzeugeDbZugriff();

        FehlerObjekt FuehreInTransaktionAus(Func<IDbZugriff, FehlerObjekt> aktion);
    }
}

/*
 * Service contract for Mkto records: fetch one by key, with or without its decrypted password, or
 * fetch all those matching a mail retrieval format with decrypted passwords.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IMktoService : IImplementation<Mkto>
    {
        Mkto HoleEmailKontodatenFuer(ServerParameter parameter, int keyMkto);

        Mkto HoleEmailKontodatenMitEntschluesseltemKennwortFuer(ServerParameter parameter, int keyMkto);

        IList<Mkto> HoleAlleMailkontenFuerMailAbrufMitEntschluesseltemPasswort(ServerParameter parameter, string mailAbrufFormat);
    }
}

/*
 * Mapper contract for Mkto that adds fetching one entry by its key and fetching all entries of one
 * Mandant that share a mail retrieval format.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IMktoMapper : IDatenMapper<Mkto>
    {
        Mkto HoleEinen(ServerParameter parameter, int keyMkto);

        IList<Mkto> HoleAlleFuerMailAbruf(ServerParameter parameter, string mailAbrufFormat);
    }
}

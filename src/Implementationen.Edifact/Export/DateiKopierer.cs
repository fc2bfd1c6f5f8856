/*
 * Moves a file to a target path and creates the target's parent directory first, so the source
 * file is gone afterwards. A missing source is skipped and yields an empty result. Exceptions are
 * logged as two entries and returned as messages.
 */
using System;
using System.IO;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{

    /// <summary>
    /// Kopierer für Export von ORDS, ORDX, DESX, EDI
    /// </summary>
    public class DateiKopierer : IDateiKopierer
    {
        readonly IPfadErsteller _PfadErsteller = new PfadErsteller();

        public FehlerObjekt Kopiere(string quelle, string ziel)
        {
            var result = new FehlerObjekt();
            try
            {
                if (File.Exists(quelle))
                    _VerschiebeDatei(quelle, ziel);
            }
            catch (Exception ex)
            {
                ElvoNex.LogSchreiber.SchreibeLogEintrag(LogLevel.Error, string.Format("Kopiere {0} nach {1}", quelle, ziel), "", "IPOS", null);
                ElvoNex.LogSchreiber.SchreibeException(LogLevel.Error, ex, "", "IPOS");
                result.Add(ex.Message);
            }
            return result;
        }

        void _VerschiebeDatei(string quelle, string ziel)
        {
            _PruefePfad(ziel);
            // File.Move throws when the target file already exists, and that error ends up in the
            // returned result.
            File.Move(quelle, ziel);
        }

        void _PruefePfad(string ziel)
        {
            var verzeichnis = Directory.GetParent(ziel);
            _PfadErsteller.ErstellePfadWennErNichtExistiert(verzeichnis.FullName);
        }
    }
}

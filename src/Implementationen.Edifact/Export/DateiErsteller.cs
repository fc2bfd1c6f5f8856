/*
 * Writes text content to a file and creates the target directory first when needed. Failures are
 * logged and returned as messages in a FehlerObjekt rather than thrown, so callers must check the
 * result.
 */
using System;
using System.Text;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    /// <inheritdoc />
    /// <summary>
    ///     Generische Klasse, die Dateien erzeugt.
    /// </summary>
    public class DateiErsteller : IDateiErsteller
    {
        readonly IDateiBasisOperationen _DateiBasisOperationen;
        readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;
        readonly IPfadErsteller _PfadErsteller;

        public DateiErsteller()
            : this(new DateiBasisOperationen(), new VerzeichnisBasisOperationen(), new PfadErsteller())
        {
        }

        public DateiErsteller(IDateiBasisOperationen dateiBasisOperationen,
                              IVerzeichnisBasisOperationen verzeichnisBasisOperationen,
                              IPfadErsteller pfadErsteller)
        {
            _DateiBasisOperationen = dateiBasisOperationen;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
            _PfadErsteller = pfadErsteller;
        }

        public FehlerObjekt ErstelleDatei(string pfad, string dateiName, string inhalt, Encoding encoding = null)
        {
            var result = new FehlerObjekt();

            try
            {
                // The directory is created first because writing into a missing directory would
                // fail.
                _PfadErsteller.ErstellePfadWennErNichtExistiert(pfad);
                var path = _VerzeichnisBasisOperationen.Combine(pfad, dateiName);
                // Without an explicit encoding the file is written as UTF-8; the e-mail order path
                // passes Encoding.Default instead.
                _DateiBasisOperationen.SchreibeStringInDatei(path, inhalt, encoding ?? Encoding.UTF8);
            }
            catch (Exception ex)
            {
                // The log entry names both file and directory, while the returned result holds
                // only the exception message.
                ElvoNex.LogSchreiber.SchreibeLogEintrag(LogLevel.Error, string.Format("Erstelle {0} in {1}", dateiName, pfad), "", "DateiErsteller", ex);
                result.Add(ex.Message);
            }

            return result;
        }
    }
}

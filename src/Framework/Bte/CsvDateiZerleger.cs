/*
 * Parses a delimited text file into a list of T with a FileHelpers engine, one line at a time.
 * Zerlege opens the file through IDateiBasisOperationen and keeps the reader and a fresh result
 * list in fields. It then runs the overridable loop until Peek reports the end, and the using
 * block closes the reader afterwards. Because reader and list live in fields, one instance must
 * not parse two files at the same time.
 */
using System.Collections.Generic;
using System.IO;
using FileHelpers;

namespace Implementationen
{
    public class CsvDateiZerleger<T> : ICsvDateiZerleger<T>
        where T : class
    {
        private readonly IDateiBasisOperationen _DateiBasisOperationen;
        private readonly FileHelperEngine<T> _Engine;
        private TextReader _Leser;
        private List<T> _Abbildungen;

        public CsvDateiZerleger() : this(new DateiBasisOperationen())
        {
        }

        public CsvDateiZerleger(IDateiBasisOperationen dateiBasisOperationen)
        {
            _DateiBasisOperationen = dateiBasisOperationen;
            _Engine = new FileHelperEngine<T>();
        }

        public List<T> Zerlege(string dateiname)
        {
            _Abbildungen = new List<T>();
            using (_Leser = _DateiBasisOperationen.LeseDatei(dateiname))
            {
                _LiesDieDatei();
            }
            return _Abbildungen;
        }

        protected virtual void _LiesDieDatei()
        {
            while (_DatenVorhanden())
            {
                var zeile = _LiesDieNaechsteZeile();
                // Blank lines are skipped, and _LiesDieNaechsteZeile turns a null read into an
                // empty string so it is skipped here too.
                if (string.IsNullOrEmpty(zeile))
                {
                    continue;
                }

                var abbildungen = _UebernehmeZeileInAbbildung(zeile);
                // An override may return null to drop a line without adding records.
                if (abbildungen == null)
                {
                    continue;
                }

                foreach (T abbildung in abbildungen)
                {
                    _Abbildungen.Add(abbildung);
                }
            }
        }

        protected virtual string _LiesDieNaechsteZeile()
        {
            return _Leser.ReadLine() ?? string.Empty;
        }

        protected virtual bool _DatenVorhanden()
        {
            return _Leser.Peek() >= 0;
        }

        protected virtual object[] _UebernehmeZeileInAbbildung(string zeile)
        {
            // Each line is handed to the engine as a separate string, so the engine only ever sees
            // one line of text per call.
            return _Engine.ReadString(zeile);
        }
    }
}

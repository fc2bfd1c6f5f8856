/*
 * Turns a sequence of parsed Fun despatch-advice segments into DespatchAdvice objects and saves
 * them. Segments are handled in order while the instance keeps the latest ENV, HDR, PAC and LIN
 * segment as state. Each HDR starts a new advice whose header is built from the current ENV, each
 * LIN adds a position using the current PAC, and each CNT checks the totals of the current advice.
 * Only after all segments are handled are the advices saved, with their positions numbered, and
 * any collected save errors logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.Fun;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class FunDesAdvSegmentVerarbeiter : IFunVerarbeiter
    {
        #region Felder

        private readonly IDesAdvService _DesAdvService;
        private readonly IDadkErzeuger _DadkErzeuger;
        private readonly IDadpErzeuger _DadpErzeuger;

        /// <summary>
        /// The advice that following LIN and CNT segments attach to; _DesAdvListe collects every
        /// advice created during one call.
        /// </summary>
        private DespatchAdvice _DesAdv;
        private IList<DespatchAdvice> _DesAdvListe;

        private ServerParameter _ServerParameter;
        private string _Dateiname;
        private EnvSegment _EnvSegment;
        private HdrSegment _HdrSegment;
        private PacSegment _PacSegment;
        private LinSegment _LinSegment;

        #endregion

        #region Konstruktoren

        public FunDesAdvSegmentVerarbeiter()
            : this(new DesAdvImplementation(), new DadkErzeuger(), new DadpErzeuger())
        {
        }

        public FunDesAdvSegmentVerarbeiter(IDesAdvService desAdvService, IDadkErzeuger dadkErzeuger, IDadpErzeuger dadpErzeuger)
        {
            _DesAdvService = desAdvService;
            _DadkErzeuger = dadkErzeuger;
            _DadpErzeuger = dadpErzeuger;
        }

        #endregion

        #region IFunVerarbeiter Members

        /// <summary>
        /// Parameters are stored before the empty check, so a null or empty array returns without
        /// saving or logging but still replaces them.
        /// </summary>
        public void Verarbeite(ServerParameter parameter, object[] segmente, string dateiname)
        {
            _ServerParameter = parameter;
            _Dateiname = dateiname;

            if (segmente == null || !segmente.Any())
            {
                return;
            }

            _Verarbeite(segmente);
        }

        #endregion

        #region Methoden

        private void _Verarbeite(IEnumerable<object> segmente)
        {
            // A fresh list per call, so advices from an earlier file are not saved again.
            _DesAdvListe = new List<DespatchAdvice>();

            foreach (var segment in segmente)
            {
                _VerarbeiteSegment((ISegment) segment);
            }

            _SpeichereLieferscheine();
        }

        private void _VerarbeiteSegment(ISegment segment)
        {
            var segmentId = segment.ErmittleId();

            switch (segmentId)
            {
                case SegmentId.Env:
                    _VerarbeiteEnvSegment(segment as EnvSegment);
                    break;

                case SegmentId.Hdr:
                    _VerarbeiteHdrSegment(segment as HdrSegment);
                    break;

                case SegmentId.Pac:
                    _VerarbeitePacSegment(segment as PacSegment);
                    break;

                case SegmentId.Lin:
                    _VerarbeiteLinSegment(segment as LinSegment);
                    break;

                case SegmentId.Cnt:
                    _VerarbeiteCntSegment(segment as CntSegment);
                    break;

                default:
                    // Any other segment id throws before the save loop runs, so nothing from this
                    // file is saved.
                    throw new Exception("Unbekanntes Segment");
            }
        }

        private void _VerarbeiteEnvSegment(EnvSegment envSegment)
        {
            _EnvSegment = envSegment;
        }

        private void _VerarbeiteHdrSegment(HdrSegment hdrSegment)
        {
            _HdrSegment = hdrSegment;
            // The header is built from the ENV segment seen last, so an ENV must come before the
            // HDR.
            _ErzeugeNeuenDesAdv();
        }

        private void _ErzeugeNeuenDesAdv()
        {
            _DesAdv = new DespatchAdvice
            {
                Kopf = _DadkErzeuger.Erzeuge(_ServerParameter, _EnvSegment, _HdrSegment, _Dateiname),
                Positionen = new List<Dadp>()
            };

            _DesAdvListe.Add(_DesAdv);
        }

        private void _VerarbeitePacSegment(PacSegment pacSegment)
        {
            _PacSegment = pacSegment;
        }

        private void _VerarbeiteLinSegment(LinSegment linSegment)
        {
            _LinSegment = linSegment;
            // The position uses the PAC segment seen last, so every line after a PAC shares its
            // package number until the next PAC. An HDR must come first, because the position is
            // added to the current advice.
            _DesAdv.Positionen.Add(_DadpErzeuger.Erzeuge(_ServerParameter, _LinSegment, _PacSegment, _HdrSegment));
        }

        private void _VerarbeiteCntSegment(CntSegment cntSegment)
        {
            if (cntSegment == null)
            {
                throw new ArgumentNullException("cntSegment");
            }

            // Example: positions with quantities 3 and 5 pass only when TotalLineQuantity is 8 and
            // TotalLineNumber is 2. A mismatch throws, and since saving follows the loop, no
            // advice from the file is saved.
            if (_DesAdv.Positionen.Sum(x => x.dadp_menge) != cntSegment.TotalLineQuantity)
            {
                throw new InvalidDataException("cntSegment TotalLineQuantity != DesAdv Positionen Menge");
            }

            if (_DesAdv.Positionen.Count != cntSegment.TotalLineNumber)
            {
                throw new InvalidDataException("cntSegment TotalLineNumber != DesAdv Positionen Count");
            }
        }

        private void _SpeichereLieferscheine()
        {
            // Errors from every advice are collected, so a failed save does not stop the others,
            // and all of them are logged together as one error entry.
            var gesammtFehlerObjekt = new FehlerObjekt();

            foreach (var desAdv in _DesAdvListe)
            {
                gesammtFehlerObjekt.AddRange(_Speichere(desAdv));
            }

            if (gesammtFehlerObjekt.HatFehler())
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Fehler, gesammtFehlerObjekt.ToString(), _ServerParameter.UserId, "FunVerarbeiter", null);
            }
        }

        private FehlerObjekt _Speichere(DespatchAdvice desAdv)
        {
            // Keys restart at 1 for each advice, so its positions are numbered 1, 2, 3… in the
            // order their LIN segments arrived.
            int nextKey = 1;
            
            foreach (Dadp dadp in desAdv.Positionen)
            {
                dadp.dadp_key_dadp = nextKey++;
            }

            return _DesAdvService.Speichere(_ServerParameter, desAdv);
        }

        #endregion
    }
}

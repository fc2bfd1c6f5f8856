/*
 * Shared base for EDIFACT message converters. It keeps the current segment, a segment counter, a
 * position counter, a saved flag, an error object and a property bag that converters share.
 * Subclasses call its helpers in order: check and store inputs, count the segment, and on an end
 * segment check the count and save. Saving goes through the abstract _SpeichereNachricht.
 * Afterwards the NachrichtVerarbeitet event reports success and the errors.
 */
using System;
using System.Collections.Generic;
using ElvoNex;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public abstract class EdifactWandler : IEdifactWandler, IEdifactDaten
    {
        internal FehlerObjekt _FehlerObjekt;
        protected Segment _Segment;
        internal int _AktuellesSegment;

        /// <summary>
        /// Flag wird bei einer neuen Nachricht wieder auf false gesetzt
        /// </summary>
        protected bool _DatenWurdenGespeichert;

        protected abstract FehlerObjekt _SpeichereNachricht();

        protected int _AktuellePosition;
        public abstract void WandleKopf(ServerParameter serverParameter, IList<Segment> segmente);
        public abstract void Wandle(ServerParameter serverParameter, Segment segment);
        public bool IstSabu { get; set; }


        public ServerParameter ServerParameter { get; set; }
        public string Dateiname { get; set; }
        public bool KopfWirdGewandelt { get; set; }

        public string Tabellenfeld { get; set; }
        public string Waehrung { get; set; }
        public decimal? MwStProzent { get; set; }
        /// <summary>
        /// Compared only when the segment is UNT, against _AktuellesSegment.
        /// </summary>
        public int AnzahlSegmente { get; set; }
        public Dictionary<string, object> Eigenschaften { get; set; }
        public event EdifactNachrichtVerarbeitet NachrichtVerarbeitet;

        protected EdifactWandler()
        {
            Eigenschaften = new Dictionary<string, object>();
        }

        protected virtual void _KontrolliereDieAnzahlDerSegmente()
        {
            if (_Segment.Typ != SegmentTyp.UNT) { return;}

            // UNA and UNB are never counted, and the UNT is counted before this check. For
            // example, UNB, UNH, BGM, UNT gives a count of 3.
            if (_AktuellesSegment == AnzahlSegmente) { return;}

            var text = $"Anzahl der Segmente ist fehlerhaft. (gemeldet {AnzahlSegmente}, gezählt {_AktuellesSegment})";
           _FehlerObjekt.Add(text);
        }


        protected bool _IstEsDasEndeDerNachricht()
        {
            return (_Segment.Typ == SegmentTyp.UNT) || (_Segment.Typ == SegmentTyp.UNZ);
        }

        /// <summary>
        /// Saves at most once until the flag is reset. A second end segment, such as UNZ after UNT,
        /// adds a message instead of saving and still raises the event.
        /// </summary>
        protected virtual void _SpeichereNachrichtUndMeldeVerarbeitungsstatus()
        {
            if (_DatenWurdenGespeichert)
            {
                _FehlerObjekt.Add("Nachricht wurde bereits gespeichert. Erneutes Speichern wurde unterbunden.");
            }
            else
            {
                _FehlerObjekt.AddRange(_SpeichereNachricht());
                _DatenWurdenGespeichert = true;
            }

            _MeldeNachrichtVerarbeitet(this, new EdifactNachrichtVerarbeitetArgs
            {
                Erfolgreich = !_FehlerObjekt.HatFehler(),
                Fehler = _FehlerObjekt
            });
        }

        protected void _MeldeNachrichtVerarbeitet(object sender, EdifactNachrichtVerarbeitetArgs edifactNachrichtVerarbeitetArgs)
        {
            NachrichtVerarbeitet?.Invoke(sender, edifactNachrichtVerarbeitetArgs);
        }

        protected bool _IstEsEineNeuePosition()
        {
            return _Segment.Typ == SegmentTyp.LIN;
        }

        protected void _SetzeSegmentZaehlerHoch()
        {
            if (_Segment.Typ == SegmentTyp.UNA || _Segment.Typ == SegmentTyp.UNB)
            {
                return;
            }

            _AktuellesSegment++;
        }

        /// <summary>
        /// Only called from WandleKopf in the shown code, so calling Wandle alone keeps counting
        /// across messages.
        /// </summary>
        protected void _SetzeZaehlerUndFlagsZurueck()
        {
            _AktuellePosition = 0;
            _AktuellesSegment = 0;
            _DatenWurdenGespeichert = false;
        }

        protected void _PruefeUndSpeichereServerParameterUndSegment(ServerParameter serverParameter, Segment segment)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException(nameof(serverParameter));
            }

            if (segment == null)
            {
                throw new ArgumentNullException(nameof(segment));
            }

            ServerParameter = serverParameter;
            _Segment = segment;
        }

        protected void _PruefeUndSpeichereServerParameterUndSegmentListe(ServerParameter serverParameter, IList<Segment> segmente)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException(nameof(serverParameter));
            }

            if (segmente == null)
            {
                throw new ArgumentNullException(nameof(segmente));
            }

            // Only the parameters are kept; the list is not stored.
            ServerParameter = serverParameter;
        }

        protected void _LeseSegementeAus(IEnumerable<Segment> segmente)
        {
            // KopfWirdGewandelt is true only while the list is being fed through Wandle.
            KopfWirdGewandelt = true;

            foreach (var segment in segmente)
            {
                Wandle(ServerParameter, segment);
            }

            KopfWirdGewandelt = false;
        }
    }
}

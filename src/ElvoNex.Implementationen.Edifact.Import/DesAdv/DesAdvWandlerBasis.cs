/*
 * Turns a stream of EDIFACT segments into a DespatchAdvice made of a header and positions, then
 * stores it through IDesAdvService. For each segment, Wandle stores the segment, counts it, and
 * gets a converter from the factory. A LIN segment first opens a new position. The converter then
 * fills the header and the last position. UNT or UNZ triggers the segment-count check and the
 * save. WandleKopf resets counters, creates a new message and feeds a whole segment list through
 * Wandle.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public abstract class DesAdvWandlerBasis : EdifactWandler
    {
        public DespatchAdvice DespatchAdvice { get; private set; }

        private readonly ISegmentWandlerFabrik<Dadk, Dadp> _SegmentWandlerFabrik;
        private readonly IDesAdvService _Service;
        private ISegmentWandlerBasis<Dadk, Dadp> _Wandler;

        /// <summary>
        /// Internal and replaceable. By default it builds a header marked NeuEinzufuegen with file
        /// name, mandant, editor and the current time, plus an empty position list.
        /// </summary>
        internal Func<string, ServerParameter, DespatchAdvice> _ErzeugeNeuenDesAdv = (dateiname, serverParameter) => _ErzeugeDesAdv(dateiname, serverParameter);

        protected DesAdvWandlerBasis(
            ISegmentWandlerFabrik<Dadk, Dadp> segmentWandlerFabrik,
            IDesAdvService service)
        {
            _ErzeugeFehlerObjekt();

            _SegmentWandlerFabrik = segmentWandlerFabrik;
            _Service = service;
        }

        protected string _Format = "XXX";
        
        private void _ErzeugeFehlerObjekt()
        {
            _FehlerObjekt = new FehlerObjekt();
        }

        /// <summary>
        /// The message is created before the segments are read. If the list contains UNT, the save
        /// happens inside this call.
        /// </summary>
        public override void WandleKopf(ServerParameter serverParameter, IList<Segment> segmente)
        {
            _PruefeUndSpeichereServerParameterUndSegmentListe(serverParameter, segmente);
            _SetzeZaehlerUndFlagsZurueck();

            DespatchAdvice = _ErzeugeNeuenDesAdv(Dateiname, ServerParameter);

            _LeseSegementeAus(segmente);
        }

        public override void Wandle(ServerParameter serverParameter, Segment segment)
        {
            _PruefeUndSpeichereServerParameterUndSegment(serverParameter, segment);
            _SetzeSegmentZaehlerHoch();
            _ErzeugeDenPassendenWandler();

            // The position is added before the LIN segment is converted, so the LIN converter
            // receives the new position as the last position.
            if (_IstEsEineNeuePosition())
            {
                _LegeNeuePositionAn();
            }

            _WandleDasAktuelleSegment();

            if (_IstEsDasEndeDerNachricht())
            {
                _KontrolliereDieAnzahlDerSegmente();
                _SpeichereNachrichtUndMeldeVerarbeitungsstatus();
            }
        }


        private static DespatchAdvice _ErzeugeDesAdv(string dateiname, ServerParameter serverParameter)
        {
            return new DespatchAdvice
            {
                Kopf = new Dadk
                {
                    Status = ElementStatus.NeuEinzufuegen,
                    dadk_dateiname = dateiname,
                    dadk_mandant = serverParameter.Mandant,
                    dadk_editor = (byte) serverParameter.Editor,
                    dadk_editdat = DatumsBereitsteller.Jetzt()
                },
                Positionen = new List<Dadp>()
            };
        }

        /// <summary>
        /// A factory exception becomes an error entry with the segment type, and _Wandler is null,
        /// so that segment is skipped.
        /// </summary>
        private void _ErzeugeDenPassendenWandler()
        {
            try
            {
                _Wandler = _SegmentWandlerFabrik.Erzeuge(ServerParameter, _Segment);
            }
            catch (Exception e)
            {
                _Wandler = null;
                _FehlerObjekt.Add(e.Message + " " + _Segment.Typ);
            }
        }

        private void _LegeNeuePositionAn()
        {
            DespatchAdvice.Positionen.Add(new Dadp
            {
                dadp_mandant = ServerParameter.Mandant,
                dadp_key_dadp = ++_AktuellePosition,
                Status = ElementStatus.NeuEinzufuegen,
                dadp_editor = ServerParameter.Editor,
                dadp_editdat = DatumsBereitsteller.Jetzt(),
                dadp_paketnummer = _ErmittlePaketnummer(),
                dadp_lieferscheinnummer = DespatchAdvice.Kopf.dadk_lieferscheinnummer,
                dadp_referenznummer = DespatchAdvice.Kopf.dadk_referenznummer,
            });
        }

        private string _ErmittlePaketnummer()
        {
            // Read from the shared property bag. It is empty when the key is absent, and the cast
            // throws if the value is not a string.
            return Eigenschaften.ContainsKey("Paketnummer") ? (string)Eigenschaften["Paketnummer"] : string.Empty;
        }

        private void _WandleDasAktuelleSegment()
        {
            // Creates the message on first use when Wandle is called without WandleKopf.
            if (DespatchAdvice == null)
            {
                DespatchAdvice = _ErzeugeNeuenDesAdv(Dateiname, ServerParameter);
            }

            if(DespatchAdvice != null && _Wandler != null)
            {
                // The converter gets the segment, the header, the last position (null before any
                // LIN) and this object as shared data, and its errors are added to the ones
                // collected so far.
                _FehlerObjekt.AddRange(
                    _Wandler.Wandle(
                        _Segment,
                        DespatchAdvice.Kopf,
                        DespatchAdvice.Positionen.Count > 0 ? DespatchAdvice.Positionen[DespatchAdvice.Positionen.Count - 1] : null,
                        this));
            }
        }

        protected override FehlerObjekt _SpeichereNachricht()
        {
            return _Service.Speichere(
                ServerParameter,
                DespatchAdvice);
        }
    }
}

/*
 * Builds one OrdRsp, a head with positions, from EDIFACT segments and saves it. WandleKopf must
 * run first: it keeps the server parameter and segments, resets counters and creates the head.
 * Each later Wandle call takes one segment, gets a converter from the factory, opens a new Ordp
 * where a position starts and hands the segment to that converter. At message end the segment
 * count is checked and the whole OrdRsp is saved through IOrdRspService.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public abstract class OrdRspWandlerBasis : EdifactWandler
    {
        public OrdRsp OrdRsp { get; private set; }

        private readonly ISegmentWandlerFabrik<Ordk, Ordp> _SegmentWandlerFabrik;
        private readonly IOrdRspService _Service;
        private ISegmentWandlerBasis<Ordk, Ordp> _Wandler;

        /// <summary>
        /// Subclass constructors overwrite this, and ECC does. It is read only when WandleKopf
        /// builds the head, so the subclass value is already in place by then.
        /// </summary>
        protected string _Format = "XXX";

        protected OrdRspWandlerBasis(
            ISegmentWandlerFabrik<Ordk, Ordp> segmentWandlerFabrik,
            IOrdRspService service)
        {
            _FehlerObjekt = new FehlerObjekt();

            _SegmentWandlerFabrik = segmentWandlerFabrik;
            _Service = service;
        }

        public override void WandleKopf(ServerParameter serverParameter, IList<Segment> segmente)
        {
            _PruefeUndSpeichereServerParameterUndSegmentListe(serverParameter, segmente);
            _SetzeZaehlerUndFlagsZurueck();

            // The head is created only after the parameters are stored, because it reads
            // ServerParameter and Dateiname.
            OrdRsp = _ErzeugeOrdRsp();

            _LeseSegementeAus(segmente);
        }

        public override void Wandle(ServerParameter serverParameter, Segment segment)
        {
            _PruefeUndSpeichereServerParameterUndSegment(serverParameter, segment);
            _SetzeSegmentZaehlerHoch();
            _ErzeugeDenPassendenWandler();

            // The position is added before conversion, so the converter receives the new Ordp as
            // the newest position.
            if (_IstEsEineNeuePosition())
            {
                _LegeNeuePositionAn();
            }

            _WandleDasAktuelleSegment();

            // This check comes after conversion, so the last segment is already in the object
            // before the count check and the save.
            if (_IstEsDasEndeDerNachricht())
            {
                _KontrolliereDieAnzahlDerSegmente();
                _SpeichereNachrichtUndMeldeVerarbeitungsstatus();
            }
        }

        private OrdRsp _ErzeugeOrdRsp()
        {
            return new OrdRsp
            {
                Kopf = new Ordk
                {
                    Status = ElementStatus.Neu,
                    ordk_format = _Format,
                    ordk_dateiname = Dateiname,
                    ordk_mandant = ServerParameter.Mandant,
                    ordk_editor = ServerParameter.Editor,
                    ordk_anlagedatum = DatumsBereitsteller.Jetzt(),
                    ordk_editdat = DatumsBereitsteller.Jetzt()
                },
                Positionen = new List<Ordp>()
            };
        }

        private void _ErzeugeDenPassendenWandler()
        {
            try
            {
                _Wandler = _SegmentWandlerFabrik.Erzeuge(ServerParameter, _Segment);
            }
            catch (Exception e)
            {
                // Cleared so that the previous segment's converter is not reused; this segment is
                // skipped, and its type is recorded with the error message.
                _Wandler = null;
                _FehlerObjekt.Add(e.Message + " " + _Segment.Typ);
            }
        }

        private void _LegeNeuePositionAn()
        {
            // The key is the counter after the increment: with _AktuellePosition at 2, the new
            // position gets 3. Waehrung and MwStProzent are copied from this converter's current
            // values.
            OrdRsp.Positionen.Add(new Ordp
            {
                ordp_mandant = ServerParameter.Mandant,
                ordp_key_ordp = ++_AktuellePosition,
                Status = ElementStatus.Neu,
                ordp_editor = ServerParameter.Editor,
                ordp_editdat = DatumsBereitsteller.Jetzt(),
                ordp_ek_waer = Waehrung,
                ordp_mwst_proz = MwStProzent
            });
        }

        private void _WandleDasAktuelleSegment()
        {
            if (_Wandler != null)
            {
                // Passes the newest position, or null before the first one, as for head segments.
                // The converter's errors are added to _FehlerObjekt.
                _FehlerObjekt.AddRange(
                    _Wandler.Wandle(
                        _Segment,
                        OrdRsp.Kopf,
                        OrdRsp.Positionen.Count > 0 ? OrdRsp.Positionen[OrdRsp.Positionen.Count - 1] : null,
                        this));
            }
        }

        protected override FehlerObjekt _SpeichereNachricht()
        {
            return _Service.Speichere(ServerParameter, OrdRsp);
        }
    }
}

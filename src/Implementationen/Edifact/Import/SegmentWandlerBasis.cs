/*
 * Base for EDIFACT segment converters. Wandle checks the segment and the header object, stores all
 * arguments in protected fields and calls the subclass hook that reads the values. Any exception
 * from the hook is logged and returned as an error entry. The display-article members default to
 * "not a component" and an empty list.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public abstract class SegmentWandlerBasis<T1, T2> : ISegmentWandlerBasis<T1, T2>
    {
        /// <summary>
        /// Subclasses implement the actual reading here using the fields set by Wandle; the fields
        /// are valid only during that call.
        /// </summary>
        protected abstract void _LiesDieWerteAusDemSegment();
        protected Segment _Segment;
        protected T1 _Kopf;
        protected T2 _Position;
        protected SegmentPositionen _SegmentPositionen;
        protected IEdifactDaten _EdifactDaten;

        protected SegmentWandlerBasis()
        {
            _SegmentPositionen = new SegmentPositionen();
        }

        public FehlerObjekt Wandle(Segment segment, T1 kopf, T2 position, IEdifactDaten edifactDaten)
        {
            // Null segment or header throws instead of being reported as an error. Position and
            // EDIFACT data may be null.
            _PruefeParameter(segment, kopf);
            _SpeichereParameter(segment, kopf, position, edifactDaten);
            var fehler = new FehlerObjekt();
            try
            {
                _LiesDieWerteAusDemSegment();
            }
            catch (Exception ex)
            {
                // Logs the message together with the segment's string form under user id "-1".
                // Processing continues and the message becomes the returned error.
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, ex.Message + " " + _Segment, "-1", "IPOS");
                fehler.Add(ex.Message);
            }
            // Only the EDIFACT data reference is cleared; segment, header and position stay
            // referenced until the next call.
            _EdifactDaten = null;
            return fehler;
        }

        protected void _SpeichereParameter(Segment segment, T1 kopf, T2 position, IEdifactDaten edifactDaten)
        {
            _Segment = segment;
            _Kopf = kopf;
            _Position = position;
            _EdifactDaten = edifactDaten;
        }

        protected void _PruefeParameter(Segment segment, T1 kopf)
        {
            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }
            if (kopf == null)
            {
                throw new ArgumentNullException("kopf");
            }
        }

        public virtual bool IstEsEineDisplayartikelKomponente(Segment segment)
        {
            return false;
        }

        /// <summary>
        /// By default no display-article components are found, so callers receive a new empty list.
        /// </summary>
        public virtual IList<object> ErmittleDisplayartikelKomponente(Segment segment, IList<T2> position,
                                                                   IList<object> displayartikelListe,
                                                                   Dictionary<string, string> dictionary, byte mandant)
        {
            return new List<object>();
        }
    }

    /// <summary>
    /// Fixes the type parameters to the DesAdv header (Dadk) and position (Dadp) types for DesAdv
    /// converters.
    /// </summary>
    public abstract class DesAdvSegmentWandlerBasis : SegmentWandlerBasis<Dadk, Dadp>
    {
        protected DesAdvSegmentWandlerBasis()
        {
        }
    }
}

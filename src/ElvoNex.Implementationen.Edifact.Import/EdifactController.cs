/*
 * Collects incoming EDIFACT segments until a LIN or UNT segment arrives. It then has the factory
 * pick a converter from the collected segments, lets that converter convert the header from them,
 * and passes it the current segment. Later segments go straight to the converter until it raises
 * NachrichtVerarbeitet; the controller then drops the converter and keeps only UNB segments for
 * the next message. Initialisiere has to run before Verarbeite so that the server parameters and
 * file name are set.
 */
using System.Linq;
using System.Collections.Generic;

using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
	public class EdifactController : IEdifactController
	{
		public bool IstSabu { get; set; }
		
		public EdifactController() : this(new EdifactWandlerFabrik())
		{
		}

		public EdifactController(IEdifactWandlerFabrik wandlerFabrik)
		{
			_WandlerFabrik = wandlerFabrik;
		}

		public void Initialisiere(ServerParameter serverParameter, string dateiname)
		{
			_ServerParameter = serverParameter;
			_Dateiname = dateiname;
			_Segmente = new List<Segment>();
		}

		/// <summary>
		/// While a converter is active, even a UNZ segment goes to it; the end-of-file handling in
		/// _Verarbeite applies only when no converter exists.
		/// </summary>
		public void Verarbeite(string segmenttext)
		{
			_AktuellesSegment = _Segment(segmenttext);

			if (_Wandler == null)
			{
				_Verarbeite();
			}

			else
			{
				_Wandler.Wandle(_ServerParameter, _AktuellesSegment);
			}
		}

		private void _Verarbeite()
		{
			if (_SegmentIstDateiende())
			{
				_LeereSegmentliste();
			}
			else if (_MussWandlerErstelltWerden())
			{
				_ErstelleWandlerUndWandleSegment();
			}
			else
			{
				_Segmente.Add(_AktuellesSegment);
			}
		}

		private void _ErstelleWandlerUndWandleSegment()
		{
			_Wandler = _ErzeugeWandlerFuer();
			_Wandler.IstSabu = IstSabu;
			_Wandler.NachrichtVerarbeitet += _WerteVerarbeitungsStatusDerNachrichtAus;
			_Wandler.WandleKopf(_ServerParameter, _Segmente);
			_Wandler.Wandle(_ServerParameter, _AktuellesSegment);
		}

		private IEdifactWandler _ErzeugeWandlerFuer()
		{
			try
			{
				return _WandlerFabrik.ErzeugeFuer(_Segmente, _Dateiname);
			}

			catch (System.Exception Fehler)
			{
				// On failure only UNB segments are kept, so the next message can start over with
				// its interchange header; the original exception becomes the inner exception.
				_EntferneAlleSegmenteAusserUnbAusDerSegmentliste();
				throw new System.Data.DataException("Wandler konnte nicht erzeugt werden!", Fehler);
			}
		}

		protected void _WerteVerarbeitungsStatusDerNachrichtAus(object sender, EdifactNachrichtVerarbeitetArgs args)
		{
			// The handler is removed while _Wandler still points at the converter, because the
			// reset below sets that field to null.
			_Wandler.NachrichtVerarbeitet -= _WerteVerarbeitungsStatusDerNachrichtAus;
			_SetzeControllerZurueck();
			
			if (_EsIstEinFehlerAufgetreten(args))
			{
				// The exception is raised after the reset, so the controller is already ready for
				// the next message when the error reaches the caller.
				throw new System.Data.DataException("Fehler beim Speichern der Nachricht!", new System.Exception(args.Fehler.ToString()));
			}
		}

		private bool _EsIstEinFehlerAufgetreten(EdifactNachrichtVerarbeitetArgs args)
		{
			return args.Fehler.HatFehler();
		}

		private void _SetzeControllerZurueck()
		{
			// If the message ended while UNZ was being handled, nothing is kept; otherwise the UNB
			// segments stay for the following message of the same interchange.
			if (_AktuellesSegment.Typ == SegmentTyp.UNZ) 
			{
				_LeereSegmentliste();
			} 
			
			else
			{
				_EntferneAlleSegmenteAusserUnbAusDerSegmentliste();
			}

			_SetzeWandlerZurueck();
		}

		private void _SetzeWandlerZurueck()
		{
			_Wandler = null;
		}

		private void _EntferneAlleSegmenteAusserUnbAusDerSegmentliste()
		{
			_Segmente = _Segmente.Where(x => x.Typ == SegmentTyp.UNB).ToList();
		}

		private bool _MussWandlerErstelltWerden()
		{
			return _AktuellesSegment.Typ == SegmentTyp.LIN ||
			       _AktuellesSegment.Typ == SegmentTyp.UNT;
		}

		private bool _SegmentIstDateiende()
		{
			return _AktuellesSegment.Typ == SegmentTyp.UNZ;
		}

		private void _LeereSegmentliste()
		{
			_Segmente.Clear();
		}

		private ServerParameter _ServerParameter;
		private string _Dateiname;
		private readonly IEdifactWandlerFabrik _WandlerFabrik;
		private Segment _AktuellesSegment;
		protected IList<Segment> _Segmente = new List<Segment>();
		protected IEdifactWandler _Wandler = null;
		/// <summary>
		/// Segment creation sits in a protected delegate, so derived classes can replace how
		/// segment text is turned into a Segment.
		/// </summary>
		protected System.Func<string, Segment> _Segment = segmenttext => new Segment(segmenttext);
	}
}

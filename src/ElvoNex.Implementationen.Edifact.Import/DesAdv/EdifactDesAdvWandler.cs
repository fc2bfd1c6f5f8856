/*
 * Converts single segments of a DESADV message into fields of a header record (_Kopf) and a
 * position record (_Position). There is one converter class per segment type, and each overrides
 * _LiesDieWerteAusDemSegment from DesAdvSegmentWandlerBasis. Each converter reads its values with
 * _Segment.ErmittleWert at the group and element given in _SegmentPositionen, writes them to the
 * header or the position, and stores the name of the field it just filled in
 * _EdifactDaten.Tabellenfeld. DTM and RFF choose between header and position fields by the value
 * of _EdifactDaten.KopfWirdGewandelt when the segment is handled. Unknown codes are logged and
 * skipped in some converters and thrown as InvalidDataException in others.
 */
using System;
using System.IO;

using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
	# region BgmWandler

	public class BgmWandler : DesAdvSegmentWandlerBasis
	{
		/// <summary>
		/// BGM delivers a document code and a document number; the number is stored only when the
		/// code is "351".
		/// </summary>
		protected override void _LiesDieWerteAusDemSegment()
		{
			_Element = _Segment.ErmittleWert(_SegmentPositionen.BgmDokumentenCode.Gruppe, _SegmentPositionen.BgmDokumentenCode.Element);
			_Inhalt = _Segment.ErmittleWert(_SegmentPositionen.BgmDokumentenNummer.Gruppe, _SegmentPositionen.BgmDokumentenNummer.Element);
			
			_TrageInhaltEin();
		}
		
		private void _TrageInhaltEin()
		{
			// Code "9" is accepted without storing anything. Any other unknown code is logged as
			// an error under the user id from the server parameters, and no exception is raised,
			// so the import goes on.
			switch (_Element)
			{
				case "9":
					break;

				case "351":
					// RFF with "DQ" in header mode writes this same field, so whichever of the two
					// segments is handled later decides the value.
					_Kopf.dadk_lieferscheinnummer = _Inhalt;
					_EdifactDaten.Tabellenfeld = "dadk_lieferscheinnummer";
					break;

				default:
					InvalidDataException Fehler = new InvalidDataException("DokumentenCode im Bgm-Segment fehlerhaft : " + _Element + " Inhalt: " + _Inhalt);
					
					LogSchreiber.SchreibeException(LogLevel.Fehler, Fehler, _EdifactDaten.ServerParameter.UserId, "IPOS");
					break;
			}
		}

		private string _Element;
		private string _Inhalt;
	}

	# endregion
	# region CntWandler

	public class CntWandler : DesAdvSegmentWandlerBasis
	{
		/// <summary>
		/// The override is empty, so CNT segments are accepted but nothing from them is stored;
		/// CPS, IMD, MEA, PAC, PCI, PIA, UNA and UNZ are handled the same way below.
		/// </summary>
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
	# region CpsWandler

	public class CpsWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
	# region DtmWandler

	public class DtmWandler : DesAdvSegmentWandlerBasis
	{
		/// <summary>
		/// The steps depend on this order: the conversion reads _DatumsWert and _Format filled by
		/// the first step, and the entry step uses the _Datum produced by the second.
		/// </summary>
		protected override void _LiesDieWerteAusDemSegment()
		{
			_BestimmeDieWerteAusDemSegment();
			_KonvertiereDasDatum();
			_TrageDasDatumEin();
		}

		private void _BestimmeDieWerteAusDemSegment()
		{
			_DatumsFunktion = _Segment.ErmittleWert(_SegmentPositionen.DtmDatumsFunktion.Gruppe, _SegmentPositionen.DtmDatumsFunktion.Element);
			_DatumsWert = _Segment.ErmittleWert(_SegmentPositionen.DtmDatumsWert.Gruppe, _SegmentPositionen.DtmDatumsWert.Element);
			_DatumsFormat = _Segment.ErmittleWert(_SegmentPositionen.DtmDatumsFormat.Gruppe, _SegmentPositionen.DtmDatumsFormat.Element);

			// If the format text is not an integer, TryParse leaves _Format at 0, and the date is
			// still handed to the conversion with format 0.
			int.TryParse(_DatumsFormat, out _Format);
		}

		/// <summary>
		/// A value the conversion rejects does not stop the import. A warning naming the file from
		/// dadk_dateiname is written, and the current time is used as the date instead.
		/// </summary>
		private void _KonvertiereDasDatum()
		{
			try
			{
				_Datum = Datumskonvertierung.Konvertiere(_DatumsWert, _Format);
			}

			catch (Exception Fehler)
			{
				LogSchreiber.SchreibeLogEintrag(LogLevel.Warnung, Fehler.Message + " Datei: " + _Kopf.dadk_dateiname, "-1", "IPOS");
				_Datum = DateTime.Now;
			}
		}

		private void _TrageDasDatumEin()
		{
			// The same DTM code can land in different fields depending on whether the header or a
			// position is being converted at that moment.
			if (_EdifactDaten.KopfWirdGewandelt)
			{
				_TragDasDatumImKopfEin();
			}
			else
			{
				_TragDasDatumInDerPositionEin();
			}
		}

		private void _TragDasDatumInDerPositionEin()
		{
			// In a position only "X13" is stored, as dadp_nachlieferdatum, and "171" is skipped.
			// Any other code throws, unlike unknown codes in BGM, NAD and RFF, which are only
			// logged.
			switch (_DatumsFunktion)
			{
				case "171":
					// Erstelldatum der Bestelldaten
					break;

				case "X13":
					_Position.dadp_nachlieferdatum = _Datum;
					_EdifactDaten.Tabellenfeld = "dadp_nachlieferdatum";
					break;

				default:
					throw new InvalidDataException("DatumsArt im Dtm-Segment fehlerhaft : " + _DatumsFunktion);
			}
		}

		private void _TragDasDatumImKopfEin()
		{
			// In the header, "137" fills dadk_erstelldatum and "11" fills dadk_lieferdatum, "171"
			// is skipped, and other codes throw. The UNB converter also writes dadk_erstelldatum,
			// so the later of the two segments decides the value.
			switch (_DatumsFunktion)
			{
				case "171":
					break;

				case "137":
					_Kopf.dadk_erstelldatum = _Datum;
					_EdifactDaten.Tabellenfeld = "dadk_erstelldatum";
					break;

				case "11":
					_Kopf.dadk_lieferdatum = _Datum;
					_EdifactDaten.Tabellenfeld = "dadk_lieferdatum";
					break;

				default:
					throw new InvalidDataException("DatumsArt im Dtm-Segment fehlerhaft : " + _DatumsFunktion);
			}
		}

		private string _DatumsFunktion;
		private string _DatumsWert;
		private string _DatumsFormat;
		private int _Format;
		private DateTime _Datum;
	}

	# endregion
	# region GinWandler

	public class GinWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
			_LiesDieBenoetigtenWerteAusDemSegment();
			_TragePaketnummerEin();
		}

		private void _LiesDieBenoetigtenWerteAusDemSegment()
		{
			_Gin = _Segment.ErmittleWert(_SegmentPositionen.Gin.Gruppe, _SegmentPositionen.Gin.Element);
		}

		private void _TragePaketnummerEin()
		{
			// An empty or missing package number throws, and the message includes the segment's
			// string form.
			if (string.IsNullOrEmpty(_Gin))
			{
				throw new InvalidDataException("Paketnummer im Gin-Segment fehlerhaft : " + _Segment);
			}

			// The number goes into the shared Eigenschaften collection under "Paketnummer" rather
			// than onto _Position, while Tabellenfeld still names dadp_paketnummer.
			_EdifactDaten.Eigenschaften["Paketnummer"] = _Gin;
			_EdifactDaten.Tabellenfeld = "dadp_paketnummer";
		}

		private string _Gin;
	}

	# endregion
	# region ImdWandler

	public class ImdWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
	# region QvrWandler

	public class QvrWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
			_LiesDieBenoetigtenWerteAusDemSegment();
			_TrageMengeEin();
		}
			
		private void _LiesDieBenoetigtenWerteAusDemSegment()
		{
			_Typ = _Segment.ErmittleWert(_SegmentPositionen.QvrTyp.Gruppe, _SegmentPositionen.QvrTyp.Element);

			string Input = _Segment.ErmittleWert(_SegmentPositionen.QvrMenge.Gruppe, _SegmentPositionen.QvrMenge.Element);
			// If the quantity text does not parse, _Menge becomes 0 and no exception is raised, so
			// 0 is stored as the deviation.
			int.TryParse(Input, out _Menge);
		}

		private void _TrageMengeEin()
		{
			// The deviation is stored for every QVR segment. The type only drives
			// dadp_nachlieferung: "BP" sets it to true, "CP" sets it to false, and any other type
			// leaves the flag as it was.
			_Position.dadp_mengenabweichung = _Menge;
			_EdifactDaten.Tabellenfeld = "dadp_mengenabweichung";

			switch (_Typ)
			{
				case "BP":
					_Position.dadp_nachlieferung = true;
					break;

				case "CP":
					_Position.dadp_nachlieferung = false;
					break;
			}
		}

		private int _Menge;
		private string _Typ;
	}

	# endregion
	# region MeaWandler

	public class MeaWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
	# region LinWandler

	public class LinWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
			_LiesDieBenoetigtenWerteAusDemSegment();
			_TrageDieEanEin();
		}

		private void _LiesDieBenoetigtenWerteAusDemSegment()
		{
			_Ean = _Segment.ErmittleWert(_SegmentPositionen.LinEan.Gruppe, _SegmentPositionen.LinEan.Element);
		}

		private void _TrageDieEanEin()
		{
			// The check runs before the assignment, so an empty EAN throws and leaves dadp_ean
			// unchanged.
			_PruefeEan();
			_Position.dadp_ean = _Ean;
			_EdifactDaten.Tabellenfeld = "dadp_ean";
		}

		private void _PruefeEan()
		{
			if (string.IsNullOrEmpty(_Ean))
			{
				throw new InvalidDataException("Ean im Lin-Segment fehlerhaft : " + _Segment);
			}
			// An EAN shorter than 11 characters is only logged as a warning and is still stored;
			// for example, a 10-digit value passes with one log entry.
			if (_Ean.Length < 11)
			{
				LogSchreiber.SchreibeLogEintrag(LogLevel.Warnung, "Ean im Lin-Segment ist zu kurz: " + _Segment, "XXX", "DesAdvImport");
			}
		}

		private string _Ean;
	}

	# endregion
	# region NadWandler

	public class NadWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
			_LiesDieBenoetigtenWerteAusDemSegment();
			_SpeichereDieGln();
		}

		private void _LiesDieBenoetigtenWerteAusDemSegment()
		{
			_GlnTyp = _Segment.ErmittleWert(_SegmentPositionen.NadGlnTyp.Gruppe, _SegmentPositionen.NadGlnTyp.Element);
			_Gln = _Segment.ErmittleWert(_SegmentPositionen.NadGln.Gruppe, _SegmentPositionen.NadGln.Element);
		}

		private void _SpeichereDieGln()
		{
			// Each party qualifier maps to one GLN field of the header, whatever KopfWirdGewandelt
			// says. "AB" is accepted without storing anything, and unknown qualifiers are logged
			// as an error and skipped.
			switch (_GlnTyp)
			{
				case "SU": // Lieferanat
					_Kopf.dadk_gln_lieferant = _Gln;
					_EdifactDaten.Tabellenfeld = "dadk_gln_lieferant";
					break;

				case "BY": // Käufer
					_Kopf.dadk_gln_kaeufer = _Gln;
					_EdifactDaten.Tabellenfeld = "dadk_gln_kaeufer";
					break;

				case "MF":  // Hersteller
					_Kopf.dadk_gln_hersteller = _Gln;
					_EdifactDaten.Tabellenfeld = "dadk_gln_hersteller";
					break;

				case "DP": // Lieferungsempfänger
					_Kopf.dadk_gln_empfaenger = _Gln;
					_EdifactDaten.Tabellenfeld = "dadk_gln_empfaenger";
					break;

				case "IV": // Rechnungsempfänger
					_Kopf.dadk_gln_rechnungsempfaenger = _Gln;
					_EdifactDaten.Tabellenfeld = "dadk_gln_rechnungsempfaenger";
					break;

				case "CPE": // Zentralregulierer
					_Kopf.dadk_gln_zentralregulierer = _Gln;
					_EdifactDaten.Tabellenfeld = "dadk_gln_zentralregulierer";
					break;

				case "UC": // Ultimate Consignee (Filiale)
					_Kopf.dadk_gln_filiale = _Gln;
					_EdifactDaten.Tabellenfeld = "dadk_gln_filiale";
					break;

				case "AB": // Absender
					break;

				default:
					InvalidDataException Fehler = new InvalidDataException("GlnTyp im Nad-Segment fehlerhaft : " + _GlnTyp);
					
					LogSchreiber.SchreibeException(LogLevel.Fehler, Fehler, _EdifactDaten.ServerParameter.UserId, "IPOS");
					break;
			}
		}

		private string _GlnTyp;
		private string _Gln;
	}

	# endregion
	# region PacWandler

	public class PacWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
	# region PciWandler

	public class PciWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
	# region PiaWandler

	public class PiaWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
	# region QtyWandler

	public class QtyWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
			_LiesDieBenoetigtenWerteAusDemSegment();
			_TrageMengeEin();
		}

		private void _LiesDieBenoetigtenWerteAusDemSegment()
		{
			string Input = _Segment.ErmittleWert(_SegmentPositionen.QtyMenge.Gruppe, _SegmentPositionen.QtyMenge.Element);
			// Unlike QVR, a quantity that is not an integer throws here: "12" gives 12, while
			// "12.5" or an empty value raises the exception.
			if (!int.TryParse(Input, out _Menge))
			{
				throw new InvalidDataException("Menge im Qty-Segment fehlerhaft : " + Input);
			}
		}

		private void _TrageMengeEin()
		{
			// A negative quantity such as "-3" parses but throws here; zero is accepted and
			// stored.
			if (_Menge < 0)
			{
				throw new InvalidDataException("Menge im Qty-Segment fehlerhaft : " + _Menge);
			}

			_Position.dadp_menge = _Menge;
			_EdifactDaten.Tabellenfeld = "dadp_menge";
		}

		private int _Menge;
	}

	# endregion
	# region RffWandler

	public class RffWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
			_BestimmeDieWerteAusDemSegment();
			_SpeicherDieReferenz();
		}

		private void _BestimmeDieWerteAusDemSegment()
		{
			_ReferenzArt = _Segment.ErmittleWert(_SegmentPositionen.RffReferenzArt.Gruppe, _SegmentPositionen.RffReferenzArt.Element);
			_ReferenzWert = _Segment.ErmittleWert(_SegmentPositionen.RffReferenzWert.Gruppe, _SegmentPositionen.RffReferenzWert.Element);
		}

		private void _SpeicherDieReferenz()
		{
			// Header and position accept different reference types, so the same RFF segment can be
			// stored in one mode and only logged in the other.
			if (_EdifactDaten.KopfWirdGewandelt)
			{
				_TragDieReferenzImKopfEin();
			}
			else
			{
				_TragDieReferenzInDerPositionEin();
			}
		}

		private void _TragDieReferenzInDerPositionEin()
		{
			// In a position only "ON" and "VN" are stored; every other type, including the
			// header-only ones such as "DQ", is logged as an error and skipped.
			switch (_ReferenzArt)
			{
				case "ON": // Bestellnummer des Käufer
					_Position.dadp_auftragsnummer_kunde = _ReferenzWert;
					_EdifactDaten.Tabellenfeld = "dadp_auftragsnummer_kunde";
					break;

				case "VN":
					_Position.dadp_auftragsnummer_lieferant = _ReferenzWert;
					_EdifactDaten.Tabellenfeld = "dadp_auftragsnummer_lieferant";
					break;

				default:
					InvalidDataException Fehler = new InvalidDataException("ReferenzArt im Rff-Segment fehlerhaft : " + _ReferenzArt);
					LogSchreiber.SchreibeException(LogLevel.Fehler, Fehler, _EdifactDaten.ServerParameter.UserId, "IPOS");
					break;
			}
		}

		private void _TragDieReferenzImKopfEin()
		{
			// "IT" and "POR" are accepted without storing anything. Unknown types are logged and
			// skipped rather than thrown.
			switch (_ReferenzArt)
			{
				case "ON": // Bestellnummer des Käufers
					_Kopf.dadk_auftragsnummer_kunde = _ReferenzWert;
					_EdifactDaten.Tabellenfeld = "dadk_auftragsnummer_kunde";
					break;

				case "VN":
					_Kopf.dadk_auftragsnummer_lieferant = _ReferenzWert;
					_EdifactDaten.Tabellenfeld = "dadk_auftragsnummer_lieferant";
					break;

				case "DQ":
					_Kopf.dadk_lieferscheinnummer = _ReferenzWert;
					_EdifactDaten.Tabellenfeld = "dadk_lieferscheinnummer";
					break;

				case "SRN":
					_Kopf.dadk_referenznummer = _ReferenzWert;
					_EdifactDaten.Tabellenfeld = "dadk_referenznummer";
					break;

				case "CT":	// Vertragsnummer des Lieferanten
					_Kopf.dadk_vertragsnummer = _ReferenzWert;
					_EdifactDaten.Tabellenfeld = "dadk_vertragsnummer";
					break;

				case "IT": // Interne Referenz des Käufers...
					break;

				case "POR": // Bestellung des Käufer D96A
					break;

				default:
					InvalidDataException Fehler = new InvalidDataException("ReferenzArt im Rff-Segment fehlerhaft : " + _ReferenzArt);
					
					LogSchreiber.SchreibeException(LogLevel.Fehler, Fehler, _EdifactDaten.ServerParameter.UserId, "IPOS");
					break;
			}
		}

		/// <summary>
		/// These fields are protected, unlike the other converters' fields, so derived classes can
		/// read the parsed type and value.
		/// </summary>
		protected string _ReferenzArt;
		protected string _ReferenzWert;
	}

	# endregion
	# region UnaWandler

	public class UnaWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
	# region UnbWandler

	public class UnbWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
			_BestimmeDenErsteller();
			_BestimmeDenEmpfaenger();
			_BestimmeDasErstelldatum();
		}

		private void _BestimmeDenErsteller()
		{
			// The creator GLN is written without setting Tabellenfeld.
			_Kopf.dadk_gln_ersteller = _Segment.ErmittleWert(_SegmentPositionen.UnbErsteller.Gruppe, _SegmentPositionen.UnbErsteller.Element);
		}

		private void _BestimmeDenEmpfaenger()
		{
		}

		private void _BestimmeDasErstelldatum()
		{
			string Datum = _Segment.ErmittleWert(_SegmentPositionen.UnbErstellDatum.Gruppe, _SegmentPositionen.UnbErstellDatum.Element);
			string Zeit = _Segment.ErmittleWert(_SegmentPositionen.UnbErstellZeit.Gruppe, _SegmentPositionen.UnbErstellZeit.Element);

			// This uses the conversion overload that takes separate date and time strings. An
			// exception from it is not caught here, unlike in the DTM converter.
			_Kopf.dadk_erstelldatum = Datumskonvertierung.Konvertiere(Datum, Zeit);
			_EdifactDaten.Tabellenfeld = "dadk_erstelldatum";
		}
	}

	# endregion
	# region UnhWandler

	public class UnhWandler : DesAdvSegmentWandlerBasis
	{
		/// <summary>
		/// All three values go into the header, but only the last step sets Tabellenfeld, so after
		/// UNH it names dadk_version.
		/// </summary>
		protected override void _LiesDieWerteAusDemSegment()
		{
			_BestimmeDieNachrichtenId();
			_BestimmeDenNachrichtenTyp();
			_BestimmeDieVersion();
		}

		private void _BestimmeDieNachrichtenId()
		{
			_Kopf.dadk_nachrichtenid = _Segment.ErmittleWert(_SegmentPositionen.UnhNachrichtenId.Gruppe, _SegmentPositionen.UnhNachrichtenId.Element);
		}

		private void _BestimmeDenNachrichtenTyp()
		{
			_Kopf.dadk_nachrichtentyp = _Segment.ErmittleWert(_SegmentPositionen.UnhNachrichtentyp.Gruppe, _SegmentPositionen.UnhNachrichtentyp.Element);
		}

		private void _BestimmeDieVersion()
		{
			_Kopf.dadk_version = _Segment.ErmittleWert(_SegmentPositionen.UnhVersion.Gruppe, _SegmentPositionen.UnhVersion.Element);
			_EdifactDaten.Tabellenfeld = "dadk_version";
		}
	}

	# endregion
	# region UntWandler

	public class UntWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
			_LiesDieAnzahlDerSegmenteAusDemSegmentAus();
			_SpeichereDieAnzahlDerSegmenteInDerDesAdv();
		}

		private void _LiesDieAnzahlDerSegmenteAusDemSegmentAus()
		{
			string Input = _Segment.ErmittleWert(_SegmentPositionen.UntAnzahlSegmente.Gruppe, _SegmentPositionen.UntAnzahlSegmente.Element);
			// A non-numeric count leaves _AnzahlSegmente at 0, and 0 is then stored as the count.
			int.TryParse(Input, out _AnzahlSegmente);
		}

		private void _SpeichereDieAnzahlDerSegmenteInDerDesAdv()
		{
			// A negative count such as "-5" first sets AnzahlSegmente to -1 in the shared data and
			// then throws, so the invalid marker stays visible after the exception leaves this
			// method.
			if (_AnzahlSegmente < 0)
			{
				_EdifactDaten.AnzahlSegmente = -1;
				throw new InvalidDataException("SegmentAnzahl im Unt-Segment ist fehlerhaft : " + _AnzahlSegmente);
			}

			_EdifactDaten.AnzahlSegmente = _AnzahlSegmente;
		}

		private int _AnzahlSegmente;
	}

	# endregion
	# region UnzWandler

	public class UnzWandler : DesAdvSegmentWandlerBasis
	{
		protected override void _LiesDieWerteAusDemSegment()
		{
		}
	}

	# endregion
}

/*
 * Picks and creates the converter for one EDIFACT message from its collected segments. ErzeugeFuer
 * checks that UNB and UNH exist and reads the message type from UNH, refining it through the PGI
 * segment for PRICAT. It then chooses a group from the UNB receiver or, failing that, the UNB
 * creator, and maps group and type to a converter class or to a name resolved through
 * WebServiceFabrik. The segments and file name are held in fields that each call overwrites and
 * that the private helpers read.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using GlobaleDefinitionen.Fabriken;

namespace ElvoNex.Implementationen.Edifact.Import
{
	public class EdifactWandlerFabrik : IEdifactWandlerFabrik
	{
		public EdifactWandlerFabrik()
		{
			_Segmentpositionen = new SegmentPositionen();
		}

		public IEdifactWandler ErzeugeFuer(IList<Segment> segmente, string dateiname)
		{
			_PruefeSegmente(segmente);
			// A null file name becomes an empty string, so every converter receives a non-null
			// Dateiname.
			_Dateiname = (dateiname ?? string.Empty);
			_UnbSegment = segmente.First(x => x.Typ == SegmentTyp.UNB);
			_UnhSegment = segmente.First(x => x.Typ == SegmentTyp.UNH);
			// PGI is optional at this point and is only required when the type parses as PRICAT.
			_PgiSegment = segmente.FirstOrDefault(x => x.Typ == SegmentTyp.PGI);

			string Ersteller = _ErmittleErsteller();
			// The type is determined before the group, so an unknown type throws even for a
			// creator that would not be supported.
			Nachrichtentyp Nachrichtentyp = _ErmittleNachrichtentyp();

			// Receiver checks come before creator checks, so a message whose receiver matches one
			// of the two fixed receiver codes gets group "Fun" or "Ved" whatever its creator is.
			if(_IstFashionUnited())
			{
				return _ErmittleWandlerFuer("Fun", Nachrichtentyp);
			}

			if (_IstVedes())
			{
				return _ErmittleWandlerFuer("Ved", Nachrichtentyp);
			}

			if (Ersteller == "4043593000015")
			{
				return _ErmittleWandlerFuer("Dcc", Nachrichtentyp);
			}

			if (Ersteller == "4399901988415")
			{
				return _ErmittleWandlerFuer("Ecc", Nachrichtentyp);
			}

			throw new InvalidDataException("Ersteller wird nicht unterstützt: " + Ersteller);
		}

		/// <summary>
		/// Prüft die Gültigkeit der Segmente.
		/// </summary>
		/// <param name="segmente">Segmente.</param>
		private void _PruefeSegmente(IList<Segment> segmente)
		{
			if (segmente == null)
			{
				throw new ArgumentNullException("segmente");
			}

			if (!segmente.Any())
			{
				throw new ArgumentException("Segmentliste ist leer!");
			}

			if (segmente.All(x => x.Typ != SegmentTyp.UNB))
			{
				throw new InvalidDataException("SegmentTyp UNB nicht gefunden!");
			}

			if (segmente.All(x => x.Typ != SegmentTyp.UNH))
			{
				throw new InvalidDataException("SegmentTyp UNH nicht gefunden!");
			}
		}

		private IEdifactWandler _ErmittleWandlerFuer(string gruppe, Nachrichtentyp nachrichtentyp)
		{
			IEdifactWandler Result = null;

			// For ORDRSP, "Dcc" and "Ved" share the DCC converter, "Ecc" gets its own, and "Fun"
			// throws. DESADV uses one converter for every group.
			switch (nachrichtentyp)
			{
				case Nachrichtentyp.ORDRSP:
					if (gruppe == "Dcc" || gruppe == "Ved")
					{
						Result = new Import.DCC.OrdRspWandler {Dateiname = _Dateiname};
					}

					else if (gruppe == "Ecc")
					{
						Result = new Import.ECC.OrdRspWandler {Dateiname = _Dateiname};
					}

					else
					{
						throw new ArgumentOutOfRangeException("gruppe, nachrichtentyp");
					}

					break;

				case Nachrichtentyp.DESADV:
					Result = new Import.DesAdv.DesAdvWandler {Dateiname = _Dateiname};
					break;

				case Nachrichtentyp.PRICAT:
					// The requested name is built from the group; for example, group "Ecc" asks
					// for "EccPricat" here and for "EccPricatSort" in the PRICATSORT case.
					Result = WebServiceFabrik.Invoke().Erzeuge<IEdifactWandler>(gruppe + "Pricat");
					Result.Dateiname = _Dateiname;
					break;

				case Nachrichtentyp.PRICATSORT:
					Result = WebServiceFabrik.Invoke().Erzeuge<IEdifactWandler>(gruppe + "PricatSort");
					Result.Dateiname = _Dateiname;
					break;

				default:
					throw new ArgumentOutOfRangeException("nachrichtentyp");
			}

			return Result;
		}

		private Nachrichtentyp _ErmittleNachrichtentyp()
		{
			string Result = _UnhSegment.ErmittleWert(_Segmentpositionen.UnhNachrichtentyp.Gruppe, _Segmentpositionen.UnhNachrichtentyp.Element);
			
			return _SetzeNachrichtentyp(Result);
		}

		private Nachrichtentyp _SetzeNachrichtentyp(string nachrichtentyp)
		{	
			try
			{
				// Enum.Parse is case-sensitive by default, so the UNH text has to match the enum
				// member's spelling exactly, such as "DESADV".
				var Result = (Nachrichtentyp)Enum.Parse(typeof(Nachrichtentyp), nachrichtentyp);

				if (Result == Nachrichtentyp.PRICAT)
				{
					return _SetzeNachrichtentypFuerPricat();
				}

				else
				{
					return Result;
				}
			}

			catch (Exception Fehler)
			{
				// Every exception from the try block, including the InvalidDataException from the
				// PGI check, is wrapped here, so callers see this message and find the actual
				// reason in the inner exception.
				throw new InvalidDataException("Nachrichtentyp nicht vorhanden!", Fehler);
			}
		}

		private Nachrichtentyp _SetzeNachrichtentypFuerPricat()
		{	
			if (_PgiSegment == null)
			{
				throw new InvalidDataException("SegmentTyp PGI nicht gefunden!");
			}
			
			string Element = _PgiSegment.ErmittleWert(_Segmentpositionen.PgiNachrichtentyp.Gruppe, 
			                                          _Segmentpositionen.PgiNachrichtentyp.Element);
			
			// "3" and "14" give PRICAT for any receiver, while "1" and "2" give PRICAT only for
			// the "Fun" receiver; for example, "2" from another receiver falls through and throws.
			if (Element == _PgiElementFuerPricat || Element == _PgiElementFuerFlaechencode || _IstFashionUnitedPricat(Element))
			{
				return Nachrichtentyp.PRICAT;
			}

			// "10E" is the only PGI value that selects PRICATSORT; any other value, including an
			// empty one, throws below.
			if (Element == _PgiElementFuerPricatSort)
			{
				return Nachrichtentyp.PRICATSORT;
			}
			
			throw new InvalidDataException("PGI-Segment ist nicht eindeutig. Der Nachrichtentyp konnte nicht festgestellt werden.");
		}

		private bool _IstFashionUnitedPricat(string element)
		{
			return (_IstFashionUnited() && (element == _PgiElementFuerFunPricatNoGroup1 || element == _PgiElementFuerFunPricatNoGroup2 || element == _PgiElementFuerPricat));
		}

		private bool _IstFashionUnited()
		{
			string Empfaenger = _ErmittleEmpfaenger();

			return Empfaenger == "8719332205510";
		}

		private bool _IstVedes()
		{
			string Empfaenger = _ErmittleEmpfaenger();

			return Empfaenger == "4018501000005";
		}

		/// <summary>
		/// Ermittelt den Ersteller der Nachricht.
		/// </summary>
		/// <returns>Ersteller.</returns>
		private string _ErmittleErsteller()
		{
			return _UnbSegment.ErmittleWert(_Segmentpositionen.UnbErsteller.Gruppe, _Segmentpositionen.UnbErsteller.Element);
		}

		/// <summary>
		/// Ermittelt den Empfänger der Nachricht.
		/// </summary>
		/// <returns>Empfänger.</returns>
		private string _ErmittleEmpfaenger()
		{
			return _UnbSegment.ErmittleWert(_Segmentpositionen.UnbEmpfaenger.Gruppe, _Segmentpositionen.UnbEmpfaenger.Element);
		}

		/// <summary>
		/// These are the PGI values checked when a PRICAT message has to be told apart from
		/// PRICATSORT.
		/// </summary>
		private const string _PgiElementFuerFunPricatNoGroup1 = "1";
		private const string _PgiElementFuerFunPricatNoGroup2 = "2";
		private const string _PgiElementFuerPricat = "3";
		private const string _PgiElementFuerFlaechencode = "14";
		private const string _PgiElementFuerPricatSort = "10E";

		private string _Dateiname;
		private readonly SegmentPositionen _Segmentpositionen;
		private Segment _UnbSegment;
		private Segment _UnhSegment;
		private Segment _PgiSegment;
	}
}

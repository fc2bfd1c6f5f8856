/*
 * Imports a line-based invoice file in which each line starts with a record type followed by ';'.
 * The steps run in this order: create an empty InvoicFh, read every line and attach its parsed
 * record, convert the collected data into an Invoic, then save it. A K line starts a new
 * RechnungFh, and the following M, P, R and PR lines are added to that invoice. D and F lines set
 * the head and foot of the whole file. If the service reports an error while saving, a
 * DataException is thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using ElvoNex.Datenzugriff;
using Implementationen;
using Implementationen.EDI;
using GlobaleDefinitionen;
using ElvoNex.GlobaleDefinitionen.Edi;

namespace ElvoNex.Implementationen.Edifact
{
	public class InvoicDateiImportierer : ElvoNex.Implementationen.Edifact.Import.DateiImportiererBasis, IEdifactDateiImportierer
	{
		private readonly IImportStreamBereitsteller   _ImportStreamBereitsteller;
		private readonly IInvoicFileHelperEngine      _InvoicFileHelperEngine;
		private readonly IInvoicAbbildungWandler      _InvoiceAbbildungWandler;
		private readonly IInvoicService               _InvoicService;

		private TextReader _ImportStream;
		/// <summary>
		/// The file-level container that _Importiere fills. It must be created by
		/// _ErstelleNeueInvoicFh before any line is read.
		/// </summary>
		private InvoicFh   _InvoicFh;
		private Invoic     _Invoic;

		/// <summary>
		/// The invoice most recently started by a K line. M, P, R and PR lines add to it, so those
		/// lines must come after a K line.
		/// </summary>
		private RechnungFh _RechnungFh;

		public bool IstSabu { get; set; }

		public InvoicDateiImportierer() : this( new DateiBasisOperationen(), new VerzeichnisBasisOperationen(), new ImportStreamBereitsteller(), new InvoicFileHelperEngine(), new InvoicAbbildungWandler(), new InvoicImplementation() ) { }

		public InvoicDateiImportierer( IDateiBasisOperationen dateiBasisOperationen, IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IImportStreamBereitsteller importStreamBereitsteller, IInvoicFileHelperEngine invoicFileHelperEngine, IInvoicAbbildungWandler invoicAbbildungWandler, IInvoicService invoicService ) : base( dateiBasisOperationen, verzeichnisBasisOperationen )
		{
			_ImportStreamBereitsteller  = importStreamBereitsteller;
			_InvoicFileHelperEngine     = invoicFileHelperEngine;
			_InvoiceAbbildungWandler    = invoicAbbildungWandler;
			_InvoicService              = invoicService;
			_Dateiendung                = ".ASC";
		}

		protected override void _ImportiereDieAktuelleDatei()
		{
			_ErstelleNeueInvoicFh();
			_Importiere();
			_ErstelleInvoice();
			_SpeichereInvoice();
		}

		private void _SpeichereInvoice()
		{
			FehlerObjekt fehler = _InvoicService.Speichere( _ServerParameter, _Invoic );
			if( fehler.HatFehler() )
			{
				throw new DataException( "Fehler beim Speichern der Invoice!", new Exception( fehler.ToString() ) );
			}
		}

		private void _ErstelleInvoice()
		{
			_Invoic = _InvoiceAbbildungWandler.ErstelleInvoice( _InvoicFh, _Dateiname );
		}

		private void _ErstelleNeueInvoicFh()
		{
			_InvoicFh = new InvoicFh
			{
				Rechnungen = new List<RechnungFh>()
			};
		}

		private void _Importiere()
		{
			// The finally block closes the reader even when a line fails to parse, and the null
			// check in _SchliesseDieDatei handles a reader that was never opened.
			_ImportStream = OeffneDatei();
			try
			{
				string zeile = _ImportStream.ReadLine();
				while( zeile != null )
				{
					_VerarbeiteEineZeile( zeile );
					zeile = _ImportStream.ReadLine();
				}
			}
			finally
			{
				_SchliesseDieDatei();
			}
		}

	    public TextReader OeffneDatei()
	    {
	        return _ImportStreamBereitsteller.OeffneDatei( _Dateiname, Encoding.Default );
	    }

	    private void _VerarbeiteEineZeile( string zeile )
		{
			string zeilenTyp = _ErmittleZeileTyp( zeile );

			// Record types that match no case, including lines without ';', are ignored. A second
			// D or F line overwrites the earlier head or foot.
			switch (zeilenTyp)
			{
				case "D":
					_VerarbeiteDSatz(zeile);
					break;
				case "K":
					_VerarbeiteKSatz(zeile);
					break;
				case "M":
					_VerarbeiteMSatz(zeile);
					break;
				case "P":
					_VerarbeitePSatz(zeile);
					break;
				case "R":
					_VerarbeiteRSatz(zeile);
					break;
				// PR and R records are both added to the same Rabatte list and differ only in the
				// engine method that parses them.
				case "PR":
					_VerarbeitePrSatz(zeile);
					break;
				case "F":
					_VerarbeiteFSatz(zeile);
					break;
			}
		}

		private string _ErmittleZeileTyp( string zeile )
		{
			// Returns the text before the first ';'. For example, "PR;12;..." gives "PR". A line
			// without ';' gives an empty string.
			int ende = zeile.IndexOf(';');
			if( ende < 0 )
			{
				return string.Empty;
			}
			return zeile.Substring(0, ende);
		}

		private void _VerarbeiteDSatz( string zeile )
		{
			_InvoicFh.Kopf = _InvoicFileHelperEngine.ErstelleDSatz( zeile );
		}

		private void _VerarbeiteKSatz( string zeile )
		{
			_ErstelleNeueRechnung();
			_RechnungFh.Kopf = _InvoicFileHelperEngine.ErstelleKSatz( zeile );
		}

		private void _ErstelleNeueRechnung()
		{
			_RechnungFh = new RechnungFh
			{
				Mwst       = new List<IvomFh>(),
				Positionen = new List<IvopFh>(),
				Rabatte    = new List<IvorFh>()
			};
			// Adds the invoice to the file's list straight away, so the lines that follow fill the
			// very object already held in Rechnungen.
			_InvoicFh.Rechnungen.Add( _RechnungFh );
		}

		private void _VerarbeiteMSatz( string zeile )
		{
			IvomFh mWert = _InvoicFileHelperEngine.ErstelleMSatz( zeile );
			_RechnungFh.Mwst.Add( mWert );
		}

		private void _VerarbeitePSatz( string zeile )
		{
			IvopFh position = _InvoicFileHelperEngine.ErstellePSatz( zeile );
			_RechnungFh.Positionen.Add( position );
		}

		private void _VerarbeiteRSatz( string zeile )
		{
			IvorFh rabatt = _InvoicFileHelperEngine.ErstelleRSatz( zeile );
			_RechnungFh.Rabatte.Add( rabatt );
		}

		private void _VerarbeitePrSatz( string zeile )
		{
			IvorFh rabatt = _InvoicFileHelperEngine.ErstellePrSatz( zeile );
			_RechnungFh.Rabatte.Add( rabatt );
		}

		private void _VerarbeiteFSatz( string zeile )
		{
			_InvoicFh.Fuss = _InvoicFileHelperEngine.ErstelleFSatz( zeile );
		}

		private void _SchliesseDieDatei()
		{
			if( _ImportStream != null )
			{
				_ImportStream.Close();
			}
		}
	}
}

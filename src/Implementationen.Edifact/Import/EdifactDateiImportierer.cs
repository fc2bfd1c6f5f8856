/*
 * Imports an EDIFACT file by reading it one character at a time and handing each complete segment
 * to the controller once the segment terminator apostrophe is read. The base class calls
 * _ImportiereDieAktuelleDatei for each file. It clears the segment buffer, passes the IstSabu flag
 * to the controller, initialises the controller with the server parameter and the bare file name,
 * detects the file's encoding and opens a reader through the replaceable factory.
 * _AktuellesSegment and _LetztesZeichen persist between character calls, so a segment may span
 * several lines.
 */
using System;
using System.IO;
using System.Text;
using ElvoNex.Tools;
using GlobaleDefinitionen;
using Implementationen;
using ElvoNex.GlobaleDefinitionen.Edi;

namespace ElvoNex.Implementationen.Edifact.Import
{
	public class EdifactDateiImportierer : DateiImportiererBasis, IEdifactDateiImportierer
	{
		private const char _EndOfEdiSegment = '\'';

		private readonly IEdifactController         _Controller;
		private readonly ITextFileEncodingDetector  _TextFileEncodingDetector;

		private char          _LetztesZeichen;
		private StringBuilder _AktuellesSegment;
	    public bool IstSabu { get; set; }

		public EdifactDateiImportierer() : this( new DateiBasisOperationen(), new VerzeichnisBasisOperationen(), new EdifactController(), new TextFileEncodingDetector() ) { }

		/// <summary>
		/// Creates the reader for a file name and the detected encoding; a null encoding falls back
		/// to Encoding.Default. The field is internal, so code in the same assembly can substitute
		/// it.
		/// </summary>
		internal Func<string, Encoding, StreamReader> _ErzeugeStreamReader = ( dateiname, encoding ) => new StreamReader( dateiname, encoding ?? Encoding.Default );


		public EdifactDateiImportierer( IDateiBasisOperationen dateiBasisOperationen, IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IEdifactController controller, ITextFileEncodingDetector textFileEncodingDetector ) : base( dateiBasisOperationen, verzeichnisBasisOperationen )
		{
			_Controller                = controller;
			_TextFileEncodingDetector = textFileEncodingDetector;
			_Dateiendung               = ".EDI";
		}

		protected override void _ImportiereDieAktuelleDatei()
		{
			_AktuellesSegment = new StringBuilder();
            _Controller.IstSabu = IstSabu;
			_Controller.Initialisiere( _ServerParameter, new FileInfo( _Dateiname ).Name );
			LogSchreiber.SchreibeLogEintrag( LogLevel.Warn, "Start : " + _Dateiname, _ServerParameter.UserId, "EdifactImport" );

			Encoding encoding = _TextFileEncodingDetector.GetTextEncoding( _Dateiname );

			using( var reader = _ErzeugeStreamReader( _Dateiname, encoding ) )
			{
				_VerarbeiteDatei( reader );
			}
		}

		private void _VerarbeiteDatei( StreamReader sr )
		{
			// Characters after the last apostrophe are collected but never sent, because only a
			// terminator triggers _VerarbeiteSegment.
			while( !sr.EndOfStream )
			{
				char achar = _VerarbeiteAktuellesZeichen( sr );
				if( achar == _EndOfEdiSegment )
				{
					_VerarbeiteSegment();
				}
			}
		}

		private char _VerarbeiteAktuellesZeichen( StreamReader sr )
		{
			// Read cannot return -1 here because the loop checks EndOfStream first.
			char achar = Convert.ToChar( sr.Read() );
			// Line breaks are dropped from the segment text but still go through escape handling
			// and become the new _LetztesZeichen.
			if( achar != '\r' && achar != '\n' )
			{
				_AktuellesSegment.Append( achar );
			}
			// A character after '?' is turned into a space, so an escaped apostrophe such as "?'"
			// does not end the segment. For "??'", the second '?' becomes ' ', so the apostrophe
			// that follows does end the segment.
			achar = _BehandleEscapeZeichen( achar );
			_LetztesZeichen = achar;
			return achar;
		}

		private char _BehandleEscapeZeichen( char zeichen )
		{
			if( _LetztesZeichen == '?' )
			{
				// Sonderbehandlung Escape Zeichen
				return ' ';
			}
			return zeichen;
		}

		private void _VerarbeiteSegment()
		{
			_Controller.Verarbeite( _AktuellesSegment.ToString() );
			_AktuellesSegment.Clear();
		}



	}
}

/*
 * Saves an order response message, consisting of an Ordk head and its Ordp positions, through the
 * base class using a shared _DbZugriff. A head with status Neu first receives a key from the key
 * generator. The head is then saved, and the positions are saved one by one. Positions with status
 * Neu are linked to the head through that key. The first failure stops the work and its
 * FehlerObjekt is returned; an empty FehlerObjekt means success.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using ElvoNex.Tools;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
	[ServiceBehavior( IncludeExceptionDetailInFaults = true )]
	[AspNetCompatibilityRequirements( RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed )]
	public class OrdRspImplementation : NachrichtenImportImplementation<OrdRsp, Ordk, Ordp>, IOrdRspService
	{
		public OrdRspImplementation() : this( new DbSessionFactory(), new OrdkImplementation(), new OrdpImplementation(), SchluesselGeneratorFabrik.ErzeugeSchluesselgenerator( typeof(OrdkSchluesselGenerator) ) ) { }

		public OrdRspImplementation( IDbSessionFactory factory, INachrichtenImportImplementation<Ordk> serviceKopf, INachrichtenImportImplementation<Ordp> servicePosition, ISchluesselGenerator schluesselGenerator ) : base( factory, serviceKopf, servicePosition, schluesselGenerator ) { }

		protected override FehlerObjekt _SpeichereNachrichtenkopf( ServerParameter parameter )
		{
			// If no key can be obtained, the head is not saved and the error is returned to the
			// caller.
			FehlerObjekt fehlerobjekt = this._TrageNeuenSchluesselInKopfEin( parameter );
			if( fehlerobjekt.HatFehler() )
			{
				return fehlerobjekt;
			}
			_ServiceKopf.InitialisiereImplementation( _DbZugriff );
			return _ServiceKopf.Speichere( parameter, _Nachricht.Kopf );
		}

		protected override FehlerObjekt _SpeichereNachrichtenpositionen( ServerParameter parameter )
		{
			// Read after the head has been saved, so a key generated for a new head is the one
			// written into the positions.
			int schluessel = _Nachricht.Kopf.ordk_key_ordk;
			_ServicePosition.InitialisiereImplementation( _DbZugriff );
			foreach( var pos in _Nachricht.Positionen )
			{
				this._SchluesselFuerNachrichtenpositionEintragen( pos, schluessel );
				FehlerObjekt fehlerobjekt = _SpeichereNachrichtenposition( parameter, pos );
				if( fehlerobjekt.HatFehler() )
				{
					return fehlerobjekt;
				}
			}
			return new FehlerObjekt();
		}

		protected override FehlerObjekt _TrageNeuenSchluesselInKopfEin( ServerParameter parameter )
		{
			if( _Nachricht.Kopf.Status != ElementStatus.Neu )
			{
				return new FehlerObjekt();
			}
			// The generator must be bound to the current database access before it is asked for a
			// key.
			_SchluesselGenerator.InitialisiereSchluesselGenerator( _DbZugriff );
			try
			{
				_Nachricht.Kopf.ordk_key_ordk = _SchluesselGenerator.HoleSchluesselFuer( parameter );
			}
			catch( Exception ex )
			{
				// A failure to obtain a key is logged and turned into a FehlerObjekt carrying the
				// exception message, not rethrown.
				LogSchreiber.SchreibeException( ex, parameter.UserId, "IPOS" );
				return new FehlerObjekt( ex.Message );
			}
			return new FehlerObjekt();
		}

		protected override void _SchluesselFuerNachrichtenpositionEintragen( Ordp pos, int key )
		{
			if( pos.Status == ElementStatus.Neu )
			{
				pos.ordp_key_ordk = key;
			}
		}
	}
}

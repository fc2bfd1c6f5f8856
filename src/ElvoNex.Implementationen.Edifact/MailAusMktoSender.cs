/*
 * Sends mails through a stored mail account (Mkto) and checks the connection data of accounts.
 * SendeMail checks its input, sets the culture, loads the account by key with its decrypted
 * password, and sends the messages in one or more runs. Each run builds message and client
 * parameters from the account, sends them through _MailSender, and writes a changed valid token
 * back to the account. _ServerParameter is stored by SendeMail's parameter check and used later to
 * load and save the account, so that check must run first. In both public methods every exception
 * is returned as an Ergebnis through _BehandleException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using ElvoNex.Resourcen;
using ElvoNex.Tools;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact
{
    /// <summary>
    /// Exception details are included in faults sent to clients, and the service may run with
    /// ASP.NET compatibility enabled.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true),
        AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class MailAusMktoSender : BehandleErgebnisExceptionBasis, IMailAusMktoSender
    {
        private readonly IMktoService _MktoService;
        private readonly IMailSender _MailSender;
        private readonly IMailClientErstellerParameterAusMktoWandler _MailClientErstellerParameterAusMktoWandler;
        private readonly IMailClientErsteller _MailClientErsteller;
        private readonly IWinWaResourcenManager _ResourcenManager;

        /// <summary>
        /// Set only by the SendeMail parameter check; PruefeMailVerbindungsdaten never reads it.
        /// </summary>
        private ServerParameter _ServerParameter;
        
        public MailAusMktoSender() :
            this(new MailSender(), new MailClientErstellerParameterAusMktoWandler(), new MailClientErsteller(), new MktoImplementation())
        {
        }

        public MailAusMktoSender(IMailSender mailSender, IMailClientErstellerParameterAusMktoWandler mailClientErstellerParameterAusMktoWandler, IMailClientErsteller mailClientErsteller, IMktoService mktoService)
        {
            // The resource manager is always created here rather than passed in, and it supplies
            // the localized error texts.
            _ResourcenManager = new WinWaResourcenManager();
            _MailSender = mailSender;
             _MailClientErstellerParameterAusMktoWandler = mailClientErstellerParameterAusMktoWandler;
            _MailClientErsteller = mailClientErsteller;
            _MktoService = mktoService;
        }

        [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
        public Ergebnis SendeMail(ServerParameter serverParameter, int keyMkto, IList<MailSendenParameter> mailSendenParameterListe)
        {
            try
            {
                _PruefeParameter(serverParameter, keyMkto, mailSendenParameterListe);
                _ResourcenManager.SetzeKulturAusSprache(serverParameter.Sprache);
                
                var mkto = _ErmittleMkto(keyMkto);                

                var anzahlMailsProLauf = mailSendenParameterListe.Count;
                var anzahlLaeufe = 1;
                
                // Only OAuth accounts with a positive mkto_session_max_email are sent in batches;
                // e.g. 25 mails with a maximum of 10 give Ceiling(2.5) = 3 runs of 10, 10 and 5
                // mails. Otherwise one run carries the whole list.
                if (mkto.MailserverVerbindungsart == MailserverVerbindungsart.OAuth && mkto.mkto_session_max_email > 0)  //statt mkto.MailMktoServer == MailserverMktoServer.GMAIL wir die OAuth-Verbindung herangezogen, da bei der Verbindung MailKit (Outlook, GMAIL, Office365) steht.
                {
                    anzahlMailsProLauf = mkto.mkto_session_max_email;
                    anzahlLaeufe = Convert.ToInt16(Math.Ceiling((double)mailSendenParameterListe.Count / anzahlMailsProLauf));
                }

                for (int i = 0; i < anzahlLaeufe; i++)
                {
                    // The same mkto object serves every run, so a token written onto it after one
                    // run is already on mkto when the next run builds its client parameters from
                    // it.
                    var mailSendenParameters = mailSendenParameterListe.Skip(i * anzahlMailsProLauf).Take(anzahlMailsProLauf);
                    _SendeMail(mkto, mailSendenParameters);
                }                

                return Ergebnis.Erfolg();
            }
            catch (Exception fehler)
            {
                // Parameter errors thrown as ArgumentNullException also end here and are returned
                // rather than passed on to the caller.
                return _BehandleException(serverParameter, fehler);
            }
        }

        [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
        public Ergebnis PruefeMailVerbindungsdaten(ServerParameter serverParameter, ObservableCollection<Mkto> listeMkto)
        {
            try
            {
                _PruefeParameter(serverParameter, listeMkto);
                _ResourcenManager.SetzeKulturAusSprache(serverParameter.Sprache);

                _PruefeMailVerbindungsdaten(listeMkto);

                return Ergebnis.Erfolg();
            }
            catch (Exception fehler)
            {
                return _BehandleException(serverParameter, fehler);
            }
        }

        private void _PruefeMailVerbindungsdaten(IEnumerable<Mkto> listeMkto)
        {
            // Stops at the first account whose credentials fail and throws an ErgebnisFehler with
            // its mkto_bez and the error text; later accounts are not checked.
            foreach (var mkto in listeMkto)
            {
                var mailClientErstellerParameter = _MailClientErstellerParameterAusMktoWandler.Wandle(mkto);
                var ergebnis = _MailClientErsteller.PruefeZugangsdaten(mailClientErstellerParameter);

                if (!ergebnis.Erfolgreich())
                {
                    throw new ErgebnisFehler(string.Format(_ResourcenManager["FehlerBeiDerUeberpruefungDerMailVerbindungsdaten"], mkto.mkto_bez, ergebnis.Fehler));
                }
            }
        }

        private void _PruefeParameter(ServerParameter serverParameter, int keyMkto, IEnumerable<MailSendenParameter> mailSendenParameterListe)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException(nameof(serverParameter));
            }

            // A non-positive key and an empty list are both reported as ArgumentNullException, not
            // only null values.
            if (keyMkto <= 0)
            {
                throw new ArgumentNullException(nameof(keyMkto));
            }

            if (mailSendenParameterListe == null || !mailSendenParameterListe.Any())
            {
                throw new ArgumentNullException(nameof(mailSendenParameterListe));
            }           

            // Stored for _ErmittleMkto and _AktualisiereMktoUndSpeichere, which run later in the
            // same call.
            _ServerParameter = serverParameter;
        }

        private void _PruefeParameter(ServerParameter serverParameter, IEnumerable<Mkto> listeMkto)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException(nameof(serverParameter));
            }

            if (listeMkto == null || !listeMkto.Any())
            {
                throw new ArgumentNullException(nameof(listeMkto));
            }
        }

        private Mkto _ErmittleMkto(int keyMkto)
        {
            return _MktoService.HoleEmailKontodatenMitEntschluesseltemKennwortFuer(_ServerParameter, keyMkto);
        }

        private void _SendeMail(Mkto mkto, IEnumerable<MailSendenParameter> mailSendenParameterListe)
        {
            var mimeMessageErstellerParameterListe = _ErstelleMimeMessageErstellerParameterListe(mkto, mailSendenParameterListe);
            var mailClientErstellerParameter = _ErstelleMailClientErstellerParameter(mkto);

            // Sending comes before the token check; a failed send throws, so no token is saved for
            // that run.
            _SendeMail(mailClientErstellerParameter, mimeMessageErstellerParameterListe);
            
            if (_HatMailClientErstellerParameterEinenGueltigenToken(mailClientErstellerParameter))
            {
                _AktualisiereMktoUndSpeichere(mkto, mailClientErstellerParameter);
            }
        }

        private MailClientErstellerParameter _ErstelleMailClientErstellerParameter(Mkto mkto)
        {
            return _MailClientErstellerParameterAusMktoWandler.Wandle(mkto);
        }

        private IList<MimeMessageErstellerParameter> _ErstelleMimeMessageErstellerParameterListe(Mkto mkto, IEnumerable<MailSendenParameter> mailSendenParameterListe)
        {
            var mimeMessageErstellerParameterListe = new List<MimeMessageErstellerParameter>();

            mailSendenParameterListe.Each(mailSendenParameter =>
            {
                // A null title becomes an empty string; sender name and address always come from
                // the account, not from the mail parameters.
                var mimeMessageErstellerParameter = new MimeMessageErstellerParameter
                {
                    Titel           = mailSendenParameter.Titel ?? string.Empty,
                    Text            = mailSendenParameter.Text,

                    SenderName      = mkto.mkto_name,
                    SenderEmail     = mkto.mkto_adresse,

                    ListeAnhaenge   = mailSendenParameter.ListeAnhaenge,
                    DicByteAnhaenge = mailSendenParameter.DicByteAnhaenge,

                    Empfaenger      = mailSendenParameter.Empfaenger,
                    IstHtml         = mailSendenParameter.IstHtml
                };

                // When the account has a copy address, each message gets it as a BCC recipient.
                if (!String.IsNullOrEmpty(mkto.mkto_kopie_adresse))
                {
                    mimeMessageErstellerParameter.FuegeBccEmpfaengerHinzu(mkto.mkto_kopie_adresse);
                }

                mimeMessageErstellerParameterListe.Add(mimeMessageErstellerParameter);                
            });

            return mimeMessageErstellerParameterListe;
        }

        private void _SendeMail(MailClientErstellerParameter mailClientErstellerParameter, IList<MimeMessageErstellerParameter> mimeMessageErstellerParameterListe)
        {
            var ergebnis = _MailSender.SendeMail(mailClientErstellerParameter, mimeMessageErstellerParameterListe);
            
            if (!ergebnis.Erfolgreich())
            {
                // The exception aborts this run and all following runs, while mails from earlier
                // runs stay sent.
                throw new ErgebnisFehler(_ResourcenManager["FehlerBeimVersendenDerEMail"] + " " + ergebnis.Fehler);
            }    
        }        
        
        private bool _HatMailClientErstellerParameterEinenGueltigenToken(MailClientErstellerParameter mailClientErstellerParameter)
        {
            return mailClientErstellerParameter.HatGueltigenToken();
        }

        private void _AktualisiereMktoUndSpeichere(Mkto mkto, MailClientErstellerParameter mailClientErstellerParameter)
        {
            // An unchanged token needs no save. Otherwise the token and its expiry are copied, the
            // account is marked Geaendert, and it is saved with the stored _ServerParameter.
            if (mkto.mkto_token == mailClientErstellerParameter.Token)
            {
                return;
            }

            mkto.mkto_token = mailClientErstellerParameter.Token;
            mkto.mkto_token_ablaufdatum = mailClientErstellerParameter.TokenAblaufDatum;
            mkto.Status = ElementStatus.Geaendert;

            _MktoService.Speichere(_ServerParameter, mkto);
        }
    }
}

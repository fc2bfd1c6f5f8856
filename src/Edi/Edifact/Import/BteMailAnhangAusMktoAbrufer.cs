/*
 * Downloads mail attachments for the BTE import from every mail account that the account service
 * returns for a given retrieval format, and reports one overall result. LadeAnhaengeHerunter
 * validates the call's parameters and stores them in fields, then loops over the accounts. Each
 * account is converted to client parameters and handed to the mail fetcher together with the
 * shared retrieval parameters. A failed account is logged and flags the run but does not stop the
 * loop, while any thrown exception ends the run and is turned into a result by the base class.
 * Because the parameters and the error flag live in fields, calls on one instance share them.
 */
using System;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class BteMailAnhangAusMktoAbrufer : BehandleErgebnisExceptionBasis, IBteMailAnhangAusMktoAbrufer
    {
        private readonly IMktoService _MktoService;

        private readonly IMailAbrufer _MailAbrufer;

        private readonly IMailClientErstellerParameterAusMktoWandler _MailClientErstellerParameterAusMktoWandler;

        /// <summary>
        /// Set by _PruefeParameter at the start of each call and read by the later steps; these
        /// three fields only receive values after validation has passed.
        /// </summary>
        private ServerParameter _ServerParameter;

        private MailAbrufParameter _MailAbrufParameter;

        private string _MailAbrufFormat;

        /// <summary>
        /// Set when at least one account fails; reset in _Initialisiere so a previous call's
        /// failure does not carry over into the next result.
        /// </summary>
        private bool _ImportHatFehler = false;

        /// <summary>
        /// Default wiring with the concrete service, fetcher and converter; the second constructor
        /// lets callers pass their own implementations.
        /// </summary>
        public BteMailAnhangAusMktoAbrufer()
            : this(
                new MktoImplementation(),
                new MailAbrufer(),
                new MailClientErstellerParameterAusMktoWandler())
        {
        }

        public BteMailAnhangAusMktoAbrufer(
            IMktoService mktoService,
            IMailAbrufer mailAbrufer,
            IMailClientErstellerParameterAusMktoWandler mailClientErstellerParameterAusMktoWandler)
        {
            _MktoService = mktoService;
            _MailAbrufer = mailAbrufer;
            _MailClientErstellerParameterAusMktoWandler = mailClientErstellerParameterAusMktoWandler;
        }

        public Ergebnis LadeAnhaengeHerunter(ServerParameter serverParameter, MailAbrufParameter mailAbrufParameter, string mailAbrufFormat)
        {
            try
            {
                // Order matters: validation must store the fields before the download reads them,
                // and the result is read from the flag the download set.
                _Initialisiere(serverParameter, mailAbrufParameter, mailAbrufFormat);
                _LadeMailAnhaengeHerunter();
                return _ErmittleMeldung();
            }
            catch (Exception e)
            {
                // Also catches the ArgumentNullException from validation, so invalid parameters
                // come back as a result instead of reaching the caller as an exception.
                return _BehandleException(serverParameter, e);
            }
        }

        private void _LadeMailAnhaengeHerunter()
        {
            var mailKonten = _LadeMailKontoEinstellungen();

            // No accounts is not an error: the skip is logged at INFO level and the run ends with
            // a success result.
            if (!mailKonten.Any())
            {
                LogSchreiber.SchreibeLogEintrag(
                    LogLevel.INFO,
                    "Keine E-Mail-Konten für 'BTE' hinterlegt. E-Mail-Abruf wird übersprungen.",
                    _ServerParameter.UserId,
                    "IPOS");
                return;
            }

            foreach (var mailkonto in mailKonten)
            {
                // Writes the account's delete setting into the caller's parameter object; each
                // account overwrites it, so after the loop it holds the last account's value.
                _MailAbrufParameter.MailsLoeschen = mailkonto.mkto_loeschen;
                var mailClientErstellerParameter = _MailClientErstellerParameterAusMktoWandler.Wandle(mailkonto);
                var anhangsimportErgebnis = _MailAbrufer.RufeAnhaengeAb(mailClientErstellerParameter, _MailAbrufParameter);

                // A failed account only marks the run and logs the account name and error; the
                // remaining accounts are still processed.
                if (!anhangsimportErgebnis.Erfolgreich())
                {
                    _ImportHatFehler = true;
                    var fehlermeldung = string.Format("Fehler beim Herunterladen der Anhänge vom Mail-Account '{0}'. Fehler: {1}", 
                        mailkonto.mkto_bez, anhangsimportErgebnis.Fehler);

                    LogSchreiber.SchreibeLogEintrag(
                        LogLevel.ERROR, 
                        fehlermeldung,
                        _ServerParameter.UserId,
                        "IPOS");
                }
            }
        }

        private System.Collections.Generic.IList<Mkto> _LadeMailKontoEinstellungen()
        {
            // Materialised with ToList so that Any and the loop enumerate the accounts from a
            // single service call.
            return _MktoService.HoleAlleMailkontenFuerMailAbrufMitEntschluesseltemPasswort(_ServerParameter, _MailAbrufFormat).ToList();
        }

        private void _Initialisiere(ServerParameter serverParameter, MailAbrufParameter mailAbrufParameter, string mailAbrufFormat)
        {
            _PruefeParameter(serverParameter, mailAbrufParameter, mailAbrufFormat);
            _ImportHatFehler = false;
        }

        private void _PruefeParameter(ServerParameter serverParameter, MailAbrufParameter mailAbrufParameter, string mailAbrufFormat)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }

            if (mailAbrufParameter == null)
            {
                throw new ArgumentNullException("mailAbrufParameter");
            }

            // Empty strings are rejected as well as null, and both are reported as
            // ArgumentNullException.
            if (string.IsNullOrEmpty(mailAbrufFormat))
            {
                throw new ArgumentNullException("mailAbrufFormat");
            }

            _ServerParameter = serverParameter;
            _MailAbrufParameter = mailAbrufParameter;
            _MailAbrufFormat = mailAbrufFormat;
        }

        private Ergebnis _ErmittleMeldung()
        {
            if (!_ImportHatFehler)
            {
                return Ergebnis.Erfolg();
            }

            // The result carries only a generic text; the per-account details are in the ERROR log
            // entries.
            return Ergebnis.Fehlschlag("Fehler");
        }
    }
}

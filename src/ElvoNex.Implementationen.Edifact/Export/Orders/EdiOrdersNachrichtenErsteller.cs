/*
 * Creates and sends EDI order messages for a batch of orders and collects every error into one
 * result. FTP orders go through the chain of validation, building, FTP upload and database update;
 * orders in format FUN are first split into one order per branch and delivery time. All other
 * orders are sent by e-mail through a mail account looked up by the order's account number. A
 * failing order does not stop the batch: its errors are added and the next order runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ElvoNex.FTP;
using ElvoNex.GlobaleDefinitionen.Edi;
using ElvoNex.Resourcen;

using GlobaleDefinitionen;

using Implementationen;

// ReSharper disable once CheckNamespace

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class EdiOrdersNachrichtenErsteller : IEdiNachrichtenFuerNachrichtTypErsteller<EdiBestellung>
    {
        private readonly IEdiOrdersNachrichtErstellerFabrik _Fabrik;
        private readonly IFtpUpload                         _FtpClient;
        private readonly IMailAusMktoSender _MailAusMktoSender;
        private readonly IMktoService _MailkontenService;

        /// <summary>
        /// Mail accounts found by the service are cached for the lifetime of this instance. An
        /// account number that repeats within or across batches is then read from the service only
        /// once.
        /// </summary>
        private readonly List<Mkto> _Mailkonten = new List<Mkto>();

        /// <summary>
        ///     Legt eine neue Instanz der Klasse EdiOrdersNachrichtenErsteller an.
        /// </summary>
        public EdiOrdersNachrichtenErsteller()
            : this(
                new EdiOrdersNachrichtErstellerFabrik(),
                new EdiFtpUploadClient(),
                new MailAusMktoSender(),
                new MktoImplementation())
        {}

        public EdiOrdersNachrichtenErsteller(
            IEdiOrdersNachrichtErstellerFabrik fabrik, IFtpUpload ftpClient,
            IMailAusMktoSender mailAusMktoSender, IMktoService mktoService)
        {
            _Fabrik              = fabrik;
            _FtpClient           = ftpClient;
            _MailAusMktoSender = mailAusMktoSender;
            _MailkontenService = mktoService;
        }

        public FehlerObjekt ErstelleEdiNachrichten(ServerParameter parameter, IEnumerable<EdiBestellung> bestellungen)
        {
            var ergebnisObjekt = new FehlerObjekt();
            foreach (EdiBestellung bestellung in bestellungen)
            {
                FehlerObjekt fehlerObjekt = bestellung.EdiAbrufartIstFtp()
                ? _ErstelleNachrichtenFuerFtp(parameter, bestellung)
                : _ErstelleNachrichtenFuerEmailServer(parameter, bestellung);
                // Only results that hold errors are merged, so an order that succeeds adds
                // nothing.
                if (fehlerObjekt.HatFehler())
                {
                    ergebnisObjekt.AddRange(fehlerObjekt);
                }
            }
            return ergebnisObjekt;
        }

        private FehlerObjekt _ErstelleNachrichtenFuerFtp(ServerParameter parameter, EdiBestellung bestellung)
        {
            // A missing EDEX format is reported with the same supplier message that is used for a
            // missing mail account number.
            if (bestellung.EdexFormat() == null)
            {
                return _ErzeugeFehlerObjekt(bestellung);
            }
            // Equals is case sensitive, so only the exact key FUN takes the grouping path.
            return bestellung.EdexFormat().Equals("FUN")
            ? _ErstelleFuerFun(parameter, bestellung) : _Erstelle(parameter, bestellung);
        }

        private FehlerObjekt _ErstelleNachrichtenFuerEmailServer(ServerParameter parameter, EdiBestellung bestellung)
        {
            return !bestellung.EdiEmailKonto().HasValue ? _ErzeugeFehlerObjekt(bestellung) : _ErstelleFuerBte(parameter, bestellung);
        }

        /// <summary>
        /// A null supplier short name or ILN is replaced by an empty string before the localized
        /// message is formatted. For example, a null short name and a set ILN yield an empty first
        /// placeholder and the ILN in the second.
        /// </summary>
        private FehlerObjekt _ErzeugeFehlerObjekt(EdiBestellung bestellung)
        {
            string liefKurz = string.Empty;
            string liefIlNummer = string.Empty;
            if (bestellung.LiefKurz() != null)
            {
                liefKurz = bestellung.LiefKurz();
            }
            if (bestellung.LiefIlNummer() != null)
            {
                liefIlNummer = bestellung.LiefIlNummer();
            }
            return new FehlerObjekt(string.Format(StaticsResourcen.Resourcen["EdiLiefZuordnungFehlt"], liefKurz, liefIlNummer));
        }

        /// <summary>
        /// Each grouped sub-order runs through the whole chain separately, so there is one message
        /// and one upload per branch and delivery time. The errors of all groups are collected.
        /// </summary>
        private FehlerObjekt _ErstelleFuerFun(ServerParameter parameter, EdiBestellung bestellung)
        {
            var ergebnisObjekt = new FehlerObjekt();
            IEnumerable<EdiBestellung> bestellungenGruppiertNachFilialeUndLiefertermin =
                    _GruppiereNachFilialeUndLiefertermin(bestellung);
            foreach (EdiBestellung gruppierteBestellung in bestellungenGruppiertNachFilialeUndLiefertermin)
            {
                ergebnisObjekt.AddRange(_Erstelle(parameter, gruppierteBestellung));
            }
            return ergebnisObjekt;
        }

        private IEnumerable<EdiBestellung> _GruppiereNachFilialeUndLiefertermin(EdiBestellung bestellung)
        {
            // Groups positions by branch number and delivery time, then orders the groups by
            // branch and then by time. For example, positions for branch 2 day 5, branch 1 day 7
            // and branch 2 day 5 yield two orders: first branch 1 with one position, then branch 2
            // with two. The new orders carry only Positionen and none of the source order's other
            // fields.
            return bestellung.Positionen.GroupBy(
                                     position =>
                                     new
                                     {
                                         position.Fili.fili_fili, position.Bpag.bpag_liefzeit
                                     }).OrderBy(b => b.Key.fili_fili)
                             .ThenBy(c => c.Key.bpag_liefzeit)
                             .Select(
                                 bestellPositionenFuerFiliale =>
                                 new EdiBestellung
                                 {
                                     Positionen =
                                             new System.Collections.ObjectModel
                                             .ObservableCollection<EdiBestellungPosition>(
                                                 bestellPositionenFuerFiliale)
                                 });
        }

        private FehlerObjekt _Erstelle(ServerParameter parameter, EdiBestellung bestellung)
        {
            var ergebnisObjekt = new FehlerObjekt();
            // Each call returns the object for the next step: the validated builder, the built
            // message, the FTP uploader, then the database updater. An upload error reaches
            // AktualisiereDatenbank, which returns it without writing.
            ergebnisObjekt.AddRange(
                    _Fabrik.Validiere(parameter, bestellung)
                           .ErstelleEdiNachricht()
                           .UebertrageNachrichtZumFtpServer(_FtpClient)
                           .AktualisiereDatenbank());
            return ergebnisObjekt;
        }

        private FehlerObjekt _ErstelleFuerBte(ServerParameter parameter, EdiBestellung bestellung)
        {
            int? kontonummer = bestellung.EdiEmailKonto();
            if (!kontonummer.HasValue)
            {
                return _ErzeugeFehlerObjekt(bestellung);
            }
            Mkto mail = _HoleEmailKontodatenFuer(parameter, kontonummer.Value);
            var ergebnisObjekt = new FehlerObjekt();
            // An account number with no account record gives an error naming the number and the
            // supplier short name.
            if (mail == null)
            {
                return
                        new FehlerObjekt(
                                string.Format(StaticsResourcen.Resourcen["MktoKontoFehlt"], kontonummer.Value, bestellung.LiefKurz()));
            }
            // An account without a recipient address is rejected before any message is built.
            if (string.IsNullOrWhiteSpace(mail.mkto_empfaenger))
            {
                return
                        new FehlerObjekt(
                                string.Format(StaticsResourcen.Resourcen["MktoEmpfEmailAdresseFehlt"], mail.mkto_key_mkto));
            }
            // The e-mail path mirrors the FTP chain, but passes the account key and recipient
            // address to the mail sender instead of using the FTP client.
            ergebnisObjekt.AddRange(
                    _Fabrik.Validiere(parameter, bestellung)
                           .ErstelleEdiEmailNachricht()
                           .UebertrageNachrichtZumEmailServer(
                                   parameter,
                                   mail.mkto_key_mkto,
                                   mail.mkto_empfaenger, _MailAusMktoSender)
                           .AktualisiereDatenbank());
            return ergebnisObjekt;
        }

        private Mkto _HoleEmailKontodatenFuer(ServerParameter parameter, int mktoKey)
        {
            // The cache is checked first, and only a miss calls the service. A null result is not
            // cached, so an unknown account is fetched again for every later order that uses it.
            Mkto mailAccount = _Mailkonten.FirstOrDefault(x => x.mkto_key_mkto == mktoKey);
            if (mailAccount != null)
            {
                return mailAccount;
            }
            mailAccount = _MailkontenService.HoleEmailKontodatenFuer(parameter, mktoKey);
            if (mailAccount != null)
            {
                _Mailkonten.Add(mailAccount);
            }
            return mailAccount;
        }
    }
}

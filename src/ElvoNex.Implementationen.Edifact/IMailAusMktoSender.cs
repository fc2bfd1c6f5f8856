/*
 * Declares a WCF service contract with two operations; each takes the caller's ServerParameter
 * plus either an Mkto key with a list of MailSendenParameter or a collection of Mkto, and each
 * returns an Ergebnis.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact
{
    [ServiceContract]
    public interface IMailAusMktoSender
    {
        [OperationContract]
        Ergebnis SendeMail(ServerParameter serverParameter, int keyMkto, IList<MailSendenParameter> mailSendenParameterListe);

        [OperationContract]
        Ergebnis PruefeMailVerbindungsdaten(ServerParameter serverParameter, ObservableCollection<Mkto> listeMkto);
    }
}

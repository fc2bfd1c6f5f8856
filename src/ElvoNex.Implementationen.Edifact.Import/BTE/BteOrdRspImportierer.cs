/*
 * Configures the shared BTE import base class for order response files. It hands the base a parser
 * and converter for BteOrdRsp and, unless they are supplied, default path, file, directory and
 * mail attachment helpers. The shorter constructors only fill in defaults and chain down to the
 * six-argument one.
 */
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteOrdRspImportierer : BteImportiererBasis<BteOrdRsp>
    {
        public BteOrdRspImportierer()
            : this(new BteOrdRspZerleger(), new BteOrdRspWandler())
        { }

        public BteOrdRspImportierer(IBteZerlegerBasis<BteOrdRsp> zerleger, IBteWandlerBasis<BteOrdRsp> wandler)
            : this(
                   zerleger,
                   wandler,
                   new TransferPfadErmittlerBasis(),
                   new DateiBasisOperationen(),
                   new VerzeichnisBasisOperationen(),
                   new BteMailAnhangAusMktoAbrufer())
        { }

        public BteOrdRspImportierer(
            IBteZerlegerBasis<BteOrdRsp> zerleger,
            IBteWandlerBasis<BteOrdRsp> wandler,
            ITransferPfadErmittlerBasis transferPfadErmittler,
            IDateiBasisOperationen dateiBasisOperationen,
            IVerzeichnisBasisOperationen verzeichnisBasisOperationen,
            IBteMailAnhangAusMktoAbrufer bteMailAnhangAbrufer)
            : base(zerleger,
                   wandler,
                   transferPfadErmittler,
                   dateiBasisOperationen,
                   verzeichnisBasisOperationen,
                   bteMailAnhangAbrufer)
        {
            // These base fields are set in the constructor body, so they are only in place after
            // the base constructor has finished.
            _Unterverzeichnis = "OrdRsp";
            _Dateiendung = "*.rsp";
            _MailBetreffzeileSuchText = "ORDRSP";
        }
    }
}

/*
 * Configures the generic BTE importer base for DESADV messages by supplying the DESADV parser and
 * converter and setting the subdirectory, file pattern and mail subject search text. The three
 * constructors chain from full defaults down to full injection of all six dependencies.
 */
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteDesAdvImportierer : BteImportiererBasis<BteDesAdv>
    {
        /// <summary>
        /// Default wiring with the DESADV parser and converter.
        /// </summary>
        public BteDesAdvImportierer()
            : this(new BteDesAdvZerleger(), new BteDesAdvWandler())
        {
        }

        /// <summary>
        /// Supplies default path lookup, file and directory operations and the mail attachment
        /// fetcher for the given parser and converter.
        /// </summary>
        public BteDesAdvImportierer(IBteZerlegerBasis<BteDesAdv> zerleger, IBteWandlerBasis<BteDesAdv> wandler)
            : this(
                zerleger, 
                wandler, 
                new TransferPfadErmittlerBasis(),
                new DateiBasisOperationen(),
                new VerzeichnisBasisOperationen(),
                new BteMailAnhangAusMktoAbrufer())
        {
        }

        public BteDesAdvImportierer(
            IBteZerlegerBasis<BteDesAdv> zerleger, 
            IBteWandlerBasis<BteDesAdv> wandler, 
            ITransferPfadErmittlerBasis transferPfadErmittler,
            IDateiBasisOperationen dateiBasisOperationen,
            IVerzeichnisBasisOperationen verzeichnisBasisOperationen,
            IBteMailAnhangAusMktoAbrufer bteMailAnhangAbrufer)
            : base(
                zerleger, 
                wandler, 
                transferPfadErmittler,
                dateiBasisOperationen,
                verzeichnisBasisOperationen,
                bteMailAnhangAbrufer)
        {
            // These values are set after the base constructor has run: subdirectory DesAdv, file
            // pattern *.des and subject search text DESADV.
            _Unterverzeichnis = "DesAdv";
            _Dateiendung = "*.des";
            _MailBetreffzeileSuchText = "DESADV";
        }
    }
}

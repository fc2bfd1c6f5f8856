/*
 * Reads comma-delimited FUN order response files into typed segment records with FileHelpers and
 * turns them into order head and position rows. FunOrdRspSegmentImportierer builds a
 * MultiRecordEngine over the four segment classes and chooses the class for each line from the
 * three characters after its first one. It reads through a TextReader supplied by the file
 * operations service. OrdRspImportierer treats a file as already processed by searching the ordk
 * table for its bare file name. OrdkErzeuger maps an envelope and a header segment to one Ordk,
 * and OrdpErzeuger maps each line plus the header to one Ordp, keeping the Mwst rate across calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FileHelpers;
using ElvoNex.GlobaleDefinitionen.Edi;
using GlobaleDefinitionen;
using Implementationen;
using ElvoNex.Implementationen.Edifact.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.OrdRsp.Fun;

namespace ElvoNex.Implementationen.Edifact.Import.Segmente.OrdRsp.Fun
{
    /// <summary>
    /// FileHelpers fills the fields from the comma-separated columns in declaration order, so
    /// moving a field shifts which column it receives; FieldQuoted fields are read as double-quoted
    /// values.
    /// </summary>
    [DelimitedRecordAttribute(",")]
    public class KopSegment : ISegment
    {
        [FieldQuoted()]
        public string SegmentId;
        [FieldQuoted()]
        public string MessageType;
        [FieldQuoted()]
        public string MessageNumber;
        /// <summary>
        /// Parsed with the exact pattern yyyyMMdd, eight digits with the year first; any other
        /// layout fails the read.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime MessageDate;
        [FieldQuoted()]
        public string IndicationAdminOrder;
        [FieldQuoted()]
        public string BlankOrderNumber;
        /// <summary>
        /// Kept as a trimmed string rather than converted, so this column is not checked as a date.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public string BlankOrderDate;
        [FieldQuoted()]
        public string SupplierEan;
        [FieldQuoted()]
        public string BuyerEan;
        [FieldQuoted()]
        public string DeliveryEan;
        /// <summary>
        /// Nullable, so this delivery date may be absent; OrdpErzeuger takes the first of the three
        /// dates that has a value.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? RequestedDelDate;
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? EarliestDelDate;
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? LastestDelDate;
        [FieldQuoted()]
        public string Currency;

        public string ErmittleId()
        {
            return SegmentId;
        }
    }

    [DelimitedRecordAttribute(",")]
    public class LinSegment : ISegment
    {
        [FieldQuoted()]
        public string SegmentId;
        /// <summary>
        /// Surrounding spaces are trimmed before the column is parsed as an integer.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public int LineNumber;
        [FieldQuoted()]
        [FieldTrim(TrimMode.Both)]
        public string ArtikelEan;
        [FieldTrim(TrimMode.Both)]
        public int Quantity;
        /// <summary>
        /// Carries no attributes, so the column is converted with the default decimal handling into
        /// a nullable value.
        /// </summary>
        public decimal? OrderPrice;

        public string ErmittleId()
        {
            return SegmentId;
        }
    }
}

namespace ElvoNex.Implementationen.Edifact.Import.Segmente.Fun
{
    /// <summary>
    /// Footer record with the counts of lines and quantities; it is parsed here, and the shown code
    /// does not read its values.
    /// </summary>
    [DelimitedRecord(",")]
    public class CntSegment : ISegment
    {
        [FieldQuoted()]
        public string SegmentId;
        [FieldTrim(TrimMode.Both)]
        public int TotalLineNumber;
        [FieldTrim(TrimMode.Both)]
        public int TotalLineQuantity;

        public string ErmittleId()
        {
            return SegmentId;
        }
    }

    [DelimitedRecord(",")]
    public class EnvSegment : ISegment
    {
        [FieldQuoted()]
        public string SegmentId;
        [FieldQuoted()]
        public string SenderEan;
        [FieldQuoted()]
        public string ReceiverEan;
        [FieldQuoted()]
        public string Ichref;
        /// <summary>
        /// FieldOptional lets a line end before this column; IdTest then stays null.
        /// </summary>
        [FieldOptional()]
        [FieldQuoted()]
        public bool? IdTest;

        public string ErmittleId()
        {
            return SegmentId;
        }

    }
}

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class FunOrdRspSegmentImportierer : ISegmentImportierer
    {
        private readonly IDateiBasisOperationen _DateiBasisOperationen;

        /// <summary>
        /// Gets the file operations from ObjectFabrik; the other constructor allows injecting them.
        /// </summary>
        public FunOrdRspSegmentImportierer() : this(ObjektFabrik.Erzeuge<IDateiBasisOperationen>())
        {
            
        }

        public FunOrdRspSegmentImportierer(IDateiBasisOperationen dateiBasisOperationen)
        {
            _DateiBasisOperationen = dateiBasisOperationen;
        }
        public object[] ImportiereSegmente(string dateiname)
        {
            // The engine knows the four record types but cannot tell them apart by itself, so the
            // selector set next decides per line.
            MultiRecordEngine engine = new MultiRecordEngine(typeof(EnvSegment),
                typeof(KopSegment),
                typeof(CntSegment),
                typeof(LinSegment));
            engine.RecordSelector = _SegmentTypSelector;
            return _ImportiereSegmente(dateiname, engine);
        }

        private object[] _ImportiereSegmente(string dateiname, MultiRecordEngine engine)
        {
            // Disposes the reader once reading is done; ReadStream returns the records in file
            // order as instances of the selected types.
            using(TextReader streamreader = _DateiBasisOperationen.LeseDatei(dateiname))
            {
                return engine.ReadStream(streamreader);
            }
        }

        private static Type _SegmentTypSelector(MultiRecordEngine engine, string record)
        {
            // A null or empty line gets no record type, which the MultiRecordEngine treats as a
            // line to skip.
            if (string.IsNullOrEmpty(record))
            {
                return null;
            }

            // Skips the first character, the opening quote of the quoted SegmentId column, so a
            // line starting with "ABC", compares ABC against the SegmentId constants; a line
            // shorter than four characters makes Substring throw.
            var segmentName = record.Substring(1, 3);

            switch (segmentName)
            {
                case SegmentId.Env:
                    return typeof (EnvSegment);
                case SegmentId.Kop:
                    return typeof (KopSegment);
                case SegmentId.Cnt:
                    return typeof (CntSegment);
                case SegmentId.Lin:
                    return typeof (LinSegment);
                default:
                    // A single unrecognised segment id stops the whole read with this exception.
                    throw new NotSupportedException("Unbekanntes Segment");
            }
        }
    }

    public class OrdRspImportierer : ImportiererBasis
    {
        private readonly IOrdkService _OrdkService;

        public OrdRspImportierer(IEdifactDateiImportierer importierer, IOrdkService ordkService)
            : base(importierer)
        {
            _OrdkService = ordkService;
        }

        /// <summary>
        /// Leaves the base importer to the base's parameterless constructor and creates the Ordk
        /// service directly.
        /// </summary>
        public OrdRspImportierer()
        {
            _OrdkService = new OrdkImplementation();
        }

        protected override bool _WurdeDieDateiBereitsVerarbeitet()
        {
            // Loads the ordk rows whose stored file name equals this file's, then lets the base
            // decide whether the result counts as a match.
            var vorhandene = _OrdkService.HoleAlleFuerFilter(_ServerParameter, _ErzeugeDateinamenFilter());
            return _DerDateinameWurdeInDerTabelleGefunden(vorhandene);
        }

        private IList<Filterkriterium> _ErzeugeDateinamenFilter()
        {
            return new List<Filterkriterium>
                           {
                               _ErstelleFilterkriteriumFuer(Operator.Gleich, "ordk_dateiname", Path.GetFileName(_Dateiname))
                           };
        }

        private Filterkriterium _ErstelleFilterkriteriumFuer(string op, string feldname, object wert)
        {
            var kriterium = new Filterkriterium();
            kriterium.Filtertyp = Filtertyp.FELD;
            kriterium.Operator = op;
            kriterium.Tabellenfeld = feldname;
            kriterium.Wert = wert;

            return kriterium;
        }
    }

    public class FunOrdRspImportierer : OrdRspImportierer
    {
        /// <summary>
        /// Wires the FUN file importer and a new Ordk service into the base.
        /// </summary>
        public FunOrdRspImportierer() : base(new FunOrdRspDateiImportierer(), new OrdkImplementation())
        {
        }
    }
}

namespace ElvoNex.Implementationen.Edifact.Import
{
    using System;

    public class OrdkErzeuger : IOrdkErzeuger
    {
        public Ordk Erzeuge(EnvSegment envSegment, KopSegment kopSegment, string dateiname)
        {
            var ordk = new Ordk();
            // The format is fixed to FUN; version and catalogue number are set to empty strings
            // rather than left null.
            ordk.ordk_format = "FUN";
            ordk.ordk_dateiname = Path.GetFileName(dateiname);
            ordk.ordk_erstelldatum = kopSegment.MessageDate;
            // The header's message number fills both the supplier job number and the message id.
            ordk.ordk_auftragsnummer_lieferant = kopSegment.MessageNumber;
            ordk.ordk_nachrichtenid = kopSegment.MessageNumber;
            ordk.ordk_nachrichtentyp = Nachrichtentyp.ORDRSP.ToString();
            ordk.ordk_version = string.Empty;
            ordk.ordk_katalognr = string.Empty;
            // Sender and receiver come from the envelope, while the three GLN fields come from the
            // header segment.
            ordk.ordk_ersteller = envSegment.SenderEan;
            ordk.ordk_empfaenger = envSegment.ReceiverEan;
            ordk.ordk_gln_lieferant = kopSegment.SupplierEan;
            ordk.ordk_gln_kunde = kopSegment.BuyerEan;
            ordk.ordk_gln_lieferort = kopSegment.DeliveryEan;
            // Creation and edit timestamps both come from DatumsBereitsteller, not from the file;
            // the file's own date is ordk_erstelldatum.
            ordk.ordk_anlagedatum = DatumsBereitsteller.Jetzt();
            ordk.ordk_editdat = DatumsBereitsteller.Jetzt();
            ordk.Status = ElementStatus.Neu;
            return ordk;
        }
    }

    public class OrdpErzeuger : IOrdpErzeuger
    {
        private readonly IMwstService _MwstService;
        private decimal? _Mwst;

        public OrdpErzeuger() : this(new MwstImplementation())
        {
        }

        public OrdpErzeuger(IMwstService mwstService)
        {
            _MwstService = mwstService;
        }

        public Ordp Erzeuge(ServerParameter serverParameter, global::ElvoNex.Implementationen.Edifact.Import.Segmente.OrdRsp.Fun.LinSegment linSegment, global::ElvoNex.Implementationen.Edifact.Import.Segmente.OrdRsp.Fun.KopSegment kopSegment)
        {
            // The rate is fetched once per OrdpErzeuger instance and reused for every later line;
            // if the service returns a null rate, it is fetched again on the next call because
            // HasValue stays false.
            if (!_Mwst.HasValue)
            {
                _Mwst = _ErmittleMwst(serverParameter);
            }

            var ordp = new Ordp();
            ordp.ordp_mandant = serverParameter.Mandant;
            ordp.ordp_editor = serverParameter.Editor;
            ordp.ordp_editdat = DatumsBereitsteller.Jetzt();
            ordp.ordp_ean = linSegment.ArtikelEan;
            ordp.ordp_mwst_proz = _Mwst;
            ordp.ordp_liefertermin = _ErmittleLieferdatum(kopSegment);
            ordp.ordp_aktion = string.Empty;
            // Each new position starts with status 0 and an empty action, marked Neu for saving.
            ordp.ordp_status = 0;
            ordp.ordp_menge = linSegment.Quantity;
            // The net purchase price is the line's OrderPrice, and its currency comes from the
            // header; the selling currency is left empty.
            ordp.ordp_ek_netto = linSegment.OrderPrice;
            ordp.ordp_ek_waer = kopSegment.Currency;
            ordp.ordp_vk_waer = string.Empty;
            ordp.Status = ElementStatus.Neu;
            return ordp;
        }

        private decimal? _ErmittleMwst(ServerParameter serverParameter)
        {
            // Asks the Mwst service for the record of mwkz type 1 for the caller's mandant and
            // returns its rate.
            var datensatz = _MwstService.HoleFuerMandantUndMwkzTyp(serverParameter, 1);
            return datensatz.mwst_proz;
        }

        /// <summary>
        /// Picks the requested date first, then the earliest, then the latest; e.g. no requested
        /// date but an earliest one gives the earliest, and with none of the three the result is
        /// null.
        /// </summary>
        private DateTime? _ErmittleLieferdatum(KopSegment kopSegment)
        {
            if (kopSegment.RequestedDelDate.HasValue)
            {
                return kopSegment.RequestedDelDate;
            }
            if (kopSegment.EarliestDelDate.HasValue)
            {
                return kopSegment.EarliestDelDate;
            }
            return kopSegment.LastestDelDate;
        }
    }
}

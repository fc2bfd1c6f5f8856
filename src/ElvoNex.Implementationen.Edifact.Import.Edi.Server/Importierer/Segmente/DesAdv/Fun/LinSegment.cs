/*
 * Describes one line-item record of a DESADV file for FileHelpers, with comma-separated columns
 * bound in declaration order. It covers the article, the dispatched quantity, and the supplier and
 * buyer order references with their dates. It also holds a reported quantity difference with its
 * type and change reason.
 */
using System;
using FileHelpers;
using ElvoNex.Implementationen.Edifact.Fun;

namespace ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun
{
    [DelimitedRecord(",")]
    public class LinSegment: ISegment
    {
        [FieldQuoted]
        public string SegmentId;

        /// <summary>
        /// Numeric columns are trimmed on both sides, so padding such as " 12 " still parses as 12.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public int LineNumber;

        [FieldQuoted]
        public string ArtikelType;

        [FieldQuoted]
        public string ArtikelIdentifier;

        [FieldTrim(TrimMode.Both)]
        public int DispatchQuantity;

        [FieldQuoted]
        public string OrderNumberSupplier;

        /// <summary>
        /// This field is nullable, so an empty column leaves null; LineNumber and DispatchQuantity
        /// have no such fallback.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public int? LineNumberOnOrderSupplier;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? OrderDateSupplier;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? RequestedDeliveryDateSupplier;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? EarliestDeliveryDateSupplier;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? LastestDeliveryDateSupplier;

        [FieldQuoted]
        public string OrderNumberBuyer;

        [FieldTrim(TrimMode.Both)]
        public int? LineNumberOnOrderBuyer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? OrderDateBuyer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? RequestedDeliveryDateBuyer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? EarliestDeliveryDateBuyer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? LastestDeliveryDateBuyer;

        [FieldQuoted]
        public string Notificationcode;

        /// <summary>
        /// Null when the column is empty; otherwise the trimmed number.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public int? QuantityDifference;

        [FieldQuoted]
        public string DifferenceType;

        [FieldQuoted]
        public string ChangeReasonType;

        [FieldQuoted]
        public string ChangeReasonDescription;

        /// <summary>
        /// Returns the first column's content, the code processors use to dispatch segments.
        /// </summary>
        public string ErmittleId()
        {
            return SegmentId;
        }
    }
}

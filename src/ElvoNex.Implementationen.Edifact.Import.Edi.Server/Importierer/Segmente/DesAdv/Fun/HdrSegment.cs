/*
 * Describes one header line of a DESADV file as FileHelpers reads it. The comma-separated columns
 * are bound to the public fields in declaration order, with text in quotes and dates as yyyyMMdd.
 * Besides message number and dates, it carries supplier and buyer order references and the parties
 * involved in the dispatch. ErmittleId exposes the segment code so processors can dispatch on it.
 */
using System;
using ElvoNex.Implementationen.Edifact.Fun;
using FileHelpers;

namespace ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun
{
    [DelimitedRecord(",")]
    public class HdrSegment: ISegment
    {

        /// <summary>
        /// This is the first column, holding the segment code without its quotes, and it is what
        /// ErmittleId returns. Moving any field changes which column it reads, because FileHelpers
        /// binds by declaration order.
        /// </summary>
        [FieldQuoted]
        public string SegmentId;

        [FieldQuoted]
        public string MessageType;

        [FieldQuoted]
        public string MessageNumber;

        /// <summary>
        /// This date is not nullable, so unlike the later dates it has no null to hold an empty
        /// column.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime MessageDate;

        [FieldQuoted]
        public string DispatchType;

        /// <summary>
        /// Nullable dates come back null when their column is empty; a filled column must match
        /// yyyyMMdd.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? DispatchDate;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? DeliveryDate;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? PickUpDate;

        /// <summary>
        /// This is the supplier-side order reference, followed by its order date and
        /// delivery-window dates. The buyer-side block after it mirrors the same fields.
        /// </summary>
        [FieldQuoted]
        public string OrderNumberSupplier;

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

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? OrderDateBuyer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? RequestedDeliveryDateBuyer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? EarliestDeliveryDateBuyer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? LastestDeliveryDateBuyer;

        /// <summary>
        /// Supplier and buyer are given only as type and identifier. The delivery, destination and
        /// pick-up parties that follow add name, street, city, postcode and country.
        /// </summary>
        [FieldQuoted]
        public string SupplierType;

        [FieldQuoted]
        public string SupplierIdentifier;

        [FieldQuoted]
        public string BuyerType;

        [FieldQuoted]
        public string BuyerIdentifier;

        [FieldQuoted]
        public string DeliveryType;

        [FieldQuoted]
        public string DeliveryIdentifier;

        [FieldQuoted]
        public string DeliveryName;

        [FieldQuoted]
        public string DeliveryStreetAndNr;

        [FieldQuoted]
        public string DeliveryCity;

        [FieldQuoted]
        public string DeliveryPostcode;

        [FieldQuoted]
        public string DeliveryCountry;

        [FieldQuoted]
        public string DestinationType;

        [FieldQuoted]
        public string DestinationIdentifier;

        [FieldQuoted]
        public string DestinationName;

        [FieldQuoted]
        public string DestinationStreetAndNr;

        [FieldQuoted]
        public string DestinationCity;

        [FieldQuoted]
        public string DestinationPostcode;

        [FieldQuoted]
        public string DestinationCountry;

        [FieldQuoted]
        public string PickUpType;

        [FieldQuoted]
        public string PickUpIdentifier;

        [FieldQuoted]
        public string PickUpName;

        [FieldQuoted]
        public string PickUpStreetAndNr;

        [FieldQuoted]
        public string PickUpCity;

        [FieldQuoted]
        public string PickUpPostcode;

        [FieldQuoted]
        public string PickUpCountry;

        /// <summary>
        /// Gives the segment code so a processor can dispatch on it without knowing the concrete
        /// class.
        /// </summary>
        public string ErmittleId()
        {
            return SegmentId;
        }
    }
}

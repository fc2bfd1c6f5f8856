/*
 * Data holder for one invoice and goods-receipt pairing with its open quantities and prices, as
 * filled by InvoiceWeZuordnungMapper. Its IAbbildung members are present, but they are either left
 * unset or throw NotSupportedException.
 */
using GlobaleDefinitionen;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GlobaleDefinitionen
{
    public class InvoiceWeZuordnung : IAbbildung, INotifyPropertyChanged
    {
        #region Eigenschaften

        public short KeyIvok { get; set; }
        public short KeyIvop { get; set; }
        public int KeyIvod { get; set; }
        public int KeyWkop { get; set; }
        public short KeyWpar { get; set; }
        public int KeyWpag { get; set; }
        public int ReMengeOffen { get; set; }
        public int WeMengeOffen { get; set; }
        public DateTime Rechnungsdatum { get; set; }
        public string RechnungsnrLief { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal EkNetto { get; set; }
        public decimal Kosten { get; set; }
        public byte Mandant { get; set; }
        /// <summary>
        /// Not filled by InvoiceWeZuordnungMapper; it stays 0 unless a caller sets it.
        /// </summary>
        public decimal EkNettoWeMitAnreizpraemie { get; set; }
        public int KeyAkez { get; set; }
        public int KeyLief { get; set; }
        public int KeyFili { get; set; }
        public DateTime Wareneingangsdatum { get; set; }
        public string WkopBeig { get; set; }
        
        /// <summary>
        /// Declared as int although the mapper reads the column as short; the short value widens
        /// without loss.
        /// </summary>
        public int AgruKeySaison { get; set; }

        public string AgruWarengrp { get; set; }
    
        #endregion Eigenschaften
    
        #region Interfaces
    
        #region INotifyPropertyChanged
    
        /// <summary>
        /// The auto-implemented setters do not raise this event, so subscribers get no change
        /// notifications from them.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    
        #endregion INotifyPropertyChanged
    
        #region IAbbildung
    
        /// <summary>
        /// These private setters are not called inside the class, so Kennzeichen through
        /// Anzeigetext stay null.
        /// </summary>
        public IComparable Kennzeichen { get; private set; }
        public string Kennzeichentext { get; private set; }
        public object Schluessel { get; private set; }
        public string Bezeichnung { get; private set; }
        public string Anzeigetext { get; private set; }
        /// <summary>
        /// Throws NotSupportedException, as does SetzeAusgewaehltOhnePropertyChanged.
        /// </summary>
        public void AktualisiereZuletztgeaendert(ServerParameter serverParameter)
        {
            throw new NotSupportedException();
        }
    
        #endregion IAbbildung
    
        #region IAbbildung_3
    
        /// <summary>
        /// Like the other privately set members, ID is never assigned and stays null.
        /// </summary>
        public Dictionary<string, object> ID { get; private set; }

        public ElementStatus Status { get; set; }

        public Func<Dictionary<string, object>, Type, IAbbildung> Suchen { get; set; }

        public bool Ausgewaehlt { get; set; }
        public bool NichtAusgewaehlt { get; set; }
        public void SetzeAusgewaehltOhnePropertyChanged(bool ausgewaehlt)
        {
            throw new NotSupportedException();
        }

        #endregion IAbbildung_3
    
        #endregion Interfaces
    }
}

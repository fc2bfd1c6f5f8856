/*
 * Base for mapped data objects. Derived classes supply key, label and ID values; the base builds
 * ID dictionaries from name/value pairs and raises PropertyChanged only when a setter really
 * changes a field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// IsReference keeps object identity and cycles intact when serialized; of the members here,
    /// only Status is a data member.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class AbbildungBasis : IAbbildungBasis
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [IgnoreDataMember]
        public abstract IComparable Kennzeichen { get; }

        [IgnoreDataMember]
        public abstract object Schluessel { get; }

        [IgnoreDataMember]
        public abstract string Bezeichnung { get; }

        [IgnoreDataMember]
        public Dictionary<string, object> ID
        {
            get { return _ErmittleID(); }
        }

        [DataMember]
        public ElementStatus Status { get; set; }

        protected abstract Dictionary<string, object> _ErmittleID();

        protected Dictionary<string, object> ErzeugeID(params object[] namenUndWerte)
        {
            var id = new Dictionary<string, object>();
            // Arguments run name, value: ("a", 1, "b", 2) gives {a: 1, b: 2}. An odd trailing name
            // is ignored, a repeated name keeps its last value, and a non-string name throws
            // InvalidCastException.
            for (var i = 0; i + 1 < namenUndWerte.Length; i += 2)
            {
                id[(string)namenUndWerte[i]] = namenUndWerte[i + 1];
            }
            return id;
        }

        protected void CheckPropertyChanged<T>(Expression<Func<T>> eigenschaft, ref T feld, T wert)
        {
            // The lambda must name a property directly, as in () => Name; any other body fails the
            // MemberExpression cast.
            CheckPropertyChanged(((MemberExpression)eigenschaft.Body).Member.Name, ref feld, ref wert);
        }

        protected void CheckPropertyChanged<T>(string eigenschaft, ref T feld, ref T wert)
        {
            // Equal values leave the field as it is and raise no event.
            if (EqualityComparer<T>.Default.Equals(feld, wert))
            {
                return;
            }
            feld = wert;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(eigenschaft));
        }

        protected string ErmittleFehlermeldung(string eigenschaft, IPruefung pruefung, object element)
        {
            return pruefung.Pruefe(element, eigenschaft).ToString();
        }
    }
}

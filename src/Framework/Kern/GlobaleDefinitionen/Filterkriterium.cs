/*
 * One filter condition made of an operator, a field name and a value; the field name can come from
 * a string or from a property lambda.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    [DataContract]
    public class Filterkriterium
    {
        [DataMember]
        public Filtertyp Filtertyp { get; set; }

        [DataMember]
        public string Operator { get; set; }

        [DataMember]
        public string Tabellenfeld { get; set; }

        [DataMember]
        public object Wert { get; set; }

        public static Filterkriterium FilterkriteriumFuer(Filtertyp filtertyp, string op, string tabellenfeld, object wert)
        {
            return new Filterkriterium { Filtertyp = filtertyp, Operator = op, Tabellenfeld = tabellenfeld, Wert = wert };
        }

        public static Filterkriterium FilterkriteriumFuer<T>(Filtertyp filtertyp, string op, Expression<Func<T, object>> feld, object wert)
        {
            // Example: x => x.akek_rabatt gives the field name "akek_rabatt".
            return FilterkriteriumFuer(filtertyp, op, _ErmittleName(feld.Body), wert);
        }

        private static string _ErmittleName(Expression ausdruck)
        {
            // Value-type properties arrive wrapped in a Convert node because of the object return
            // type, so that node is unwrapped here.
            if (ausdruck is UnaryExpression unaer)
            {
                return _ErmittleName(unaer.Operand);
            }
            // Only the last member counts, so x => x.a.b gives "b"; method calls or constants
            // throw InvalidCastException.
            return ((MemberExpression)ausdruck).Member.Name;
        }
    }
}

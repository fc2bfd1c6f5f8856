/*
 * Defines fixed code values for EDIFACT segments: party functions, a price type, price qualifiers
 * and a reference qualifier. Each class has a private constructor, so only its static instances
 * exist. Each one converts implicitly to its code string, so it can be passed where a string is
 * expected. For example, ParteiFunktionKennzeichner.Kaeufer gives "BY".
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class ParteiFunktionKennzeichner
    {
        private readonly string _Kennzeichner;

        /// <summary>
        /// These party roles are the values that NameUndAdresse takes as its first element.
        /// </summary>
        public static ParteiFunktionKennzeichner Lieferant = new ParteiFunktionKennzeichner("SU");
        public static ParteiFunktionKennzeichner Kaeufer = new ParteiFunktionKennzeichner("BY");
        public static ParteiFunktionKennzeichner Rechnungsempfaenger = new ParteiFunktionKennzeichner("IV");
        public static ParteiFunktionKennzeichner Lieferanschrift = new ParteiFunktionKennzeichner("DP");
        public static ParteiFunktionKennzeichner FinalerEmpfaenger = new ParteiFunktionKennzeichner("UC");

        private ParteiFunktionKennzeichner(string kennzeichner)
        {
            _Kennzeichner = kennzeichner;
        }

        public override string ToString()
        {
            return _Kennzeichner;
        }

        /// <summary>
        /// Converting a null reference throws NullReferenceException, because ToString is called on
        /// it.
        /// </summary>
        public static implicit operator string(ParteiFunktionKennzeichner kennzeichner)
        {
            return kennzeichner.ToString();
        }
    }

    public class PreisAngabe
    {
        private readonly string _Kennzeichner;

        /// <summary>
        /// EUP is the only price type defined.
        /// </summary>
        public static PreisAngabe ErwarteterStueckPreis = new PreisAngabe("EUP");

        private PreisAngabe(string kennzeichner)
        {
            _Kennzeichner = kennzeichner;
        }

        public override string ToString()
        {
            return _Kennzeichner;
        }

        /// <summary>
        /// Like the other code classes, this turns the instance into its code string through
        /// ToString.
        /// </summary>
        public static implicit operator string(PreisAngabe kennzeichner)
        {
            return kennzeichner.ToString();
        }

    }

    public class PreisKennzeichner
    {
        private readonly string _Kennzeichner;

        /// <summary>
        /// The two price qualifiers stand for net and gross calculation.
        /// </summary>
        public static PreisKennzeichner KalkulationNetto = new PreisKennzeichner("AAA");
        public static PreisKennzeichner KalkulationBrutto = new PreisKennzeichner("AAB");

        private PreisKennzeichner(string kennzeichner)
        {
            _Kennzeichner = kennzeichner;
        }

        public override string ToString()
        {
            return _Kennzeichner;
        }

        public static implicit operator string(PreisKennzeichner kennzeichner)
        {
            return kennzeichner.ToString();
        }
    }

    public class ReferenzCodeKennzeichner
    {
        private readonly string _Kennzeichner;

        /// <summary>
        /// KaeuferAuftragNummer, code "ON", is the only reference qualifier defined.
        /// </summary>
        public static ReferenzCodeKennzeichner KaeuferAuftragNummer = new ReferenzCodeKennzeichner("ON");

        private ReferenzCodeKennzeichner(string kennzeichner)
        {
            _Kennzeichner = kennzeichner;
        }

        public override string ToString()
        {
            return _Kennzeichner;
        }

        public static implicit operator string(ReferenzCodeKennzeichner codeKennzeichner)
        {
            return codeKennzeichner.ToString();
        }
    }

}

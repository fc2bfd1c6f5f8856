/*
 * Maps the edem rows of one Mandant into Edem objects for reading only. The key check and both
 * parameter builders throw NotSupportedException, so no save or delete goes through this mapper.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class EdemMapper : DatenMapper<Edem>, IEdemMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Returns all edem rows of the Mandant, and callers choose among them.
            _SqlSelectAlle = "SELECT * FROM dbo.edem WHERE edem_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Edem element)
        {
            throw new NotSupportedException();
        }

        public override Edem ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Copies eleven columns, keeping the mixed-case column names exactly as written.
            // edem_edem is read as decimal and edem_Passives_Ftp as bool.
            return new Edem
            {
                edem_mandant = _ErmittleWert<byte>(datensatz, "edem_mandant"),
                edem_edem = _ErmittleWert<decimal>(datensatz, "edem_edem"),
                edem_format = _ErmittleWert<string>(datensatz, "edem_format"),
                edem_Server1 = _ErmittleWert<string>(datensatz, "edem_Server1"),
                edem_Pfad_Order = _ErmittleWert<string>(datensatz, "edem_Pfad_Order"),
                edem_Pfad_DesAdv = _ErmittleWert<string>(datensatz, "edem_Pfad_DesAdv"),
                edem_Pfad_Kataloge = _ErmittleWert<string>(datensatz, "edem_Pfad_Kataloge"),
                edem_Pfad_bilder = _ErmittleWert<string>(datensatz, "edem_Pfad_bilder"),
                edem_Login = _ErmittleWert<string>(datensatz, "edem_Login"),
                edem_Password_private = _ErmittleWert<string>(datensatz, "edem_Password_private"),
                edem_Passives_Ftp = _ErmittleWert<bool>(datensatz, "edem_Passives_Ftp"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Edem element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Edem element)
        {
            throw new NotSupportedException();
        }
    }
}

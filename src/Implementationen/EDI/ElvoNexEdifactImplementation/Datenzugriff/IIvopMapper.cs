/*
 * Data mapper for Ivop with two updates that take only server parameters.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IIvopMapper : IDatenMapper<Ivop>
    {
        void AktualisiereArtikeldaten(ServerParameter parameter);
        void AktualisiereStatus(ServerParameter serverParameter);
    }
}

/*
 * Error numbers, where Normal is the default for plain text errors.
 */
namespace GlobaleDefinitionen
{
    public enum FehlerNummer
    {
        Normal = 0,
        EintragBereitsVorhanden = 1,
        EntityWurdeBereitsImportiert = 2,
        OperationNichtMoeglich = 3
    }
}

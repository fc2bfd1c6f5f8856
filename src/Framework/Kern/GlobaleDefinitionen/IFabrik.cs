/*
 * Factory contract: create an object for a requested type, optionally passing a parameter.
 */
namespace GlobaleDefinitionen
{
    public interface IFabrik
    {
        T Erzeuge<T>() where T : class;

        T Erzeuge<T>(object parameter) where T : class;
    }
}

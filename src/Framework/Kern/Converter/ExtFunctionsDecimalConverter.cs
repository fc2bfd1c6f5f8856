namespace ExtFunctions.FileHelpers
{
    public class DecimalConverter : global::GlobaleDefinitionen.DecimalConverter
    {
    }
}

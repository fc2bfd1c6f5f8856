/*
 * Marker attribute for mandatory properties, carrying no data.
 */
using System;

namespace GlobaleDefinitionen
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MandatoryAttribute : Attribute
    {
    }
}

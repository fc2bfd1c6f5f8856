/*
 * Marker attribute for key properties; it carries no data.
 */
using System;

namespace GlobaleDefinitionen
{
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
    }
}

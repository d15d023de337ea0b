/*
 * Marker attribute for properties, allowed at most once each, carrying no data.
 */
using System;

namespace Toggling
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class OperandsAttribute : Attribute {}
}

/*
 * Wraps a city name string as a typed single value held by the SingleValueString base.
 */
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines
{
    public class City : SingleValueString
    {
        public City(string  value): base(value)
        {
        }
    }
}

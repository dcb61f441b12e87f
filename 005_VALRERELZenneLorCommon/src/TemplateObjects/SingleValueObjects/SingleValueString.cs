using System;

namespace VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects
{
    /// <summary>
    /// Base for a type that is one piece of text, such as a city or a ZIP code, so each piece has
    /// a type of its own.
    /// </summary>
    [Serializable]
    public class SingleValueString
    {
        public string Value { get; set; }

        public SingleValueString(string value)
        {
            Value = value;
        }
    }
}

/*
 * Attaches a string to enum members and reads it back through reflection.
 */
using System;

namespace CCD.DAL
{
    public class StringValueAttribute : Attribute
    {

        public StringValueAttribute(string value)
        {
            
            StringValue = value;
        }
        public string StringValue { get; protected set; }

    }
    public static class ExtensionClassccd
    {
        public static string GetccdStringValue(this Enum value)
        {
            
            Type type = value.GetType();

            
            // For a combined flags value or an undefined number, no field has that name, so
            // fieldInfo is null.
            System.Reflection.FieldInfo fieldInfo = type.GetField(value.ToString());

            
           StringValueAttribute[] attribs = fieldInfo.GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[]; 
            return attribs.Length > 0 ? attribs[0].StringValue : null;
        }
    }
}

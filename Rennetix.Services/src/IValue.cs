namespace Rennetix.Services
{
    /// <summary>
    /// Interface providing value and unit members.
    /// </summary>
    public interface IValue
    {
        /// <summary>
        /// Value member
        /// </summary>        
        string Value { get; }

        /// <summary>
        /// Unit member
        /// </summary>        
        string DefaultUnit { get; }

        /// <summary>
        /// Look for the date of the last updated value.
        /// </summary>
        System.DateTime LastUpdateDate
        { get; }

        /// <summary>
        /// Used for services that support unit switching, return the formatted string according to the right unit.
        /// 
        /// See remarks for more information.
        /// </summary>
        /// <returns>
        /// formatted string : string value, unit member (ex: 4kW).
        /// </returns>
        /// <remarks>
        /// 
        /// In UDP Context, the ToFormattedString() methods are ok to print a value in its default unit.
        /// For example a service which has a default unit "kW" :
        /// 
        /// -> ToFormattedString() gives "500 kW".
        /// 
        /// If the unit switching is activated in service configuration, use :
        /// ToFormattedString("W") to get value converted in W. (value*1000). ToFormattedString("W") will give "500000 W"
        /// ToFormattedString("kW")  will give "500 kW".
        /// ToFormattedString("MW") will give "0.5 MW".
        /// </remarks>
        string ToFormattedString();
       
        /// <summary>
        /// 
        /// Returns the formatted string according to the format supplied (for example : use std format "N0");
        /// ToFormattedString("N0");
        /// Gives something like "1234 W" rather than "1234.235342423 W".
        /// 
        /// See ToFormattedString for more information.
        /// </summary>
        /// <param name="format">the format</param>
        /// <returns>
        /// formatted string : string value, unit member (ex: 4_000kW).
        /// </returns>
        string ToFormattedString(string format);

        /// <summary>
        /// Use the provider (localization) that was given to format the output.
        /// ex :  ToFormattedString(new System.Globalization.CultureInfo("fr-FR"));
        /// 
        /// See ToFormattedString for more information.
        /// </summary>
        string ToFormattedString(System.IFormatProvider provider);

        /// <summary>
        /// Use both format and provider in the formatering.
        /// 
        /// See ToFormattedString for more information.
        /// </summary>
        string ToFormattedString(string format, System.IFormatProvider provider);

        /// <summary>
        /// Service name member
        /// </summary>
        string ServiceName { get; }
    }
}

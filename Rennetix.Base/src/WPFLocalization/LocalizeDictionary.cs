/*
 * Resolves a resource by loading the named assembly, building the base name from its simple name,
 * and asking a new ResourceManager for the key in the culture passed in.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Rennetix.WPFLocalization
{
    /// <summary>
    /// Looks up localized resources of an assembly by dictionary name (the resources
    /// "{assembly}.Properties.{dictionary}") in the current culture.
    /// </summary>
    public class LocalizeDictionary
    {
        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        public CultureInfo Culture { get; set; } = Thread.CurrentThread.CurrentUICulture;

        public T GetLocizedObject<T>(string assemblyName, string dictionaryName, string key, CultureInfo culture)
        {
            Assembly assembly = Assembly.Load(new AssemblyName(assemblyName));
            string baseName = assembly.GetName().Name + ".Properties." + dictionaryName;
            try
            {
                // Example: assembly Foo with dictionary Strings reads Foo.Properties.Strings; if
                // no resource set exists for the culture or its fallbacks, default(T) is returned.
                return (T)new ResourceManager(baseName, assembly).GetObject(key, culture);
            }
            catch (MissingManifestResourceException)
            {
                return default(T);
            }
        }
    }
}

using System.Collections.Generic;

namespace Rennetix.Base.GenericPropertyDefine
{
    /// <summary>
    /// The properties that a GenericClassUseDescriptor exposes, with their display names (null: the
    /// property names are shown).
    /// </summary>
    public class ClassDescriptorInformation
    {
        public IList<string> PropertiesNames { get; set; } = new List<string>();

        public IList<string> PropertiesDisplayNames { get; set; }
    }
}

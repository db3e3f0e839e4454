// Stand-in for the embedded resources of System.Data.Entity that Mono's build of it does not carry:
// hands them out from this assembly when System.Data.Entity asks for one and does not find it.
using System;
using System.Reflection;

namespace EdmSchemas
{
    public static class EdmSchemaResources
    {
        private static bool s_installed;

        /// <summary>Answers the resource look-ups of System.Data.Entity that fail; once per process.</summary>
        public static void Install()
        {
            if (s_installed) return;
            s_installed = true;
            Assembly own = typeof(EdmSchemaResources).Assembly;
            AppDomain.CurrentDomain.ResourceResolve += (sender, args) => own.GetManifestResourceInfo(args.Name) != null ? own : null;
        }
    }
}

namespace Ixvetia.Common.Misc.Extensions {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;


    public static class TypeExtension {

        /// <summary>
        /// Gets the known type list from de requested type.
        /// </summary>
        /// <remarks>
        /// Used in DataContext in order to convert an user servce IPlant to service merge Plant..
        /// </remarks>
        /// <param name="source">Concrete user service type.</param>
        /// <returns>Plant list not null.</returns>
        public static IList<Type> GetKnownTypes( this Type source )
        {
            List<Type> list = new List<Type>();
            // The calling assembly is the one that invoked this method, so the result depends on
            // where it is called from.
            foreach( Module module in Assembly.GetCallingAssembly().GetModules() )
            {
                // The source type itself also passes IsAssignableFrom, so it is included when it
                // lives in that assembly.
                foreach( Type type in module
                                     .GetTypes()
                                     .Where(type => source.IsAssignableFrom(type)) )
                {
                    list.Add(type);
                }
            }
            return list;
        }

    }
}

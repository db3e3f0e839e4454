/*
 * Maps model classes to short type codes and turns a code back into the name of its constant. Both
 * methods use the public constants of this class as the single table of codes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    public static class ModelType
    {
        public const string Variable = "VAR";
        public const string FunctionalNode = "NF";
        public const string HierarchicalNode = "NOD";
        public const string Category = "CAT";
        public const string Device = "DEVICE";

        #region Methods

        public static string FindPropertyName(string propertyValue)
        {
            // Scans the public fields of this class by reflection and compares each value with the
            // input. For "NF" the match is FunctionalNode, and that field's name is returned. When
            // nothing matches, FirstOrDefault yields null, which is passed to Maybe.
            return typeof(ModelType).GetFields().FirstOrDefault(field=> field.GetValue(null).Equals(propertyValue)).Maybe(field=>field.Name);
        }

        public static string FindModeType(BaseModel model)
        {
            // Starts from the variable code, so any model not matched below, including subclasses
            // of the listed types, is reported as "VAR".
            var propertyValue = ModelType.Variable;
            // The comparison is on the exact runtime type; a null model throws here.
            if (model.GetType() == typeof(FunctionalNode))
            {
                propertyValue = ModelType.FunctionalNode;
            }
            else if (model.GetType() == typeof(HierarchyNode))
            {
                propertyValue = ModelType.HierarchicalNode;
            }
            else if (model.GetType() == typeof(Category))
            {
                propertyValue = ModelType.Category;
            }
            else if (model.GetType() == typeof(Models.Device))
            {
                propertyValue = ModelType.Device;
            }
            return propertyValue;
        }

        #endregion
    }
}

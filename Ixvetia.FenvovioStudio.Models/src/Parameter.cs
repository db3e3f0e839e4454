/*
 * Describes a parameter model that can be serialized by data contract and copied. It stores its
 * values, a data type, an origin and a list of category ids. The copy constructor and Copy() work
 * together to produce a new instance whose value object and category list are not shared with the
 * source.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Parameter:BaseModel
    {
        AttributeValue p_Values;
        ParameterDataType p_Type;
        Origin p_Origin;
        ObservableCollection<string> p_IdCategories;

        /// <summary>
        /// Starts with an empty AttributeValue, the String type, Origin.None and an empty category
        /// list, so none of these is null on a freshly built instance.
        /// </summary>
        public Parameter()
            : base()
        {
            Values = new AttributeValue();
            Type = ParameterDataType.String;
            this.Origin = Origin.None;
            IdCategories = new ObservableCollection<string>();
        }

        public Parameter(Parameter model)
            : base(model)
        {
            // Clones through AttributeValue.Copy(); if that returns something other than an
            // AttributeValue, the "as" cast stores null. A null model.Values throws
            // NullReferenceException here.
            this.Values = model.Values.Copy() as AttributeValue;
            this.Type = model.Type;
            this.Origin = model.Origin;
            // Builds a new collection holding the same id strings, so adding or removing ids on
            // the copy leaves the source untouched.
            this.IdCategories = new ObservableCollection<string>(model.IdCategories);
        }

        [DataMember]
        public AttributeValue Values
        {
            get { return p_Values; }
            set { p_Values = value; }
        }
        
        [DataMember]
        public ParameterDataType Type
        {
            get { return p_Type; }
            set { p_Type = value; }
        }
        [DataMember]
        public Origin Origin
        {
            get { return p_Origin; }
            set { p_Origin = value; }
        }
        
        [DataMember]
        public ObservableCollection<string> IdCategories
        {
            get { return p_IdCategories; }
            set { p_IdCategories = value; }
        }


        /// <summary>
        /// Returns the copy typed as object, so callers must cast it back to Parameter.
        /// </summary>
        public override object Copy()
        {
            return new Parameter(this);
        }
    }
}

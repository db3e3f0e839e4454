/*
 * Gives an object a dynamic property list for TypeDescriptor-based tools such as property grids.
 * Every ICustomTypeDescriptor member except the property ones delegates to TypeDescriptor with
 * noCustomTypeDesc set, so it returns the class's static metadata. GetProperties builds one
 * GenericDescriptor for each name in the supplied ClassDescriptorInformation, each bound to this
 * instance cast to T.
 */
using System;
using System.ComponentModel;

namespace Rennetix.Base.GenericPropertyDefine
{
    public class GenericClassUseDescriptor<T> : ICustomTypeDescriptor
        where T : class,IGenericDescriptorValue
    {
        ClassDescriptorInformation _ClassDescriptorInformation = null;
        PropertyDescriptorCollection _PropertyDescriptorCollection = null;

        public GenericClassUseDescriptor(ClassDescriptorInformation _ClassDescriptorInformation)
        {
            this._ClassDescriptorInformation = _ClassDescriptorInformation;
        }


        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Every descriptor reads and writes this same object.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// The attribute filter is ignored; the full list is always returned.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        public virtual PropertyDescriptorCollection GetProperties()
        {
            // Rebuilt on each call, so changes to the name lists show up the next time properties
            // are requested; with no information, the collection is empty.
            _PropertyDescriptorCollection = new PropertyDescriptorCollection(null);
            // When display names are given, they are indexed in step with PropertiesNames, so that
            // list needs at least as many entries in the same order; without them, the property
            // name is also used as the display name.
            if (_ClassDescriptorInformation != null)
            {
                // 每個屬性都會用到
                for (int i = 0; i < _ClassDescriptorInformation.PropertiesNames.Count; i++)
                {
                    // 建立實際的Descriptor
                    GenericDescriptor<T> ddp =
                        new GenericDescriptor<T>(this as T, 
                            _ClassDescriptorInformation.PropertiesNames[i],
                            _ClassDescriptorInformation.PropertiesDisplayNames!=null?_ClassDescriptorInformation.PropertiesDisplayNames[i]:_ClassDescriptorInformation.PropertiesNames[i]);

                    _PropertyDescriptorCollection.Add(ddp);
                }
            }
            return _PropertyDescriptorCollection;
        }
    }
}

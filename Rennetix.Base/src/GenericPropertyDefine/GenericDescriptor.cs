/*
 * A read-only PropertyDescriptor that takes its value from the wrapped model. GetValue passes both
 * the descriptor and the component to Model.GetValue, so one model can supply values for many
 * descriptors that differ by name. The display name defaults to Name. SetValue and ResetValue do
 * nothing, and IsReadOnly is always true.
 */
using System;
using System.ComponentModel;

namespace Rennetix.Base.GenericPropertyDefine
{
    public class GenericDescriptor<T> : PropertyDescriptor where T : IGenericDescriptorValue
    {
        public T Model
        {
            get { return _Model; }
            private set { _Model = value; }
        }

        /// <summary>
        /// Uses Name as the display name as well.
        /// </summary>
        public GenericDescriptor(T _Model, string Name)
            : this(_Model, Name, Name)
        {
        }

        #region 私有成员
        private string _DisplayName = "";
        private T _Model=default(T); 
        #endregion

        /// <summary>
        /// Passes an empty attribute array to the base; the name is stored there and read back
        /// through base.Name.
        /// </summary>
        public GenericDescriptor(T _Model, string Name, string _DisplayName)
            : base(Name, new Attribute[0])
        {
            this._Model = _Model;
            this._DisplayName = _DisplayName;
        }

        public override AttributeCollection Attributes
        {
            get { return new AttributeCollection(null); }
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override Type ComponentType
        {
            // Reports the model's runtime type, so a null model throws NullReferenceException
            // here.
            get { return _Model.GetType(); }
        }

        public override string Description
        {
            get { return "Description"; }
        }

        public override bool IsReadOnly
        {
            // Always read-only, which matches SetValue and ResetValue doing nothing.
            get { return true; }
        }

        public override string Name
        {
            get { return base.Name; }
        }

        public override Type PropertyType
        {
            get { return GetType(); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override string DisplayName
        {
            get
            {
                return _DisplayName;
            }
        }
        public override object GetValue(object component)
        {
            // Passes this descriptor so that the model can tell from its Name which value is being
            // asked for.
            return this._Model.GetValue(this, component);
        }

        public override void SetValue(object component, object value)
        {
            
        }
    }
}

namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Base trigger holding only the active flag; a copy keeps the same runtime type because each
    /// subclass overrides Copy.
    /// </summary>
    [DataContract]
    public class Trigger : BaseModel
    {
        /// <summary>
        ///     private
        /// </summary>
        private bool isActive;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Trigger" /> class.
        /// </summary>
        public Trigger()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Trigger" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public Trigger(Trigger model) : base(model)
        {
            this.IsActive = model.IsActive;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether <see cref="Trigger" /> is activated.
        /// </summary>
        [DataMember]
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }

            set
            {
                this.isActive = value;
            }
        }

        /// <summary>
        ///     The copy of the instance
        /// </summary>
        /// <returns>
        ///     The copy of the instance
        /// </returns>
        public override object Copy()
        {
            // This returns a plain Trigger, so subclasses must override Copy to keep their own
            // type and fields.
            return new Trigger(this);
        }
    }
}

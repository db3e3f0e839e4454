namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    ///     Model of a equipment load control.
    /// </summary>
    public class DeviceLoad : BaseModel
    {
        /// <summary>
        ///     Load number of equipment.
        /// </summary>
        private int loadNumber;

        /// <summary>
        ///     Value if the load is active or not to make calculation with energy periodic.
        /// </summary>
        private bool isActive;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceLoad" /> class.
        /// </summary>
        public DeviceLoad()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceLoad" /> class.
        /// </summary>
        /// <param name="loadNumber">Load number of equipment.</param>
        /// <param name="name">Name load.</param>
        /// <param name="isActive">Determine if the load is active or not.</param>
        public DeviceLoad(int loadNumber, string name = null, bool isActive = false)
        {
            // Name comes from the base model; by default it is null.
            this.Name = name;
            this.LoadNumber = loadNumber;
            this.IsActive = isActive;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceLoad" /> class.
        /// </summary>
        /// <param name="model">Model used to get the value of properties.</param>
        public DeviceLoad(DeviceLoad model)
            : base(model)
        {
            // Name and the other base members are copied by the base constructor.
            this.IsActive = model.IsActive;
            this.LoadNumber = model.LoadNumber;
        }

        /// <summary>
        ///     Gets or sets the load number of device.
        /// </summary>
        public int LoadNumber
        {
            // LoadNumber and IsActive carry no DataMember attribute, and the class has no
            // DataContract.
            get
            {
                return this.loadNumber;
            }

            set
            {
                this.loadNumber = value;
            }
        }

        /// <summary>
        ///     Gets or sets if the load is active or not.
        /// </summary>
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
        ///     The copy of the instance.
        /// </summary>
        /// <returns>
        ///     The copy of the instance.
        /// </returns>
        public override object Copy()
        {
            // Both fields are value types, so the copy shares no state with the source.
            return new DeviceLoad(this);
        }
    }
}

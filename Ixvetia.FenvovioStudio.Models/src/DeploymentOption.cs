namespace Ixvetia.FenvovioStudio.Models
{
    using global::System;
    using global::System.Runtime.Serialization;

    /// <summary>
    /// Classe DeploymentOption
    /// </summary>
    [DataContract]
    public class DeploymentOption
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentOption"/> class.
        /// </summary>
        public DeploymentOption()
        {
            // Every import is on by default except templates.
            this.StorageModel = true;
            this.ImportModel = true;
            this.ImportDcs = true;
            this.ImportAlert = true;
            this.ImportTemplate = false;
            this.ImportModbus = true;
            this.ImportMBus = true;
            this.ImportSynchro = true;
            this.ImportOPC = true;
            this.ImportLoadCurve = true;
            this.ImportPushStudio = true;
            // Options always starts as an instance, so callers can read its settings without a
            // null check.
            this.Options = new ImportOption();
        }

        /// <summary>
        /// Gets or sets a value indicating whether [storage model].
        /// </summary>
        [DataMember]
        public bool StorageModel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import model].
        /// </summary>
        [DataMember]
        public bool ImportModel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import DCS].
        /// </summary>
        [DataMember]
        public bool ImportDcs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import alert].
        /// </summary>
        [DataMember]
        public bool ImportAlert { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import template].
        /// </summary>
        [DataMember]
        public bool ImportTemplate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import Modbus route].
        /// </summary>
        [DataMember]
        public bool ImportModbus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import MBus route].
        /// </summary>
        [DataMember]
        public bool ImportMBus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import synchro].
        /// </summary>
        [DataMember]
        public bool ImportSynchro { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import OPC].
        /// </summary>
        [DataMember]
        public bool ImportOPC { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [import loadCurve].
        /// </summary>
        [DataMember]
        public bool ImportLoadCurve { get; set; }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        [DataMember]
        public ImportOption Options { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [import push studio].
        /// </summary>
        [DataMember]
        public bool ImportPushStudio { get; set; }
        /// <summary>
        /// Called when [deserialized].
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Data written without Options would otherwise deserialize with it null, because
            // deserialization does not run the constructor.
            if (this.Options == null)
            {
                this.Options = new ImportOption();
            }
        }
    }
}

namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     Represents a scheduler's Task.
    /// </summary>
    [DataContract]
    public class TaskRemoteServerPublicationDataType : Task
    {
        /// <summary>
        /// Data type measurement.
        /// </summary>
        private DataPublicationType dataPublication;

        /// <summary>
        /// The data grouped in one file.
        /// </summary>
        private DataAggregationType dataAggregation;

        /// <summary>
        ///     Initializes a new instance of the <see cref="TaskRemoteServerPublicationDataType" /> class.
        /// </summary>
        public TaskRemoteServerPublicationDataType()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TaskRemoteServerPublicationDataType" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public TaskRemoteServerPublicationDataType(TaskRemoteServerPublicationDataType model)
            : base(model)
        {
            // Both members are enums, so copying them by value is a full copy.
            this.DataPublication = model.DataPublication;
            this.DataAggregation = model.DataAggregation;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TaskRemoteServerPublicationDataType" /> class.
        /// </summary>
        /// <param name="dataType">
        ///     The data type for publication.
        /// </param>
        public TaskRemoteServerPublicationDataType(DataPublicationType dataType)
        {
            // When only a data type is given, aggregation defaults to OneFile.
            this.DataPublication = dataType;
            this.DataAggregation = DataAggregationType.OneFile;
        }

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the data type for publication.
        /// </summary>
        [DataMember]
        public DataPublicationType DataPublication
        {
            get
            {
                return this.dataPublication;
            }

            set
            {
                this.dataPublication = value;
            }
        }

        /// <summary>
        /// Gets or sets how the published data are grouped.
        /// </summary>
        [DataMember]
        public DataAggregationType DataAggregation
        {
            get
            {
                return this.dataAggregation;
            }

            set
            {
                this.dataAggregation = value;
            }
        }
        #endregion
        /// <summary>
        ///     The copy of the instance.
        /// </summary>
        /// <returns>
        ///     The copy of the instance.
        /// </returns>
        public override object Copy()
        {
            return new TaskRemoteServerPublicationDataType(this);
        }
    }
}

/*
 * A job stating which data type is published to a remote server and how it is aggregated. Copies
 * keep both settings plus Name. Equals compares only these two enum values, and ToString renders
 * them with the runtime type name.
 */
using System;
using System.Runtime.Serialization;
namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Job Histo data job Data Contract
  /// </summary>
  [DataContract]
  public class JobRemoteServerPublicationDataType : Job
  {
    #region Constructor
    ///<summary>
    /// Constructor
    ///</summary>
    public JobRemoteServerPublicationDataType()
      : base()
    {
    }

    public JobRemoteServerPublicationDataType(JobRemoteServerPublicationDataType model)
      : base(model)
    {
      // Both values are enums, so plain assignment gives the copy independent values.
      DataPublication = model.DataPublication;
      DataAggregation = model.DataAggregation;
    }

    /// <summary>
    /// Always picks OneFile aggregation. Job's parameterless constructor still runs, so Id is a new
    /// Guid and Name is empty.
    /// </summary>
    public JobRemoteServerPublicationDataType(DataPublicationType dataType)
    {
      DataPublication = dataType;
      DataAggregation = DataAggregationType.OneFile;
    }
    #endregion

    #region Properties
    [DataMember]
    public DataPublicationType DataPublication { get; set; }

    [DataMember]
    public DataAggregationType DataAggregation { get; set; }
    #endregion

    #region Public methods
    public override object Copy()
    {
      return new JobRemoteServerPublicationDataType(this);
    }

    /// <summary>
    /// Name and Id are ignored, so two jobs with different ids but the same publication and
    /// aggregation are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      bool result = false;
      JobRemoteServerPublicationDataType dataType = obj as JobRemoteServerPublicationDataType;
      if(dataType != null)
        result = DataPublication == dataType.DataPublication && DataAggregation == dataType.DataAggregation;

      return result;
    }
    
    public override string ToString()
    {
      // GetType().Name prints the runtime class name, and enums print as member names, e.g.
      // "JobRemoteServerPublicationDataType::DataPublication=…::DataAggregation=OneFile".
      return String.Format("{0}::DataPublication={1}::DataAggregation={2}",
                            GetType().Name,
                            DataPublication,
                            DataAggregation);
    }

    #endregion
  }
}

using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using Rennetix.Config;

// Marks this assembly as holding the entity classes of the Config model (ModelConfig.Designer.cs)
// and declares the two associations that their navigation properties name.
[assembly: EdmSchema()]
[assembly: EdmRelationship("Rennetix.Config", "FK_Device_0", "Site", RelationshipMultiplicity.One, typeof(Site), "Device", RelationshipMultiplicity.Many, typeof(Device), true)]
[assembly: EdmRelationship("Rennetix.Config", "AttachDeviceDevice", "Device", RelationshipMultiplicity.One, typeof(Device), "AttachDevice", RelationshipMultiplicity.Many, typeof(AttachDevice), true)]

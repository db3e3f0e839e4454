/*
 * Writes one device configuration into the config database, either updating the stored row with
 * the same DeviceId and site or inserting a new one. DoTheJob wraps AddDeviceToDb and turns a
 * non-null device into true, and a null result or an escaped exception into false. All database
 * work goes through the DbContext singleton's one ObjectContext, so tracked entities and pending
 * changes are shared with every other user of it.
 */
using Rennetix.ConfigBothSidesItf.CfgElt;
using System;
using System.Linq;

using log4net;

namespace Rennetix.Config.CfgElt
{
    /// <summary>
    /// Class that manage create Config Element for Device Add
    /// </summary>
    public class CfgEltDeviceAddMgt : CfgEltBaseMgt
    {
        /// <summary>
        /// The as cast yields null if CfgElt has been set to an element of another type.
        /// </summary>
        public CfgEltDeviceAdd DeviceCfg { get { return CfgElt as CfgEltDeviceAdd; } }

        private ILog m_log = LogManager.GetLogger(typeof(CfgEltDeviceAddMgt));

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cfg"></param>
        public CfgEltDeviceAddMgt(CfgEltDeviceAdd cfg)
            : base(cfg)
        {
        }

        /// <summary>
        /// Perform action for config DB
        /// </summary>
        /// <returns></returns>
        public override bool DoTheJob()
        {
            var result = false;

            try
            {
                var device = AddDeviceToDb();

                if (device != null)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions that arrive here come from outside AddDeviceToDb's own try, such as
                // the site lookup, a missing DCSConfig or a failing Serialize call. Only the
                // message and the inner exception are logged.
                m_log.ErrorFormat("Exception message: {0}", ex.Message);
                if (ex.InnerException != null)
                {
                    m_log.ErrorFormat("Inner Exception: {0}", ex.InnerException.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// Send to database
        /// </summary>
        internal Device AddDeviceToDb()
        {
            // An unknown SiteId gives a null site, so nothing is written and null is returned,
            // which DoTheJob reports as false.
            var site = DbContext.Instance.GetSiteById(DeviceCfg.SiteId);
            Device dev = null;

            if (site != null)
            {
                var driverCfg = DeviceCfg.DCSConfig.DriverConfig;
                var protoCfg = DeviceCfg.DCSConfig.ProtoConfig;

                // Both configs are serialized to byte arrays once, before the lookup, and the same
                // arrays are used on the update path and the insert path.
                var driverCfgSerialized = driverCfg.Serialize();
                var protocolCfgSerialized = protoCfg.Serialize();
                try
                {
                    // Rows are matched on the pair of DeviceId and SiteId. For example, if "D1" is
                    // stored for site 3, a request for site 3 updates that row, while a request
                    // for site 4 inserts a second "D1" row.
                    var deviceFoundInDB = DbContext.Instance.Db.Device
                        .FirstOrDefault(d => d.DeviceId == DeviceCfg.DeviceId
                            && d.SiteId == site.SiteId);

                    if (deviceFoundInDB != null)
                    {
                        m_log.DebugFormat("Device {0} already exists, device is updated only", DeviceCfg.DeviceId);
                        deviceFoundInDB.Name = DeviceCfg.DeviceName;
                        deviceFoundInDB.DeviceType = DeviceCfg.DCSConfig.TypeName;
                        deviceFoundInDB.DriverCfgSerialized = driverCfgSerialized;
                        deviceFoundInDB.ProtoCfgSerialized = protocolCfgSerialized;
                        deviceFoundInDB.GroupName = DeviceCfg.GroupName;

                        try
                        {
                            //
                            // Try to save changes normaly
                            //
                            m_log.DebugFormat("Try to save changes for device {0}", DeviceCfg.DeviceId);
                            // DetectChangesBeforeSave picks up the assignments above, and
                            // AcceptAllChangesAfterSave marks tracked entities unchanged once the
                            // write succeeds.
                            DbContext.Instance.Db.SaveChanges(System.Data.Objects.SaveOptions.DetectChangesBeforeSave | System.Data.Objects.SaveOptions.AcceptAllChangesAfterSave);
                        }
                        catch (Exception)
                        {
                            //
                            // Exception on save: Normally, it is an concurrency exception
                            //
                            m_log.DebugFormat("Save exception. Try to refresh and then save device to DB");

                            //
                            // Refresh force data context
                            //
                            DbContext.Instance.Db.Refresh(System.Data.Objects.RefreshMode.ClientWins, deviceFoundInDB);
                            // Refreshing with ClientWins reloads the stored values as the
                            // originals but keeps the values just assigned, so the retry writes
                            // them over the store. If the retry throws, the outer catch logs it
                            // and null is returned.
                            m_log.DebugFormat("Refresh is OK. Try to save changes");

                            //
                            // Last chance to persist it in database
                            //
                            DbContext.Instance.Db.SaveChanges(System.Data.Objects.SaveOptions.DetectChangesBeforeSave | System.Data.Objects.SaveOptions.AcceptAllChangesAfterSave);
                            m_log.DebugFormat("Optimistic fallback succeed");
                        }
                        dev = deviceFoundInDB;
                    }
                    else
                    {
                        var deviceAdd = new Device();

                        deviceAdd.DeviceId = DeviceCfg.DeviceId;
                        deviceAdd.Name = DeviceCfg.DeviceName;
                        deviceAdd.SiteId = site.SiteId;
                        // Linking the new Device to the site tracked by the shared context is what
                        // brings it into the context as added, since no AddToDevice call is made.
                        deviceAdd.Site = site;
                        deviceAdd.DeviceType = DeviceCfg.DCSConfig.TypeName;
                        deviceAdd.DriverCfgSerialized = driverCfgSerialized;
                        deviceAdd.ProtoCfgSerialized = protocolCfgSerialized;
                        deviceAdd.GroupName = DeviceCfg.GroupName;

                        dev = deviceAdd;

                        m_log.DebugFormat("Device {0} does not exists, device is added to Db", dev.DeviceId);

                        try
                        {
                            m_log.DebugFormat("Try to save new device {0}", dev.DeviceId);
                            m_log.DebugFormat("Object added. Try to flush changes for device {0}", dev.DeviceId);

                            // This save also writes any other pending changes held by the shared
                            // context.
                            DbContext.Instance.Db.SaveChanges(System.Data.Objects.SaveOptions.DetectChangesBeforeSave | System.Data.Objects.SaveOptions.AcceptAllChangesAfterSave);
                        }
                        catch (Exception)
                        {
                            // Same refresh-then-retry as the update path. A throw from either step
                            // goes to the outer catch.
                            m_log.DebugFormat("Optimistic exception. Try to refresh and then save device to DB");

                            //Refresh doesn't work if the object is done but not commited to database
                            DbContext.Instance.Db.Refresh(System.Data.Objects.RefreshMode.ClientWins, dev);

                            //Optimistic retry
                            DbContext.Instance.Db.SaveChanges(System.Data.Objects.SaveOptions.DetectChangesBeforeSave | System.Data.Objects.SaveOptions.AcceptAllChangesAfterSave);
                            m_log.DebugFormat("Optimistic fallback succeed");
                        }

                        m_log.DebugFormat("Device {0} is added to config DB", dev.DeviceId);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged here and swallowed; null is returned when the save failed,
                    // and DoTheJob then reports false.
                    m_log.ErrorFormat("Exception in AddDeviceToDb. DeviceId={0},SiteId={1},DeviceType={2} message: {3}", DeviceCfg.DeviceId, site.SiteId, DeviceCfg.DCSConfig.TypeName, ex.ToString());
                    // A failed insert leaves the built entity in the context in the added state,
                    // but the caller still gets null.
                    dev = null;
                }
            }

            return dev;
        }
    }
}

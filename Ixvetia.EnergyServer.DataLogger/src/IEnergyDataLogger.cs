/*
 * Declares the contract of an energy data logger. It covers initialization from a local server, a
 * job or a trigger; start and stop; writing event energy data; backup with an OnBackupFile event;
 * and variable updates. HasChanged reports through ChangeStates whether nothing is needed, an
 * update is needed or a backup is needed. Implementations are disposable.
 */
using System;
using System.Collections.Generic;
using Ixvetia.EnergyServer.Infrastructure.Event;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.Core;

namespace Ixvetia.EnergyServer.DataLogger
{
    public enum ChangeStates { None, Update, Backup }

    interface IEnergyDataLogger : IDisposable
    {
        event EventHandler<EventArgs<BackupFileEvent>> OnBackupFile;

        void Initialize(LocalServer server);

        void Start();

        void Stop();

        void Write(EventEnergyDataCollection eventEnergyDataCollection);

        void Backup();

        ChangeStates HasChanged(JobRemoteServerPublicationDataType job, IList<Variable> variables);

        bool Contains(Variable variable);

        void Update(IList<Variable> list);

        void Initialize(JobRemoteServerPublicationDataType job);

        void Initialize(Trigger trigger);

        JobRemoteServerPublicationDataType Job { get; }
    }
}

/*
 * Declares the diagnostic contracts: a polled-device status, a collection of drivers, per-driver
 * lock and error counters, and a result. The result pairs an IDiagnostic with a success flag, an
 * error code, error text and the diagnostic's type.
 */
using System;
using System.Collections.Generic;

namespace Rennetix.Services.Diagnostic
{
    public static class DiagnosticConst
    {
        /// <summary>
        /// Fixed value of -1, typed int to match IDiagnosticResult.ErrorCode.
        /// </summary>
        public const int ERROR_IMPLEMENTED = -1;
    }

    #region IDiagPolling 
    [AttrIsLeaf]
    public interface IDiagPolling : IDiagnostic  
    {
        bool Polled { get; }

        string DeviceName { get; }
    }
    #endregion

    #region IDiagnosticDcs
    public interface IDiagnosticDcs : IDiagnostic
    {
        /// <summary>
        /// The property has only a getter, but the IList it returns still lets holders add or
        /// remove drivers.
        /// </summary>
        IList<IDiagnosticDriver> Drivers { get; }
    }
    #endregion

    #region IDiagnosticDriver
    public interface IDiagnosticDriver
    {
        string DriverId { get; }

        int LockDriverErrorCurrent { get; }

        int LockDriverErrorMax { get; }

        int LockDriverErrorIntervalMax { get; }

        long CurrentWaitingTime { get; }

        long LockCountCurrent { get; }

        long LockCountMax { get; }

        long LockCountIntervalMax { get; }
    }
    #endregion

    #region IDiagnosticResult
    public interface IDiagnosticResult
    {
        IDiagnostic Diagnostic { get; }

        string ErrorInfo { get; }

        bool Success { get; }

        int ErrorCode{ get; }

        Type DiagnosticType { get; }

    }
    #endregion
}

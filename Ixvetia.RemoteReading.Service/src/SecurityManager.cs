/*
 * Checks incoming request messages against session state by acting as a visitor over
 * authentication, device-management, scheduler and device-service requests. PreCondition passes a
 * success ResultDto to the request's Accept, and the matching visit method changes that same
 * object and returns it. A connect request without a SessionID receives a new Guid session, and
 * its client is kept in an in-memory list; a disconnect removes it. Every other visit only checks
 * that the request's client carries a SessionID found in that list. On failure a visit sets
 * Success to false, sets a result code and a label naming the SessionID property, and logs the
 * failure.
 */
using log4net;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Ixvetia.Common.Misc.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Ixvetia.RemoteReading.Service
{
    class SecurityManager :
        IAuthentificationRequestVisitor,
        IDeviceManagementRequestVisitor, ISchedulerRequestVisitor, IDeviceServiceRequestVisitor
    {
        static ILog s_logger = LogManager.GetLogger(typeof(SecurityManager));

        /// <summary>
        /// Holds the ClientDto objects from successful connect requests, the same references the
        /// requests carried; membership is decided by SessionID alone.
        /// </summary>
        IList<ClientDto> m_clients = new List<ClientDto>();

        public SecurityManager()
        {
            m_clients = new List<ClientDto>();
        }

        /// <summary>
        /// Returns the list itself rather than a copy, so callers see connects and disconnects that
        /// happen later.
        /// </summary>
        public IEnumerable<ClientDto> Clients
        {
            get { return m_clients; }
        }

        /// <summary>
        /// The returned ResultDto is the instance created here, passed through Accept as the
        /// visitor parameter and handed back by the visit method that ran.
        /// </summary>
        public ResultDto PreCondition(RequestMessage requestMessage)
        {
            var result = new ResultDto{ Success = true, Code = ResultCode.Success };
            // Accept dispatches to the visit method matching the concrete request type; the "as"
            // cast expects that method to return the ResultDto it was given.
            result = requestMessage.Accept(this, result) as ResultDto;

            if( !result.Success )
            {
                s_logger.ErrorFormat("{0}::Result=[{1}]", requestMessage.GetType().Name, result);
            }

            return result;
        }

        /// <summary>
        /// Creates a success result and does not inspect resultMessage, so it returns Success with
        /// ResultCode.Success.
        /// </summary>
        public ResultDto PostCondition(ResultMessage resultMessage)
        {
            var result = new ResultDto { Success = true, Code = ResultCode.Success };

            if( !result.Success )
            {
                s_logger.ErrorFormat("{0}::Result=[{1}]", resultMessage.GetType().Name, result);
            }

            return result;
        }

        /// <summary>
        /// A session is created only when the client arrives without a SessionID. A client that
        /// already carries one is refused with ErrorInvalidArgument, even if that ID is registered.
        /// </summary>
        object IAuthentificationRequestVisitor.VisitRequestConnect(RequestConnect request, object param)
        {
            ResultDto result = param as ResultDto;

            if (request.Client.SessionID.IsNullOrEmpty())
            {
                result.Success = true;
                result.Code = ResultCode.Success;

                // The Guid string is written onto the request's client object, so the caller's
                // ClientDto now carries the session ID that later requests must present.
                request.Client.SessionID = Guid.NewGuid().ToString();
                m_clients.Add(request.Client);
            }
            else
            {
                result.Success = false;
                result.Code = ResultCode.ErrorInvalidArgument;
                // Label becomes "<InvalidArgument text> = SessionID"; only the member name is read
                // from the lambda, not its value.
                result.Label = FormatInvalidArgument(() => request.Client.SessionID);
                s_logger.ErrorFormat("Client SessionID is not null or empty::SessionID={0}", request.Client.SessionID);
            }

            return result;
        }

        /// <summary>
        /// Reports success whether or not any registered client matched the SessionID.
        /// </summary>
        object IAuthentificationRequestVisitor.VisitRequestDisconnect(RequestDisconnect requestMessage, object param)
        {
            ResultDto result = param as ResultDto;
            result.Success = true;
            result.Code = ResultCode.Success;

            // Clients are removed by a predicate on SessionID. A null or empty ID removes only
            // entries that have the same value.
            m_clients.Remove((client => (client.SessionID == requestMessage.Client.SessionID)));

            return result;
        }

        #region IDeviceManagementRequestVisitor Members

        /// <summary>
        /// Every device-management visit below only enforces the session check. The request's own
        /// fields are not validated here.
        /// </summary>
        object IDeviceManagementRequestVisitor.VisitRequestAddDevice(RequestAddDevice requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object IDeviceManagementRequestVisitor.VisitRequestGetNewDevice(RequestGetNewDevice requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object IDeviceManagementRequestVisitor.VisitRequestAttachToDevice(RequestAttachToDevice requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object IDeviceManagementRequestVisitor.VisitRequestRemoveAllAttachDevice(RequestRemoveAllAttachDevice requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object IDeviceManagementRequestVisitor.VisitRequestRemoveAttachDevice(RequestRemoveAttachDevice requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        /// <summary>
        /// Public visit methods can also be called directly on SecurityManager. The explicit ones
        /// are reachable only through their visitor interface.
        /// </summary>
        public object VisitRequestBrowseDevice(RequestBrowseDevice requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestGetGenericDeviceInfo(RequestGetGenericDeviceInfo requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestGetServiceDefinitions(RequestGetServiceDefinitions requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object IDeviceManagementRequestVisitor.VisitRequestGetDevicesInfo(RequestGetDevicesInfo requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestGetDeviceCfgDescription(RequestGetDeviceCfgDescription requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestGetDCSComPorts(RequestGetDCSComPorts requestMessage, object param)
        {
            var result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestGetComPortListExtended(RequestGetComPortListExtended requestMessage, object param)
        {
            var result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestUpdateDevice(RequestUpdateDevice request, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(request, result);

            return result;
        }

        /// <summary>
        /// Fallback for device-management requests without a dedicated visit method; it applies the
        /// same session check.
        /// </summary>
        object IDeviceManagementRequestVisitor.VisitGenericRequest(RequestMessage requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }
        #endregion

        #region ISchedulerRequestVisitor Members

        /// <summary>
        /// Scheduler requests are checked the same way: a registered SessionID is enough to pass.
        /// </summary>
        object ISchedulerRequestVisitor.VisitRequestAddTasks(RequestAddTasks requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object ISchedulerRequestVisitor.VisitRequestAddTask(RequestAddTask requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object ISchedulerRequestVisitor.VisitRequestDeleteTask(RequestDeleteTask requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }


        object ISchedulerRequestVisitor.VisitRequestTasksStatistic(RequestTasksStatistic requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object ISchedulerRequestVisitor.VisitRequestActivateStatistics(RequestActivateStatistics requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        /// <summary>
        /// Only calls made through ISchedulerRequestVisitor reach this explicit version; the public
        /// method of the same signature further down handles direct calls.
        /// </summary>
        object ISchedulerRequestVisitor.VisitRequestGetSoftwareAlarmsServices(EmptyRequestMessage requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        #endregion

        #region IDeviceServiceRequestVisitor Members

        /// <summary>
        /// Device-service requests are likewise checked for a registered session only.
        /// </summary>
        object IDeviceServiceRequestVisitor.VisitRequestBrowseService(RequestBrowseService requestMessage, object param)
        {
            var result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object IDeviceServiceRequestVisitor.VisitRequestReadService(RequestReadService requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object IDeviceServiceRequestVisitor.VisitRequestReadServices(RequestReadServices requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        object IDeviceServiceRequestVisitor.VisitRequestWriteService(RequestWriteService requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestBrowseCommandableService(RequestBrowseCommandableService requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestBrowseWritableService(RequestBrowseWritableService requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestUpdateServiceRefreshRate(RequestUpdateServiceRefreshRate requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }
        public object VisitRequestAddService(RequestAddService requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }
        public object VisitRequestRemoveService(RequestRemoveService requestMessage, object param)
        {
            ResultDto result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }
        #endregion

        #region private method
        /// <summary>
        /// The session check runs only when the incoming code is still Success, so an earlier
        /// failure code is kept rather than overwritten. For example, a client with SessionID "abc"
        /// that was never connected gets ErrorBadRight, Success false and the label
        /// "&lt;InvalidArgument text&gt; = SessionID".
        /// </summary>
        private ResultDto CheckClientConnected(RequestMessage requestMessage, ResultDto resultDto)
        {
            if ((resultDto.Code == ResultCode.Success))
            {
                // A missing client is reported as ErrorInvalidArgument. A client whose SessionID
                // is not in m_clients is reported as ErrorBadRight.
                if (requestMessage.Client == null)
                {
                    resultDto.Code = ResultCode.ErrorInvalidArgument;
                }
                else if (!m_clients.Any(client => (client.SessionID == requestMessage.Client.SessionID)))
                {
                    resultDto.Code = ResultCode.ErrorBadRight;
                }
            }

            // This block also runs when a failure code arrived already set, which makes Success
            // false to match the code.
            if (resultDto.Code != ResultCode.Success)
            {
                resultDto.Success = false;
                // The lambda is never compiled or invoked; PropertyName only reads its expression
                // tree. This label is built safely even when Client is null.
                resultDto.Label = FormatInvalidArgument(() => requestMessage.Client.SessionID);

                s_logger.ErrorFormat("CheckClientConnected::Result=[{0}]::Client=[{1}]", resultDto, requestMessage.Client);
            }
            return resultDto;
        }

        /// <summary>
        /// Produces "&lt;InvalidArgument resource text&gt; = &lt;member name&gt;". A null name from
        /// PropertyName appears as an empty string after the equals sign.
        /// </summary>
        private String FormatInvalidArgument<T>(Expression<Func<T>> propertySelector)
        {
            return String.Format("{0} = {1}", ResourceString.InvalidArgument, PropertyName(propertySelector));
        }


        private String PropertyName<T>(Expression<Func<T>> property_selector)
        {
            // Only a direct member access such as () => x.SessionID yields a name ("SessionID"). A
            // method call or a boxing conversion in the body makes the cast fail and the result
            // null.
            var expr = property_selector.Body as MemberExpression;
            String name = null;
            if (expr != null)
            {
                 name = expr.Member.Name;
            }
            return name;
        }
        #endregion

        /// <summary>
        /// These remaining visit methods follow the same pattern: they apply the session check and
        /// return the shared result.
        /// </summary>
        public object VisitRequestCheckCommunication(RequestCheckCommunication requestMessage, object param)
        {
            var result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestBrowseServicesNames(RequestBrowseServicesNames requestMessage, object param)
        {
            var result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestReadServiceByName(RequestReadServiceByName requestMessage, object param)
        {
            var result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        /// <summary>
        /// Public counterpart of the explicit scheduler method above. It serves direct calls and
        /// any other interface member with this signature.
        /// </summary>
        public object VisitRequestGetSoftwareAlarmsServices(EmptyRequestMessage requestMessage, object param)
        {
            var result = param as ResultDto;

            result = CheckClientConnected(requestMessage, result);

            return result;
        }

        public object VisitRequestDeviceConfig(RequestDeviceCfg requestDeviceConfig, object param)
        {
            var result = param as ResultDto;

            result = CheckClientConnected(requestDeviceConfig, result);

            return result;
        }
    }
}

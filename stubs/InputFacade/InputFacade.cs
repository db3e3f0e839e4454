// Server stand-in: the outside data server's InputFacade web service that the Schedule service
// publishes its readings to. Hosts Fenvovio.ServerIT.Services.InputFacade's IDataRecord contract
// over basicHttpBinding at http://127.0.0.1:<port>/InputFacade/DataRecord, keeps each received
// record as one line "<service name>|<reference>|<value>|<quality>|<local time>" on stdout (and
// appended to the file given, if any) and answers the number of records inserted.
// Run: mono InputFacade.exe <port> [records file]
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class InputFacade : IDataRecord
    {
        private readonly string _file;

        public InputFacade(string file)
        {
            _file = file;
        }

        public int InsertDataSamplesByRef(string serviceName, List<DataRecordByRef> records)
        {
            foreach (var record in records)
            {
                object value = record.AnalogValue.HasValue ? (object)record.AnalogValue.Value : record.BoolValue.HasValue ? (object)record.BoolValue.Value : record.StringValue;
                string line = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4:s}", serviceName, record.Reference, value, record.Quality, record.LocalDateTime);
                Console.WriteLine(line);
                if (_file != null) File.AppendAllText(_file, line + Environment.NewLine);
            }
            return records.Count;
        }

        public static void Main(string[] args)
        {
            using (var host = new ServiceHost(new InputFacade(args.Length > 1 ? args[1] : null)))
            {
                host.AddServiceEndpoint(typeof(IDataRecord), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, "http://127.0.0.1:" + int.Parse(args[0]) + "/InputFacade/DataRecord");
                host.Open();
                Console.WriteLine("InputFacade listening on 127.0.0.1:" + args[0] + "; Ctrl+C stops it.");

                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
                stop.WaitOne();
            }
        }
    }
}

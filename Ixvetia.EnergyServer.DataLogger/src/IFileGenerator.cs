/*
 * Contract for writing reader data to files and deriving a file's group name.
 */
using System;
using System.Collections.Generic;

namespace Ixvetia.EnergyServer.DataLogger
{
    interface IFileGenerator
    {
        IList<string> Generate(IDataLoggerReader reader);

        Func<string, string> GroupBy { get; }
    }
}

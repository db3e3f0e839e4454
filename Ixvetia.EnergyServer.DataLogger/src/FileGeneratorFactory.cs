/*
 * Hands back a CsvFileGenerator for the given output directory.
 */
namespace Ixvetia.EnergyServer.DataLogger
{
    static class FileGeneratorFactory
    {
        internal static IFileGenerator Create(string directory)
        {
            return new CsvFileGenerator(directory);
        }
    }
}

/*
 * Repository settings: both counting flags start true, while FullImport keeps the bool default of
 * false.
 */
namespace Ixvetia.FenvovioStudio.Models
{
    public class RepositoryOption
    {
        public RepositoryOption()
        {
            CountingPlanIsActive = true;
            CountingCanSetTerminalVariable = true;
        }
        public bool CountingPlanIsActive { get; set; }
        public bool CountingCanSetTerminalVariable { get; set; }

        public bool FullImport { get; set; }
    }
}

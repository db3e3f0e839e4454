/*
 * Names the template kinds: report, synthesis, data and three default sections.
 */
namespace Ixvetia.EnergyServer.Alarm
{
    enum FileTemplate
    {
        Report,
        Synthesis,
        Data,
        DefaultCommunicationSection,
        DefaultDataQualitySection,
        DefaultRemoteServerSection
    }    
}

/*
 * Lists the three horizontal text alignments: left, center and right.
 */
namespace Ixvetia.EnergyServer.Alarm
{
    enum TextAlign
    {
        Left,
        Center,
        Right
    }
}

namespace Rennetix.Services
{
    /// <summary>
    /// Marked as a leaf, so this service is not expected to hold child services.
    /// </summary>
    [AttrIsLeaf]
    public interface IVoltageUnbalance : IValue
    {
        /// <summary>
        /// Unbalance in percentage
        /// </summary>
        double VoltageUnbalanceValue
        {
            // Both this and Percent are given in percent by their own doc comments.
            get;
        }

        /// <summary>
        /// Value in percentages.
        /// </summary>
        double Percent
        {
            get;
        }

    }
}

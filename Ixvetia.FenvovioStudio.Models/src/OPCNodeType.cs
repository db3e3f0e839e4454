namespace Ixvetia.Model.Browsing
{
    /// <summary>
    /// Kind of an OPC node a device service points at; the models only carry it.
    /// </summary>
    public enum OPCNodeType
    {
    }
}

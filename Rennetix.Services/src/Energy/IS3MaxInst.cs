namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type S3MaxInst (type marker)
    /// </summary>
    public interface IS3MaxInst
    {
    }
}

namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type S3MinInst (type marker)
    /// </summary>
    public interface IS3MinInst
    {
    }
}

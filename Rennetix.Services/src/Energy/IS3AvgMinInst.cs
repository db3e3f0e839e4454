namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type S3AvgMinInst (type marker)
    /// </summary>
    public interface IS3AvgMinInst
    {
    }
}

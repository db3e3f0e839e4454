namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type S3AvgMaxInst (type marker)
    /// </summary>
    public interface IS3AvgMaxInst
    {
    }
}

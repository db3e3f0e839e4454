using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// List of temperatures
    /// </summary>
    public interface ITempratures : IValue
    {
        List<ITemprature> Temperatures { get; set; }
    }
}

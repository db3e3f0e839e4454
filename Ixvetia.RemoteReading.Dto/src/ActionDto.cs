/*
 * Base for all actions; its text form is just the runtime type name, which derived types extend.
 */
using System.Runtime.Serialization;


namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ActionDto : BaseDto, IActionDto
    {

        public override string ToString()
        {
            return string.Format("{0}", this.GetType().Name);
        }

    }
}

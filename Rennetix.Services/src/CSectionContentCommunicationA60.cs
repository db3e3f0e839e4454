/*
 * A communication-settings variant that adds nothing: its constructor is empty and
 * InitializeValidation only runs the base implementation.
 */
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System.IO.Ports;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    public class CSectionContentCommunicationA60 : CSectionContentCommunication
    {
        public CSectionContentCommunicationA60()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
}

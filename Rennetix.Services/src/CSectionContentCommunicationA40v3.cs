/*
 * CSectionContentCommunicationA40v3 reuses the communication settings unchanged; its constructor
 * and InitializeValidation only delegate to the base class.
 */
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System.IO.Ports;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    public class CSectionContentCommunicationA40v3 : CSectionContentCommunication
    {
        public CSectionContentCommunicationA40v3():base()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
}

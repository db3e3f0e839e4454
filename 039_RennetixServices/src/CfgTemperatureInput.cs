/*
 * Describes a temperature input that has a name and its own validation manager. Once
 * InitializeValidation is called, the name's length must fall within 1 to 32 characters.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;

    using System.Runtime.Serialization;
    using Ixvetia.Validation;
    using Ixvetia.Common.Misc.Extensions;

    [DataContract]
    public class CfgTemperatureInput : CfgInputOutputBase 
    {
        #region Local Variable
        /// <summary>
        /// Not a data member, so it is not serialized; it stays null until InitializeValidation
        /// runs.
        /// </summary>
        private ValidationManager m_VM;
        private string m_Name;
        #endregion

        #region Ctors
        public CfgTemperatureInput()
        {
        }
        #endregion

        #region Public Methods
        public ValidationManager ValidationManager
        {
            get
            {
                return m_VM;
            }
            set
            {
                m_VM = value;
            }
        }


        #endregion

        [DataMember]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Creates a new manager instead of calling the base method, so each call discards earlier
        /// rules and registers only the name-length rule.
        /// </summary>
        public override void InitializeValidation() 
        {
            ValidationManager = new ValidationManager();

            //range validation(1 - 32)
            ValidationManager.SetRuleFor<string>(() => Name, new LengthOfStringValidator(1, 32)
                                                             , "EciAnaLogicalInputNameLengthValidation"
                                                             , new List<string>() { 1.ToString(), 32.ToString() });
        }
        }

}

namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Trigger whose schedule is given by a cron expression string; the string is stored exactly as
    /// given.
    /// </summary>
    [DataContract]
    public class TriggerCron : Trigger
    {
        /// <summary>
        /// private
        /// </summary>
        private string expression;

        /// <summary>
        ///     Initializes a new instance of the <see cref="TriggerCron" /> class.
        /// </summary>
        public TriggerCron()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TriggerCron" /> class.
        /// </summary>
        /// <param name="expression">
        ///     The cron expression.
        /// </param>
        public TriggerCron(string expression)
        {
            // The expression is stored as given; null and empty strings are accepted.
            this.Expression = expression;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TriggerCron" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public TriggerCron(TriggerCron model) : base(model)
        {
            this.Expression = model.Expression;
        }

        /// <summary>
        /// Gets or sets the cron expression.
        /// </summary>
        [DataMember]
        public string Expression
        {
            get
            {
                return this.expression;
            }
            set
            {
                this.expression = value;
            }
        }

        /// <summary>
        ///     The copy of the instance
        /// </summary>
        /// <returns>
        ///     The copy of the instance
        /// </returns>
        public override object Copy()
        {
            return new TriggerCron(this);
        }
    }
}

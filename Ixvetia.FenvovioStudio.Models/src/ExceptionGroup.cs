namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds a list of ExceptionDay entries.
    /// </summary>
    [DataContract]
    public class ExceptionGroup : BaseModel
    {
        /// <summary>
        /// Exception days list
        /// </summary>
        private List<ExceptionDay> exceptionDaysList;


        /// <summary>
        ///     Initializes a new instance of the <see cref="ExceptionGroup" /> class.
        /// </summary>
        public ExceptionGroup()
        {
            this.ExceptionDaysList = new List<ExceptionDay>();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExceptionGroup" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public ExceptionGroup(ExceptionGroup model)
            : base(model)
        {
            // This makes a new list that holds the same ExceptionDay objects, so editing a day
            // changes it in both groups.
            this.ExceptionDaysList = new List<ExceptionDay>(model.ExceptionDaysList);
        }

        /// <summary>
        ///     Gets or sets the exception days list
        /// </summary>
        [DataMember]
        public List<ExceptionDay> ExceptionDaysList
        {
            get
            {
                return this.exceptionDaysList;
            }
            set
            {
                this.exceptionDaysList = value;
            }
        }

        /// <summary>
        ///     The copy of the instance.
        /// </summary>
        /// <returns>
        ///     The copy of the instance.
        /// </returns>
        public override object Copy()
        {
            return new ExceptionGroup(this);
        }
    }
}

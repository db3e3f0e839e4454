namespace Ixvetia.FenvovioStudio.Models
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class ExceptionDay : BaseModel
    {
        /// <summary>
        ///     Start day of exception day
        /// </summary>
        private DateTime startDate;
        /// <summary>
        ///     End day of exception day
        /// </summary>
        private DateTime endDate;
        /// <summary>
        ///     Is exception day reccurrent ? If true, project year is ignored
        /// </summary>
        private bool isReccurrent;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExceptionDay" /> class.
        /// </summary>
        public ExceptionDay()
        {
            // The start is midnight today in local time, and the end is one day later. For
            // example, if now is the 5th at 14:30, the range runs from the 5th 00:00 to the 6th
            // 00:00.
            this.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            // EndDate is exclusive in effect, so a one-day exception spans exactly 24 hours.
            this.EndDate = this.StartDate.AddDays(1);
            this.IsReccurrent = false;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExceptionDay" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public ExceptionDay(ExceptionDay model) : base(model)
        {
            this.StartDate = model.StartDate;
            this.EndDate = model.EndDate;
            this.IsReccurrent = model.IsReccurrent;
        }

        /// <summary>
        ///     Gets or sets the start date of the exception day.
        /// </summary>
        [DataMember]
        public DateTime StartDate
        {
            get
            {
                return this.startDate;
            }
            set
            {
                this.startDate = value;
            }
        }

        /// <summary>
        ///     Gets or sets the end date of the exception day.
        /// </summary>
        [DataMember]
        public DateTime EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="ExceptionDay" /> recurs every year.
        /// </summary>
        [DataMember]
        public bool IsReccurrent
        {
            get
            {
                return this.isReccurrent;
            }

            set
            {
                this.isReccurrent = value;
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
            return new ExceptionDay(this);
        }
    }
}

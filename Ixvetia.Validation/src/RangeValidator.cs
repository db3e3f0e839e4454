using System;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of value entered
    /// </summary>
    /// <typeparam name="T">value entered</typeparam>
    public class RangeValidator<T>: ValidatorBase<T> where T :IComparable
    {
        #region Constructors
        /// <summary>
        /// The message is built from min and max here, so changing Min or Max later leaves the old
        /// bounds in the text.
        /// </summary>
        public RangeValidator(T min, T max)
        {
            DefaultMessage = string.Format("La valeur doit être comprise entre {0} et {1}",min,max);
            Min = min;
            Max = max;
        }

        #endregion

        #region Properties
        private T _min;
        private T _max;

        public T Min
        {
            get { return _min; }
            set { _min = value; }
        }

        public T Max
        {
            get { return _max; }
            set { _max = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Test is value is between min and max
        /// </summary>
        /// <param name="value">value to test</param>
        /// <returns>True if value is between min or max, otherwise false</returns>
        public override bool Validate(T value)
        {
            // Both bounds are inclusive: with min 1 and max 10, both 1 and 10 pass. A null value
            // throws, and if Min is greater than Max every value fails.
            return value.CompareTo(Min) >= 0 && value.CompareTo(Max) <= 0;
        }
        #endregion
    }
}

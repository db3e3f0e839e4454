namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator qui teste si la chaine rentré est de la bonne longueur.
    /// </summary>
    public class LengthOfStringValidator : ValidatorBase<string>
    {

        #region Constructors

        /// <summary>
        /// The bounds are not checked against each other. If minLength is greater than maxLength,
        /// every string fails.
        /// </summary>
        public LengthOfStringValidator(int minLength, int maxLength)
        {
            MinLength = minLength;
            MaxLength = maxLength;
            // The message is built from the constructor arguments, so later changes to MinLength
            // or MaxLength leave the old numbers in the text.
            DefaultMessage=  string.Format("La longueur de la chaine doit être comprise entre {0} et {1} caractères", this.MinLength, this.MaxLength);
        }

        #endregion

        #region Properties
        int _minLength;
        int _maxLength;

        /// <summary>
        /// Longueur minimum de la chaine
        /// </summary>
        public int MinLength
        {
            get { return _minLength; }
            set { _minLength = value; }
        }



        /// <summary>
        /// Longueur maximum de la chaine
        /// </summary>
        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Permet de valider la longeur des chaines
        /// </summary>
        /// <param name="value">chaine à valider</param>
        /// <returns>True si la chaine est de la bonne longueur sinon false</returns>
        public override bool Validate(string value)
        {
            // Both bounds are inclusive: with 2 and 5, "ab" and "abcde" pass. A null value counts
            // as empty, and white space counts toward the length.
            int length = value == null ? 0 : value.Length;
            return length >= MinLength && length <= MaxLength;
        }

        #endregion
    }
}

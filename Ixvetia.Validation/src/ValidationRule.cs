using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Représente une règle de validation sur une propriété
    /// </summary>
    /// <typeparam name="T">Le type de la propriété sur laquelle doit porter la validation.</typeparam>
    internal class ValidationRule<T> :IValidationRule<T>, IValidationRule
    {
        #region properties
        /// <summary>
        /// A lambda such as () =&gt; model.Name. It is run again on each Validate, so it reads the
        /// property's current value.
        /// </summary>
        private Expression<Func<T>> _propertyExpression;

        /// <summary>
        /// L'expression lambda qui correspond à l'accès à la propriété sur laquelle doit s'appliquer la validation.
        /// </summary>
        public System.Linq.Expressions.Expression<Func<T>> PropertyExpression
        {
            get { return _propertyExpression; }
            set { _propertyExpression = value; }
        }

        private IValidator<T> _validator;
        /// <summary>
        /// Validateur pour la propriété.
        /// </summary>
        public IValidator<T> Validator
        {
            get { return _validator; }
            set { _validator = value; }
        }

        
        /// <summary>
        /// The given text, or for the constructors taking a message identifier the validator's
        /// default text (the identifier when it has none).
        /// </summary>
        private string _errorMessage;
        /// <summary>
        /// Message d'erreur si la validation échoue.
        /// </summary>
        public String ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        /// <summary>
        /// Set only by the constructors taking a message identifier; the first constructor leaves
        /// it null.
        /// </summary>
        private string _messageId;
        /// <summary>
        /// Message d'erreur (souvent clé de recherche dans un fichier de langage).
        /// </summary>
        public String MessageId
        {
            get { return _messageId; }
            set { _messageId = value; }
        }

        /// <summary>
        /// paramètre du message d'erreur
        /// </summary>
        private IList<string> _messageParameters;

        /// <summary>
        /// paramètre du message d'erreur
        /// </summary>
        public IList<string> MessageParameters
        {
            get { return _messageParameters; }
            set { _messageParameters = value; }
        }

        //level d'erreur du message
        private ErrorLevel _level;
        /// <summary>
        /// level d'erreur du message
        /// </summary>
        public ErrorLevel Level
        {
            // Only the constructors taking a message identifier set this; the first constructor
            // leaves the enum's zero value.
            get { return _level; }
            set { _level = value; }
        }
        #endregion
       
        #region Constructors
        public ValidationRule(Expression<Func<T>> property, IValidator<T> validator, string errorMessage)
        {
            PropertyExpression = property;
            Validator = validator;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Rules built without an explicit level are treated as errors.
        /// </summary>
        public ValidationRule(Expression<Func<T>> property, IValidator<T> validator, string messageId, IList<string> messageParameters)
            : this(property, validator, messageId, messageParameters, ErrorLevel.Error)
        {
           
        }

        public ValidationRule(Expression<Func<T>> property, IValidator<T> validator, string messageId, IList<string> messageParameters, ErrorLevel level)
        {
            PropertyExpression = property;
            Validator = validator;
            ErrorMessage = string.IsNullOrEmpty(validator.DefaultMessage) ? messageId : validator.DefaultMessage;
            MessageId = messageId;
            MessageParameters = messageParameters;
            Level = level;
        }
        #endregion
        
        #region Methods

        /// <summary>
        /// Valide la règle sur l'objet courant.
        /// </summary>
        public bool Validate()
        {
            // Compile builds a new delegate on every call, which adds cost when validation runs
            // often. PropertyExpression and Validator must both be set, or this throws.
            var valueToValidate = PropertyExpression.Compile().Invoke();
            return Validator.Validate(valueToValidate);
        }
        #endregion
    }
}

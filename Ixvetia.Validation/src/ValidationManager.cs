/*
 * Keeps per-property validation rules and the errors they produce for one object, keyed by
 * property name. Rules are registered through SetRuleFor with a lambda such as () => Name, and
 * ExtractPropertyName reads the property name from that expression tree. ValidateRules then runs
 * every rule stored under the name and hands the failing messages to SetErrors. SetErrors updates
 * the string error map and a parallel ErrorMessage map, and calls the optional errorsChanged
 * callback only when that name's string list changes. GetErrors, GetError, Errors and HasErrors
 * only read the stored maps, so they reflect the last validation run and do not re-run rules.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Collections;
using System.Reflection;

namespace Ixvetia.Validation
{

    public class ValidationManager
    {
        /// <summary>
        /// Current string errors by property name. A key is present only while its list is
        /// non-empty, because SetErrors removes the key rather than storing an empty list. The
        /// enumerable passed to SetErrors is stored as given.
        /// </summary>
        private readonly Dictionary<string, IEnumerable<string>> _errors = new Dictionary<string, IEnumerable<string>>();
        /// <summary>
        /// ErrorMessage objects for the same names. Only the three-argument SetErrors writes here;
        /// the two-argument overload does not touch this map.
        /// </summary>
        private readonly Dictionary<string, IEnumerable<ErrorMessage>> _errorsMessages = new Dictionary<string, IEnumerable<ErrorMessage>>();
        /// <summary>
        /// Rules per property name, run in insertion order by ValidateRules. Several rules can
        /// share one name, and the same rule can be added more than once.
        /// </summary>
        private readonly Dictionary<string, List<IValidationRule>> _validators = new Dictionary<string, List<IValidationRule>>();
        /// <summary>
        /// Optional callback that receives the property name after its errors change. It is null
        /// with the parameterless constructor, and every call site checks for that.
        /// </summary>
        private readonly Action<string> _errorsChanged;
        private static ValidationManager _myValidator;

        public ValidationManager()
        {

        }

        public static ValidationManager MyValidator
        {
            get
            {
                // Lazily creates a plain instance, with no errorsChanged callback, on first read.
                // Setting null makes the next read create a fresh one.
                if (_myValidator == null)
                    _myValidator = new ValidationManager();

                return _myValidator;
            }
            set
            {
                _myValidator = value;
            }
        }

        public ValidationManager(Action<string> errorsChangedAction)
            : this()
        {
            // The callback is fixed at construction because the field is readonly.
            _errorsChanged = errorsChangedAction;
        }

        /// <summary>
        /// Clear errors for given property.
        /// </summary>
        protected void ClearErrors<T>(Expression<Func<T>> property)
        {
            // The lambda is resolved to a name first, so an invalid expression throws before any
            // error state changes.
            ClearErrors(ExtractPropertyName(property));
        }

        /// <summary>
        /// Clear errors for given property.
        /// </summary>
        protected void ClearErrors(string propertyName)
        {
            // Empty lists mean an existing entry is removed from both maps and the callback fires.
            // A name with no stored string errors is left alone, and nothing is notified.
            SetErrors(propertyName, new List<string>(), new List<ErrorMessage>());
        }

        /// <summary>
        /// Sets an error for a given property.
        /// </summary>
        protected void SetErrors<T>(Expression<Func<T>> property, string errorMessage)
        {
            string name = ExtractPropertyName(property);

            // Wraps the single message in a new list. A null message makes SetErrors throw.
            SetErrors(name, new List<string> { errorMessage });
        }

        /// <summary>
        /// Sets one or many errors for a given property.
        /// </summary>
        public void SetErrors(string propertyName, IEnumerable<string> propertyErrors)
        {
            // Null entries are rejected before any state changes. A null propertyErrors argument
            // itself is not guarded and fails on this Any call.
            if (propertyErrors.Any((error) => error == null))
            {
                throw new ArgumentException("Errors messages should not be null", "propertyErrors");
            }

            // A null name is stored under the empty key. GetErrors with an empty name returns all
            // values, and GetError refuses an empty name, so such errors only show up in
            // whole-collection results like GetErrors(null) and Errors.
            string name = propertyName ?? string.Empty;

            IEnumerable<string> currentPropertyErrors;
            if (_errors.TryGetValue(name, out currentPropertyErrors))
            {
                // Example: if ["Required"] is stored and ["Required"] is passed, the lists compare
                // equal, so nothing is written and no callback fires. Passing [] differs, so the
                // key is removed and the callback is notified.
                if (!AreErrorCollectionsEqual(currentPropertyErrors, propertyErrors))
                {
                    if (propertyErrors.Any())
                    {
                        _errors[name] = propertyErrors;
                    }
                    else
                    {
                        _errors.Remove(name);
                    }

                    if (_errorsChanged != null)
                        _errorsChanged(name);
                }
            }
            else
            {
                // For a name with no stored errors, an empty list does nothing: no key is created
                // and no callback fires.
                if (propertyErrors.Any())
                {
                    _errors[name] = propertyErrors;

                    if (_errorsChanged != null)
                        _errorsChanged(name);
                }
            }
        }
        
        /// <summary>
        /// Sets one or many errors for a given property.
        /// </summary>
        public void SetErrors(string propertyName, IEnumerable<string> propertyErrors, IEnumerable<ErrorMessage> propertyErrorMessages)
        {
            if (propertyErrors.Any((error) => error == null))
            {
                throw new ArgumentException("Errors messages should not be null", "propertyErrors");
            }

            string name = propertyName ?? string.Empty;

            IEnumerable<string> currentPropertyErrors;
            if (_errors.TryGetValue(name, out currentPropertyErrors))
            {
                // Same flow as the two-argument overload, but the message map is only rewritten
                // inside this changed branch. If the string list equals the stored one, new
                // ErrorMessage objects are not saved.
                if (!AreErrorCollectionsEqual(currentPropertyErrors, propertyErrors))
                {
                    if (propertyErrors.Any())
                    {
                        _errors[name] = propertyErrors;
                    }
                    else
                    {
                        _errors.Remove(name);
                    }

                    // Messages are replaced or removed separately from the strings. An empty
                    // message list removes the message key even when string errors remain.
                    if (propertyErrorMessages.Any())
                    {
                        _errorsMessages[name] = propertyErrorMessages;
                    }
                    else
                    {
                        _errorsMessages.Remove(name);
                    }

                    if (_errorsChanged != null)
                        _errorsChanged(name);
                }
            }
            else
            {
                if (propertyErrors.Any())
                {
                    _errors[name] = propertyErrors;
                    // A new name gets a message entry only when it also has string errors;
                    // messages alone are never stored.
                    if (propertyErrorMessages.Any())
                    {
                        _errorsMessages[name] = propertyErrorMessages;
                    }

                    if (_errorsChanged != null)
                        _errorsChanged(name);
                }
            }

        }

        /// <summary>
        /// Récupère le nom de la propriété sur laquelle on applique une règle.
        /// </summary>
        private static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpresssion)
        {
            // Example: () => Name yields "Name", and () => Address.City yields "City". Only the
            // outermost member name is kept, so nested paths share keys with properties of the
            // same name.
            if (propertyExpresssion == null)
            {
                throw new ArgumentException("propertyExpression");
            }

            // Calcul du nom en utilisant l'expression.
            var memberExpression = propertyExpresssion.Body as MemberExpression;
            // Bodies that are not a direct member access, such as method calls, are rejected. A
            // value-type property lambda typed as Func<object> arrives as a Convert node and also
            // fails here.
            if (memberExpression == null)
            {
                throw new ArgumentException("The expression is not a member access expression.", "propertyExpression");
            }

            // Fields are rejected; only properties pass.
            var property = memberExpression.Member as PropertyInfo;
            if (property == null)
            {
                throw new ArgumentException("The member access expression does not access a property.", "propertyExpression");
            }

            // Passing true includes non-public getters, so a property with a private get still
            // qualifies.
            var getMethod = property.GetGetMethod(true);
            if (getMethod == null)
            {
                throw new ArgumentException("The referenced property does not have a get method.", "propertyExpression");
            }

            // Static properties are refused, so every key names an instance property.
            if (getMethod.IsStatic)
            {
                throw new ArgumentException("The referenced property is a static property.", "propertyExpression");
            }

            return memberExpression.Member.Name;
        }

        /// <summary>
        /// Méthode permettant de déterminer si la nouvelle liste d'erreurs est différente de la liste actuelle.
        /// </summary>
        private static bool AreErrorCollectionsEqual(IEnumerable<string> propertyErrors, IEnumerable<string> currentPropertyErrors)
        {
            // Zip stops at the shorter sequence, so the count check below catches extra items. For
            // example, ["A"] against ["A","B"] zips to one true pair but fails on 1 versus 2.
            // Order matters, and strings compare by value.
            bool isSame = currentPropertyErrors.Zip(propertyErrors, (current, newError) => current == newError).All(b => b);

            return currentPropertyErrors.Count() == propertyErrors.Count() && isSame;
        }

        private static bool AreErrorCollectionsEqual(IEnumerable<ErrorMessage> propertyErrors, IEnumerable<ErrorMessage> currentPropertyErrors)
        {
            bool isSame = currentPropertyErrors.Zip(propertyErrors, (current, newError) => current == newError).All(b => b);

            return currentPropertyErrors.Count() == propertyErrors.Count() && isSame;
        }

        /// <summary>
        /// Implementation de INotifyDataErrorInfo.GetErrors.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns the map's values, which is a collection of per-property
            // lists rather than a flat list of strings. A name with no errors returns null, not an
            // empty sequence.
            if (string.IsNullOrEmpty(propertyName))
                return _errors.Values;
            else
            {
                IEnumerable<string> propertyErrors;
                if (_errors.TryGetValue(propertyName ?? string.Empty, out propertyErrors))
                    return propertyErrors;
                else
                    return null;
            }
        }

        public IEnumerable GetErrorMessages(string propertyName)
        {
            // Mirrors GetErrors over the ErrorMessage map, with the same handling of null or empty
            // names and missing names.
            if (string.IsNullOrEmpty(propertyName))
                return _errorsMessages.Values;
            else
            {
                IEnumerable<ErrorMessage> propertyErrors;
                if (_errorsMessages.TryGetValue(propertyName ?? string.Empty, out propertyErrors))
                    return propertyErrors;
                else
                    return null;
            }
        }

        public string GetError(string propertyName)
        {
            // Unlike GetErrors, an empty name is refused here. Otherwise the first stored error
            // for the name is returned, or null when there is none.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            IEnumerable<string> propertyErrors;
            if (_errors.TryGetValue(propertyName ?? string.Empty, out propertyErrors))
                return propertyErrors.FirstOrDefault();
            else
                return null;
        }

        /// <summary>
        /// Counts properties with errors, not individual messages: two errors on one property count
        /// as 1. HasErrors is true only for non-empty lists, because emptied keys are removed.
        /// </summary>
        public int ErrorsCount { get { return _errors.Count; } }
        public bool HasErrors { get { return _errors.Any(); } }
        public List<string> Errors
        {
            get
            {
                // Builds a new flat list on each read by concatenating each property's errors in
                // dictionary enumeration order. Changing the returned list does not affect stored
                // errors.
                IEnumerable<List<string>> errorLists = _errors.Select(keyvalue => keyvalue.Value.ToList());

                List<string> result = new List<string>();
                errorLists.ToList().ForEach(item => result.AddRange(item));

                return result;
            }
        }

        /// <summary>
        /// Unset rule for visibility properties in the object when we hide a control.
        /// </summary>
        public void UnsetRuleFor<T>(params Expression<Func<T>>[] propertiesToClear)
        {
            // Each expression is resolved, its rules dropped and its errors cleared in turn. An
            // invalid expression throws partway through, leaving earlier properties already unset.
            foreach (Expression<Func<T>> property in propertiesToClear)
            {
                string name = ExtractPropertyName(property);
                if (_validators.ContainsKey(name))
                {
                    _validators.Remove(name);
                }
                // Errors are cleared even when no rules were registered under the name.
                ClearErrors(name);
            }
        }

        /// <summary>
        /// Unset rule for visibility properties in the object when we hide a control.
        /// </summary>
        public void UnsetRuleFor<T>(Expression<Func<T>> property)
        {
            string name = ExtractPropertyName(property);
            if (_validators.ContainsKey(name))
            {
                _validators.Remove(name);
            }
            // Errors are cleared even when no rules were registered under the name.
            ClearErrors(name);
        }

        /// <summary>
        /// Ajout une règle de validation sur une propriété.
        /// </summary>
        public void SetRuleFor<T>(Expression<Func<T>> property, IValidator<T> validator)
        {
            // A null message falls back to the validator's DefaultMessage in the overload below.
            SetRuleFor(property, validator, null);
        }

        /// <summary>
        /// Ajout une règle de validation sur une propriété.
        /// </summary>
        public void SetRuleFor<T>(Expression<Func<T>> property, IValidator<T> validator, string message)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            if (validator == null)
            {
                throw new ArgumentNullException("validator");
            }
            // At least one of the explicit message and DefaultMessage must be non-empty. The
            // explicit message wins when both are set.
            if (string.IsNullOrEmpty(validator.DefaultMessage) && string.IsNullOrEmpty(message))
            {
                throw new ArgumentException("The error message should not be null");
            }
            if (string.IsNullOrEmpty(message))
            {
                message = validator.DefaultMessage;
            }
            // The rule is built before ExtractPropertyName runs, so an invalid expression throws
            // after construction but before anything is stored.
            var validationRule = new ValidationRule<T>(property, validator, message);

            var name = ExtractPropertyName(property);
            if (!_validators.ContainsKey(name))
            {
                _validators[name] = new List<IValidationRule>();
            }

            _validators[name].Add(validationRule);
        }

        /// <summary>
        /// Ajout une règle de validation sur une propriété.
        /// </summary>
        public void SetRuleFor<T>(Expression<Func<T>> property, IValidator<T> validator, string messageId, List<string> parameters)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            if (validator == null)
            {
                throw new ArgumentNullException("validator");
            }

            // Here messageId is not replaced by DefaultMessage and is passed on as given. The
            // check only requires that one of the two is non-empty.
            if (string.IsNullOrEmpty(validator.DefaultMessage) && string.IsNullOrEmpty(messageId))
            {
                throw new ArgumentException("The error message should not be null");
            }

            // The message id and parameters go to the rule, and ValidateRules copies them into
            // each ErrorMessage it builds.
            var validationRule = new ValidationRule<T>(property, validator, messageId, parameters);

            var name = ExtractPropertyName(property);
            if (!_validators.ContainsKey(name))
            {
                _validators[name] = new List<IValidationRule>();
            }

            _validators[name].Add(validationRule);
        }


        /// <summary>
        /// Ajout une règle de validation sur une propriété.
        /// </summary>
        public void SetRuleFor<T>(Expression<Func<T>> property, IValidator<T> validator, string messageId, List<string> parameters, ErrorLevel level)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            if (validator == null)
            {
                throw new ArgumentNullException("validator");
            }

            if (string.IsNullOrEmpty(validator.DefaultMessage) && string.IsNullOrEmpty(messageId))
            {
                throw new ArgumentException("The error message should not be null");
            }

            // Same as the previous overload, plus an ErrorLevel that ValidateRules passes into the
            // ErrorMessage it builds.
            var validationRule = new ValidationRule<T>(property, validator, messageId, parameters, level);

            var name = ExtractPropertyName(property);
            if (!_validators.ContainsKey(name))
            {
                _validators[name] = new List<IValidationRule>();
            }

            _validators[name].Add(validationRule);
        }

        /// <summary>
        /// Controle si la propriété est valide en fonction d'un critère.
        /// </summary>
        public void Validate<T>(Expression<Func<T>> property, bool isValid, string errorMessage)
        {
            // Registered rules are bypassed here: the caller supplies the outcome. The result is
            // replaced by a later ValidateRules run for the same name.
            if (isValid)
            {
                ClearErrors(property);
            }
            else
            {
                SetErrors(property, errorMessage);
            }
        }

        /// <summary>
        /// Forces validation rules to run again.
        /// </summary>
        public void ValidateRules<T>(Expression<Func<T>> property)
        {
            var name = ExtractPropertyName(property);

            ValidateRules(name);
        }

        /// <summary>
        /// Forces validation rules to run again.
        /// </summary>
        public void ValidateRules(string propertyName)
        {
            // A name with no rules returns without touching its errors, so errors set by Validate
            // or SetErrors stay in place.
            if (!_validators.ContainsKey(propertyName))
            {
                return;
            }
            IList<string> errors = new List<string>();
            IList<ErrorMessage> errorMessages = new List<ErrorMessage>();

            // Every rule runs, not just until the first failure, and errors keep rule order. For
            // example, if R1 fails, R2 passes and R3 fails, the result is [R1 message, R3
            // message].
            foreach (var rule in _validators[propertyName])
            {
                if (!rule.Validate())
                {
                    // A null ErrorMessage from a rule makes SetErrors throw ArgumentException.
                    errors.Add(rule.ErrorMessage);

                    errorMessages.Add(new ErrorMessage(rule.MessageId, rule.MessageParameters, rule.Level));
                }
            }

            // When every rule passes, the empty lists clear the stored errors and fire the
            // callback if errors had been present.
            SetErrors(propertyName, errors, errorMessages);
        }

        /// <summary>
        /// Forces all validation rules to run again.
        /// </summary>
        public void ValidateAllRules()
        {
            // ValidateRules only reads _validators, so the dictionary is not modified during this
            // loop.
            foreach (var rule in _validators)
            {
                ValidateRules(rule.Key);
            }
        }

        /// <summary>
        /// Partage les règles de validation avec une autre instance d'entité.
        /// </summary>
        /// <param name="manager"></param>
        public void ShareRules(ValidationManager manager)
        {
            // Appends the other manager's rule instances themselves, not copies, after any
            // existing rules. Calling this twice adds each rule twice.
            foreach (var rule in manager.Rules)
            {
                if (!_validators.ContainsKey(rule.Key))
                {
                    _validators[rule.Key] = new List<IValidationRule>();
                }

                foreach (var validationRule in rule.Value)
                {
                    _validators[rule.Key].Add(validationRule);
                }
            }
        }

        /// <summary>
        /// Retourne les règles de validations de l'entité.
        /// </summary>
        public Dictionary<string, List<IValidationRule>> Rules
        {
            get
            {
                // Returns the live dictionary, so changes made through it alter this manager's
                // rules directly. ShareRules reads another manager's rules through this property.
                return _validators;
            }
        }
    }

    #region ValidationRules

    /// <summary>
    /// Severity that each rule passes into the ErrorMessage objects built by ValidateRules.
    /// </summary>
    public enum ErrorLevel
    {
        Error,
        Warning,
        Information
    };

    /// <summary>
    /// Non-generic view that lets rules for different property types share one list. When Validate
    /// returns false, ValidateRules records ErrorMessage, MessageId, MessageParameters and Level.
    /// </summary>
    public interface IValidationRule
    {
        bool Validate();
        string ErrorMessage { get; set; }
        string MessageId { get; set; }
        IList<string> MessageParameters { get; set; }
        ErrorLevel Level { get; set; }
    }

    /// <summary>
    /// Typed rule that holds the property expression and the validator applied to it.
    /// </summary>
    public interface IValidationRule<T> : IValidationRule
    {
        Expression<Func<T>> PropertyExpression { get; set; }
        IValidator<T> Validator { get; set; }

    }

    #endregion

    #region Validator

    /// <summary>
    /// Validator interface. Validators should implement this interface in order to validate the property.
    /// </summary>
    /// <typeparam name="T">The property type.</typeparam>
    public interface IValidator<T>
    {
        /// <summary>
        /// Returns the default error message of the validator.
        /// </summary>
        string DefaultMessage { get; }

        /// <summary>
        /// Validates the property's value.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        /// <returns>True if the value is valid; false otherwise.</returns>
        bool Validate(T value);
    }

    #endregion
}

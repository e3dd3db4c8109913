using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Reflection;

namespace IpPbx.Cloud.RegistrationApi.DataAnnotations {
    /// <summary>
    /// The property is required only when another property on the same object equals the given
    /// value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class RequiredIfAttribute : RequiredAttribute {
        private readonly string _testedPropertyName;
        private readonly object _testedPropertyDesiredValue;

        public RequiredIfAttribute(string propertyName, object desiredValue) {
            _testedPropertyName = propertyName;
            _testedPropertyDesiredValue = desiredValue;
        }

        /// <summary>
        /// A fresh TypeId per instance stops several RequiredIf attributes on one property from
        /// being collapsed as duplicates.
        /// </summary>
        public override object TypeId {
            get { return new object(); }
        }
        protected override ValidationResult IsValid(object value, ValidationContext validationContext) {
            PropertyInfo propertyTestedInfo = validationContext.ObjectType.GetProperty(_testedPropertyName);
            // The property is looked up on the runtime type. A misnamed property yields a
            // validation failure, not an exception.
            if (propertyTestedInfo == null) {
                return new ValidationResult("unknown property " + _testedPropertyName);
            }
            var propertyTestedValue = propertyTestedInfo.GetValue(validationContext.ObjectInstance, null);

            // Values are compared through ToString, so an enum value matches its name string, and
            // null matches null. Only null counts as missing; an empty string passes.
            if (propertyTestedValue?.ToString() == _testedPropertyDesiredValue?.ToString() && value == null) {
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Formats the error message.
        /// </summary>
        /// <param name="name">Name of the member.</param>
        /// <returns>the error message for the tested property.</returns>
        public override string FormatErrorMessage(string name) {
            string exceptionExp = String.Empty;
            // A resource message takes precedence over ErrorMessage.
            if (ErrorMessageResourceType != null && !String.IsNullOrWhiteSpace(ErrorMessageResourceName)) {    // if the ResourceType has been set we override the message with the resource.
                System.Resources.ResourceManager resMgr = new System.Resources.ResourceManager(ErrorMessageResourceType);
                exceptionExp = resMgr.GetString(ErrorMessageResourceName);
            }
            else if (!String.IsNullOrWhiteSpace(ErrorMessage)) {
                exceptionExp = ErrorMessage;    // Else we set the ErrorMessage if it have been set on the attribute definition.
            }
            if (!String.IsNullOrWhiteSpace(exceptionExp) && exceptionExp.Contains("{0}")) {  // if the message contain the place holder for the property name then we replace it.
                exceptionExp = String.Format(exceptionExp, name);
            }

            return String.IsNullOrWhiteSpace(exceptionExp) ? base.FormatErrorMessage(name) : exceptionExp;
        }
    }
}

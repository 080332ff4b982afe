/*
 * Runs FluentValidation for a Blazorise validation and reports the outcome through the
 * validation's notify calls. Validate picks one of two paths: a value the validator accepts as a
 * whole object is validated directly, while any other value, including null, is treated as one
 * field's value. For a field, a new model is built, only that property is filled, and the
 * validator is limited to rules for that field name. Both paths notify start, then Success with no
 * messages or Error with every failure message.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Blazorise;
using EcosystemMapGenerator.Core.Domain.Interfaces;
using FluentValidation;
using FluentValidation.Internal;
using FluentValidation.Results;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Services
{
    public class FluentValidationHandler<TValidator> : IValidationHandler where TValidator : IValidator, new()
    {
        public void Validate(IValidation validation, object value)
        {
            // A new validator is made on each call, so no validator state carries over between
            // validations.
            var validator = new TValidator();
            if (value != null && validator.CanValidateInstancesOfType(value.GetType()))
            {
                ValidateInstance(validation, validator, value);
            }
            else
            {
                // Null always reaches this path, because the type check needs a non-null value.
                ValidateProperty(validation, validator, value);
            }
        }

        public void ValidateInstance(IValidation validation, TValidator validator, object value)
        {
            validation.NotifyValidationStarted();
            var validationContext = new ValidationContext<object>(value);
            ValidationResult results = validator.Validate(validationContext);

            if (results.IsValid)
            {
                validation.NotifyValidationStatusChanged(ValidationStatus.Success, null);
            }
            else
            {
                // Messages keep the order of results.Errors, and the property names of the
                // failures are dropped.
                List<string> errors = results.Errors.ConvertAll(x => x.ErrorMessage);
                validation.NotifyValidationStatusChanged(ValidationStatus.Error, errors);
            }
        }

        private void ValidateProperty(IValidation validation, TValidator validator, object value)
        {
            validation.NotifyValidationStarted();
            string name = validation.FieldIdentifier.FieldName;
            // Only this field is set on the copy; other properties keep their constructor
            // defaults, so rules that read them see those defaults, not the form's values.
            var instance = CreateModelWithPopulatedProperty(value, validation.FieldIdentifier);
            // The selector runs only rules for this one member name, so failures of other fields
            // on the half-filled copy are not reported.
            var selector = new MemberNameValidatorSelector(new string[] { validation.FieldIdentifier.FieldName });
            // The cast needs the model type to implement IValidatable, or it throws
            // InvalidCastException.
            var validationContext = new ValidationContext<IValidatable>((IValidatable)instance, new PropertyChain(), selector);

            ValidationResult results = validator.Validate(validationContext);

            if (results.IsValid)
            {
                validation.NotifyValidationStatusChanged(ValidationStatus.Success, null);
            }
            else
            {
                List<string> errors = results.Errors.ConvertAll(x => x.ErrorMessage);
                validation.NotifyValidationStatusChanged(ValidationStatus.Error, errors);
            }
        }

        private object CreateModelWithPopulatedProperty(object value, Microsoft.AspNetCore.Components.Forms.FieldIdentifier fieldIdentifier)
        {
            // The model's type needs a public parameterless constructor; the form's own model is
            // left unchanged.
            object instance = Activator.CreateInstance(fieldIdentifier.Model.GetType());
            SetPropertyValue(instance, fieldIdentifier.FieldName, value);
            return instance;
        }

        public object SetPropertyValue(object target, string fieldName, object value)
        {
            // Expression.Property throws ArgumentException when the type has no property with this
            // name, before the checks below run.
            var memberExpression = Expression.Property(Expression.Constant(target), fieldName);
            if (memberExpression != null)
                if (memberExpression.Member is System.Reflection.PropertyInfo propertyInfo)
                {
                    // The value is converted to the property type, or the type a nullable wraps,
                    // so "5" can fill an int or int?; null is set as it is (a value type's
                    // default). An unconvertible value throws instead of giving a validation error.
                    var propertyType = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                    var convertedValue = value == null ? null : Convert.ChangeType(value, propertyType);
                    propertyInfo.SetValue(target, convertedValue, null);
                }
                else
                    throw new ArgumentException("fieldName is not specified.");
            // The same object that was passed in is returned, now with the property set.
            return target;
        }
    }
}

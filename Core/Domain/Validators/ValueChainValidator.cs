/*
 * Rejects a value chain whose Name is null, empty or only whitespace.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using FluentValidation;

namespace EcosystemMapGenerator.Core.Domain.Validators;

public class ValueChainValidator : AbstractValidator<ValueChain>
{
    public ValueChainValidator()
    {
        RuleFor(valueChain => valueChain.Name).NotEmpty();
    }
}

/*
 * FluentValidation rule for an interaction type: only the Id must be non-empty, and the Name is
 * not checked.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using FluentValidation;

namespace EcosystemMapGenerator.Core.Domain.Validators;

public class InteractionTypeValidator : AbstractValidator<InteractionType>
{
    public InteractionTypeValidator()
    {
        RuleFor(interactionType => interactionType.Id).NotEmpty();
    }
}

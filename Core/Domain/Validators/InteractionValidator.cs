/*
 * FluentValidation rule for an interaction: its cardinality must differ from the default None, and
 * its ends and type are not checked.
 */
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Model;
using FluentValidation;

namespace EcosystemMapGenerator.Core.Domain.Validators;

public class InteractionValidator : AbstractValidator<Interaction>
{
    public InteractionValidator()
    {
        RuleFor(interaction => interaction.Cardinality).NotEqual(Cardinality.None);
    }
}

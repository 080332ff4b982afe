/*
 * Rejects a role whose Id or Name is null, empty or only whitespace.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using FluentValidation;

namespace EcosystemMapGenerator.Core.Domain.Validators;

public class RoleValidator : AbstractValidator<Role>
{
    public RoleValidator()
    {
        RuleFor(role => role.Id).NotEmpty();
        RuleFor(role => role.Name).NotEmpty();
    }
}

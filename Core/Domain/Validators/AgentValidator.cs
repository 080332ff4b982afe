/*
 * FluentValidation rules for an agent: the Name must not be null, empty or whitespace, and the
 * kind must differ from the default None.
 */
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Model;
using FluentValidation;

namespace EcosystemMapGenerator.Core.Domain.Validators;

public class AgentValidator : AbstractValidator<Agent>
{
    public AgentValidator()
    {
        RuleFor(agent => agent.Name).NotEmpty();
        RuleFor(agent => agent.AgentType).NotEqual(AgentType.None);
    }
}

/*
 * Agent kind; the default None is rejected by AgentValidator.
 */
namespace EcosystemMapGenerator.Core.Domain.Enums;

public enum AgentType
{
    None,
    Actor,
    Object
}

/*
 * An ecosystem element with a kind and roles. AgentValidator requires a Name and a kind other than
 * None, and the export comma-joins its role names.
 */
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Interfaces;
using EcosystemMapGenerator.Core.Domain.Model.Base;

namespace EcosystemMapGenerator.Core.Domain.Model;

public class Agent : Dubbed, IValidatable
{
    public string EcosystemId { get; set; }
    public AgentType AgentType { get; set; }
    public List<Role> Roles { get; set; } = new();
    public string References { get; set; }
    public string ValueChainId { get; set; }
}

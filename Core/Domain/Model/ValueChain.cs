/*
 * A named grouping of roles and agents; both lists start empty, and ValueChainValidator requires a
 * Name.
 */
using EcosystemMapGenerator.Core.Domain.Interfaces;
using EcosystemMapGenerator.Core.Domain.Model.Base;

namespace EcosystemMapGenerator.Core.Domain.Model;

public class ValueChain : Dubbed, IValidatable
{
    public string EcosystemId { get; set; }
    public List<Role> Roles { get; set; } = new();
    public List<Agent> Agents { get; set; } = new();
}

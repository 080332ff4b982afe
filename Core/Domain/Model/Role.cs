/*
 * A named ecosystem element that agents, value chains and interactions refer to; RoleValidator
 * requires both Id and Name.
 */
using EcosystemMapGenerator.Core.Domain.Interfaces;
using EcosystemMapGenerator.Core.Domain.Model.Base;

namespace EcosystemMapGenerator.Core.Domain.Model;

public class Role : Dubbed, IValidatable
{
    public string EcosystemId { get; set; }
    public string References { get; set; }
    public string ValueChainId { get; set; }
}

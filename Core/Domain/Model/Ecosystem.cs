using EcosystemMapGenerator.Core.Domain.Model.Base;

namespace EcosystemMapGenerator.Core.Domain.Model;

public class Ecosystem : Dubbed, ICloneable
{
    public bool IsPublic { get; set; }
    public string ApplicationUserId { get; set; }
    public string SavedLayout { get; set; }
    public List<Role> Roles { get; set; } = new();
    public List<Agent> Agents { get; set; } = new();
    public List<Interaction> Interactions { get; set; } = new();
    public List<ValueChain> ValueChains { get; set; } = new();

    /// <summary>
    /// A copy whose own fields can be edited without touching this ecosystem; the element lists
    /// are new lists holding the same elements.
    /// </summary>
    public object Clone()
    {
        var clone = (Ecosystem)MemberwiseClone();
        clone.Roles = new List<Role>(Roles);
        clone.Agents = new List<Agent>(Agents);
        clone.Interactions = new List<Interaction>(Interactions);
        clone.ValueChains = new List<ValueChain>(ValueChains);
        return clone;
    }
}

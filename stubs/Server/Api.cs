// Stand-in for the back end: the REST API the client's effects call, answered from memory.
#nullable enable
using System.Text;
using System.Xml;
using System.Xml.Linq;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Core.Domain.Model.Base;

namespace EcosystemMapGenerator.Server;

/// <summary>
/// The in-memory store behind the API. Links are kept as ids (an agent's roles, a value chain's
/// roles and agents, an interaction's ends and type) and every read builds the nested objects
/// from the current elements, so a renamed role reads renamed wherever it is listed. The rules
/// follow the client's reducers: a role or agent is in at most one value chain, and a deleted
/// role leaves agents and value chains and blanks the interaction ends that named it.
/// </summary>
public class Store
{
    internal static readonly List<InteractionType> Types =
    [
        new() { Id = "1", Name = "Monetary Value", Description = "Money paid for goods or services" },
        new() { Id = "2", Name = "Intangible Value", Description = "Value without a price, such as trust or reputation" },
        new() { Id = "3", Name = "Goods", Description = "Physical things handed over" },
        new() { Id = "4", Name = "Information", Description = "Knowledge passed on" },
        new() { Id = "5", Name = "Data", Description = "Raw data passed on" },
    ];

    private readonly object _gate = new();
    private readonly List<Ecosystem> _all = [];

    private static string NewId() => Guid.NewGuid().ToString();
    private T Locked<T>(Func<T> f) { lock (_gate) return f(); }
    private Ecosystem? Find(string? id) => _all.Find(e => e.Id == id);

    /// <summary>The ecosystem holding the element with that key, and the element.</summary>
    private Ecosystem? Holder<T>(Func<Ecosystem, List<T>> list, Func<T, string> id, string? key, out T? item) where T : class
    {
        foreach (var e in _all)
            if ((item = list(e).Find(x => id(x) == key)) is not null) return e;
        item = null;
        return null;
    }

    // ---- reads: fresh objects built from the stored elements ----

    private static Role Out(Role r) => new()
    {
        Id = r.Id, Name = r.Name, Description = r.Description, EcosystemId = r.EcosystemId,
        References = r.References, ValueChainId = r.ValueChainId
    };

    private static List<Role> Out(Ecosystem e, List<Role> refs) =>
        refs.Select(x => e.Roles.Find(r => r.Id == x.Id)).OfType<Role>().Select(Out).ToList();

    private static Agent Out(Ecosystem e, Agent a) => new()
    {
        Id = a.Id, Name = a.Name, Description = a.Description, EcosystemId = a.EcosystemId, AgentType = a.AgentType,
        References = a.References, ValueChainId = a.ValueChainId, Roles = Out(e, a.Roles)
    };

    private static ValueChain Out(Ecosystem e, ValueChain v) => new()
    {
        Id = v.Id, Name = v.Name, Description = v.Description, EcosystemId = v.EcosystemId, Roles = Out(e, v.Roles),
        Agents = v.Agents.Select(x => e.Agents.Find(a => a.Id == x.Id)).OfType<Agent>().Select(a => Out(e, a)).ToList()
    };

    private static Role End(Ecosystem e, string? id) => e.Roles.Find(r => r.Id == id) is { } r ? Out(r) : new Role { Id = id, Name = "" };

    private static Interaction Out(Ecosystem e, Interaction i) => new()
    {
        Id = i.Id, EcosystemId = i.EcosystemId, FromId = i.FromId, ToId = i.ToId, InteractionTypeId = i.InteractionTypeId,
        From = End(e, i.FromId), To = End(e, i.ToId), Cardinality = i.Cardinality, Label = i.Label, References = i.References,
        InteractionType = Types.Find(t => t.Id == i.InteractionTypeId) ?? new InteractionType { Id = i.InteractionTypeId }
    };

    private static Ecosystem Out(Ecosystem e) => new()
    {
        Id = e.Id, Name = e.Name, Description = e.Description, IsPublic = e.IsPublic,
        ApplicationUserId = e.ApplicationUserId, SavedLayout = e.SavedLayout,
        Roles = e.Roles.Select(Out).ToList(),
        Agents = e.Agents.Select(a => Out(e, a)).ToList(),
        ValueChains = e.ValueChains.Select(v => Out(e, v)).ToList(),
        Interactions = e.Interactions.Select(i => Out(e, i)).ToList()
    };

    internal Ecosystem? Get(string id) => Locked(() => Find(id) is { } e ? Out(e) : null);
    internal List<Ecosystem> OwnedBy(string userId) => Locked(() => _all.Where(e => e.ApplicationUserId == userId).Select(Out).ToList());

    // ---- ecosystems ----

    /// <summary>Links as stored: known ids only, each once.</summary>
    private static List<T> Refs<T>(IEnumerable<string?> ids, List<T> known) where T : Dubbed, new() =>
        ids.Where(id => id is not null && known.Exists(k => k.Id == id)).Distinct().Select(id => new T { Id = id! }).ToList();

    /// <summary>Stores a whole ecosystem under new ids, with its links remapped.</summary>
    private Ecosystem Import(Ecosystem s, string userId)
    {
        (s.Roles, s.Agents, s.ValueChains, s.Interactions) = (s.Roles ?? [], s.Agents ?? [], s.ValueChains ?? [], s.Interactions ?? []);
        var map = new Dictionary<string, string>();
        foreach (var id in s.Roles.Select(x => x.Id).Concat(s.Agents.Select(x => x.Id))
                     .Concat(s.ValueChains.Select(x => x.Id)).Concat(s.Interactions.Select(x => x.Id)))
            if (id is not null) map[id] = NewId();
        string? M(string? id) => id is not null && map.TryGetValue(id, out var n) ? n : null;

        var e = new Ecosystem
        {
            Id = NewId(), Name = s.Name, Description = s.Description, IsPublic = s.IsPublic,
            ApplicationUserId = userId, SavedLayout = s.SavedLayout
        };
        e.Roles = s.Roles.Select(r => new Role
        { Id = M(r.Id) ?? NewId(), EcosystemId = e.Id, Name = r.Name, Description = r.Description, References = r.References }).ToList();
        e.Agents = s.Agents.Select(a => new Agent
        {
            Id = M(a.Id) ?? NewId(), EcosystemId = e.Id, Name = a.Name, Description = a.Description, AgentType = a.AgentType,
            References = a.References, Roles = Refs((a.Roles ?? []).Select(x => M(x?.Id)), e.Roles)
        }).ToList();
        e.ValueChains = s.ValueChains.Select(v => new ValueChain
        {
            Id = M(v.Id) ?? NewId(), EcosystemId = e.Id, Name = v.Name, Description = v.Description,
            Roles = Refs((v.Roles ?? []).Select(x => M(x?.Id)), e.Roles),
            Agents = Refs((v.Agents ?? []).Select(x => M(x?.Id)), e.Agents)
        }).ToList();
        e.Roles.ForEach(r => r.ValueChainId = e.ValueChains.Find(v => v.Roles.Exists(x => x.Id == r.Id))?.Id);
        e.Agents.ForEach(a => a.ValueChainId = e.ValueChains.Find(v => v.Agents.Exists(x => x.Id == a.Id))?.Id);
        e.Interactions = s.Interactions.Select(i => new Interaction
        {
            Id = M(i.Id) ?? NewId(), EcosystemId = e.Id, FromId = M(i.From?.Id ?? i.FromId), ToId = M(i.To?.Id ?? i.ToId),
            InteractionTypeId = i.InteractionType?.Id ?? i.InteractionTypeId, Cardinality = i.Cardinality,
            Label = i.Label, References = i.References
        }).ToList();
        // A saved diagram layout names the elements by id: it follows them to their new ids.
        if (!string.IsNullOrEmpty(e.SavedLayout))
            foreach (var (old, @new) in map.Where(p => p.Key.Length >= 16)) e.SavedLayout = e.SavedLayout.Replace(old, @new);
        _all.Add(e);
        return Out(e);
    }

    internal Ecosystem Create(Ecosystem body, string userId) => Locked(() => Import(body, userId));

    /// <summary>A copy of a stored ecosystem owned by the caller; the posted body (an edited clone) gives the name,
    /// description and visibility.</summary>
    internal Ecosystem? Copy(string id, Ecosystem? body, string userId) => Locked(() =>
    {
        if (Find(id) is not { } e) return null;
        var s = Out(e);
        if (body is not null)
        {
            s.Name = body.Name ?? s.Name;
            s.Description = body.Description ?? s.Description;
            s.IsPublic = body.IsPublic;
        }
        return Import(s, userId);
    });

    internal bool Update(Ecosystem b) => Locked(() =>
    {
        if (Find(b.Id) is not { } e) return false;
        (e.Name, e.Description, e.IsPublic, e.SavedLayout) = (b.Name, b.Description, b.IsPublic, b.SavedLayout);
        return true;
    });

    internal bool Delete(string id) => Locked(() => _all.RemoveAll(e => e.Id == id) > 0);

    // ---- roles ----

    internal Role? AddRole(Role b) => Locked(() =>
    {
        if (Find(b.EcosystemId) is not { } e) return null;
        var r = new Role { Id = NewId(), EcosystemId = e.Id, Name = b.Name, Description = b.Description, References = b.References };
        e.Roles.Add(r);
        return Out(r);
    });

    /// <summary>Name, description and references; the role keeps its value chain.</summary>
    internal bool UpdateRole(Role b) => Locked(() =>
    {
        if (Holder(e => e.Roles, r => r.Id, b.Id, out var r) is null) return false;
        (r!.Name, r.Description, r.References) = (b.Name, b.Description, b.References);
        return true;
    });

    internal bool DeleteRole(string id) => Locked(() =>
    {
        if (Holder(e => e.Roles, r => r.Id, id, out var r) is not { } e) return false;
        e.Roles.Remove(r!);
        e.Agents.ForEach(a => a.Roles.RemoveAll(x => x.Id == id));
        e.ValueChains.ForEach(v => v.Roles.RemoveAll(x => x.Id == id));
        foreach (var i in e.Interactions)
        {
            if (i.FromId == id) i.FromId = null;
            if (i.ToId == id) i.ToId = null;
        }
        return true;
    });

    // ---- agents ----

    internal Agent? AddAgent(Agent b) => Locked(() =>
    {
        if (Find(b.EcosystemId) is not { } e) return null;
        var a = new Agent { Id = NewId(), EcosystemId = e.Id };
        Set(e, a, b);
        e.Agents.Add(a);
        return Out(e, a);
    });

    private static void Set(Ecosystem e, Agent a, Agent b)
    {
        (a.Name, a.Description, a.AgentType, a.References) = (b.Name, b.Description, b.AgentType, b.References);
        a.Roles = Refs((b.Roles ?? []).Select(x => x?.Id), e.Roles);
    }

    /// <summary>Name, description, type, roles and references; the agent keeps its value chain.</summary>
    internal bool UpdateAgent(Agent b) => Locked(() =>
    {
        if (Holder(e => e.Agents, a => a.Id, b.Id, out var a) is not { } e) return false;
        Set(e, a!, b);
        return true;
    });

    internal bool DeleteAgent(string id) => Locked(() =>
    {
        if (Holder(e => e.Agents, a => a.Id, id, out var a) is not { } e) return false;
        e.Agents.Remove(a!);
        e.ValueChains.ForEach(v => v.Agents.RemoveAll(x => x.Id == id));
        return true;
    });

    // ---- value chains ----

    /// <summary>
    /// What the client's CreateValueChain and UpdateValueChain reducers do after storing chain v:
    /// its roles and agents leave every other chain and point to v; those that pointed to v but are
    /// no longer in it, or that point to a chain that is gone, point nowhere.
    /// </summary>
    private static void Settle(Ecosystem e, ValueChain v)
    {
        foreach (var o in e.ValueChains.Where(o => o != v))
        {
            o.Roles.RemoveAll(x => v.Roles.Exists(y => y.Id == x.Id));
            o.Agents.RemoveAll(x => v.Agents.Exists(y => y.Id == x.Id));
        }
        string? Chain(string? was, bool member) =>
            member ? v.Id : was == v.Id || !e.ValueChains.Exists(c => c.Id == was) ? null : was;
        e.Roles.ForEach(r => r.ValueChainId = Chain(r.ValueChainId, v.Roles.Exists(x => x.Id == r.Id)));
        e.Agents.ForEach(a => a.ValueChainId = Chain(a.ValueChainId, v.Agents.Exists(x => x.Id == a.Id)));
    }

    private static void Set(Ecosystem e, ValueChain v, ValueChain b)
    {
        (v.Name, v.Description) = (b.Name, b.Description);
        v.Roles = Refs((b.Roles ?? []).Select(x => x?.Id), e.Roles);
        v.Agents = Refs((b.Agents ?? []).Select(x => x?.Id), e.Agents);
    }

    internal ValueChain? AddValueChain(ValueChain b) => Locked(() =>
    {
        if (Find(b.EcosystemId) is not { } e) return null;
        var v = new ValueChain { Id = NewId(), EcosystemId = e.Id };
        Set(e, v, b);
        e.ValueChains.Add(v);
        Settle(e, v);
        return Out(e, v);
    });

    internal bool UpdateValueChain(ValueChain b) => Locked(() =>
    {
        if (Holder(e => e.ValueChains, v => v.Id, b.Id, out var v) is not { } e) return false;
        Set(e, v!, b);
        Settle(e, v!);
        return true;
    });

    /// <summary>Its roles and agents are left in no chain.</summary>
    internal bool DeleteValueChain(string id) => Locked(() =>
    {
        if (Holder(e => e.ValueChains, v => v.Id, id, out var v) is not { } e) return false;
        e.ValueChains.Remove(v!);
        e.Roles.Where(r => r.ValueChainId == id).ToList().ForEach(r => r.ValueChainId = null);
        e.Agents.Where(a => a.ValueChainId == id).ToList().ForEach(a => a.ValueChainId = null);
        return true;
    });

    // ---- interactions ----

    /// <summary>The ends and the type are taken from the posted objects (the client's table fills only those).</summary>
    private static void Set(Interaction i, Interaction b)
    {
        i.FromId = b.From?.Id ?? b.FromId;
        i.ToId = b.To?.Id ?? b.ToId;
        i.InteractionTypeId = b.InteractionType?.Id ?? b.InteractionTypeId;
        (i.Cardinality, i.Label, i.References) = (b.Cardinality, b.Label, b.References);
    }

    internal Interaction? AddInteraction(Interaction b) => Locked(() =>
    {
        if (Find(b.EcosystemId) is not { } e) return null;
        var i = new Interaction { Id = NewId(), EcosystemId = e.Id };
        Set(i, b);
        e.Interactions.Add(i);
        return Out(e, i);
    });

    internal bool UpdateInteraction(Interaction b) => Locked(() =>
    {
        if (Holder(e => e.Interactions, i => i.Id, b.Id, out var i) is null) return false;
        Set(i!, b);
        return true;
    });

    internal bool DeleteInteraction(string id) => Locked(() =>
        Holder(e => e.Interactions, i => i.Id, id, out var i) is { } e && e.Interactions.Remove(i!));
}

internal static class Api
{
    /// <summary>Marks the endpoints that need the bearer token.</summary>
    private sealed class Bearer;

    private static string Caller(HttpContext c) => (string)c.Items["userId"]!;
    private static IResult Found(object? value) => value is null ? Results.NotFound() : Results.Ok(value);
    private static IResult Done(bool done) => done ? Results.NoContent() : Results.NotFound();

    internal static void MapApi(this WebApplication app)
    {
        var signIn = app.Services.GetRequiredService<SignIn>();
        app.Use(async (c, next) =>
        {
            if (c.GetEndpoint()?.Metadata.GetMetadata<Bearer>() is not null)
            {
                if (signIn.UserOf(c) is not { } user)
                {
                    c.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    c.Response.Headers.WWWAuthenticate = "Bearer";
                    return;
                }
                c.Items["userId"] = user.Id;
            }
            await next(c);
        });

        var api = app.MapGroup("").WithMetadata(new Bearer());
        api.MapGet("user", (HttpContext c) => new ApplicationUser { Id = Caller(c) });

        api.MapGet("ecosystem", (HttpContext c, Store s) => s.OwnedBy(Caller(c)));
        api.MapGet("ecosystem/interaction/type", () => Store.Types);
        api.MapGet("ecosystem/{id}", (string id, Store s) => Found(s.Get(id)));
        api.MapPost("ecosystem", (Ecosystem body, HttpContext c, Store s) => s.Create(body, Caller(c)));
        api.MapPost("ecosystem/{id}", (string id, Ecosystem? body, HttpContext c, Store s) => Found(s.Copy(id, body, Caller(c))));
        api.MapPut("ecosystem", (Ecosystem body, Store s) => s.Update(body));
        api.MapDelete("ecosystem/{id}", (string id, Store s) => Done(s.Delete(id)));

        api.MapGet("ecosystem/{id}/value-chain", (string id, Store s) => Found(s.Get(id)?.ValueChains));
        api.MapGet("ecosystem/{id}/role", (string id, Store s) => Found(s.Get(id)?.Roles));
        api.MapGet("ecosystem/{id}/agent", (string id, Store s) => Found(s.Get(id)?.Agents));
        api.MapGet("ecosystem/{id}/interaction", (string id, Store s) => Found(s.Get(id)?.Interactions));

        api.MapPost("ecosystem/value-chain", (ValueChain body, Store s) => Found(s.AddValueChain(body)));
        api.MapPost("ecosystem/role", (Role body, Store s) => Found(s.AddRole(body)));
        api.MapPost("ecosystem/agent", (Agent body, Store s) => Found(s.AddAgent(body)));
        api.MapPost("ecosystem/interaction", (Interaction body, Store s) => Found(s.AddInteraction(body)));

        api.MapPut("ecosystem/value-chain", (ValueChain body, Store s) => s.UpdateValueChain(body));
        api.MapPut("ecosystem/role", (Role body, Store s) => s.UpdateRole(body));
        api.MapPut("ecosystem/agent", (Agent body, Store s) => s.UpdateAgent(body));
        api.MapPut("ecosystem/interaction", (Interaction body, Store s) => s.UpdateInteraction(body));

        api.MapDelete("ecosystem/value-chain/{id}", (string id, Store s) => Done(s.DeleteValueChain(id)));
        api.MapDelete("ecosystem/role/{id}", (string id, Store s) => Done(s.DeleteRole(id)));
        api.MapDelete("ecosystem/agent/{id}", (string id, Store s) => Done(s.DeleteAgent(id)));
        api.MapDelete("ecosystem/interaction/{id}", (string id, Store s) => Done(s.DeleteInteraction(id)));

        api.MapPost("code", (Ecosystem body) => Results.Bytes(Alp(body), "application/xml"));
    }

    /// <summary>
    /// The AnyLogic export: a plain XML model of the posted ecosystem with its roles, agents (type and
    /// role names), value chains and interactions (from, to, type, cardinality, label).
    /// </summary>
    internal static byte[] Alp(Ecosystem e)
    {
        (e.Roles, e.Agents, e.ValueChains, e.Interactions) = (e.Roles ?? [], e.Agents ?? [], e.ValueChains ?? [], e.Interactions ?? []);
        string? RoleName(Role? r, string? id) => r?.Name ?? e.Roles.Find(x => x.Id == id)?.Name;
        var model = new XElement("AnyLogicModel",
            new XAttribute("name", e.Name ?? ""),
            new XElement("Description", e.Description ?? ""),
            new XElement("Roles", e.Roles.Select(r => new XElement("Role",
                new XAttribute("id", r.Id ?? ""), new XAttribute("name", r.Name ?? ""), new XAttribute("description", r.Description ?? "")))),
            new XElement("Agents", e.Agents.Select(a => new XElement("Agent",
                new XAttribute("id", a.Id ?? ""), new XAttribute("name", a.Name ?? ""), new XAttribute("type", a.AgentType),
                (a.Roles ?? []).Select(r => new XElement("Role", new XAttribute("name", RoleName(r, r?.Id) ?? "")))))),
            new XElement("ValueChains", e.ValueChains.Select(v => new XElement("ValueChain",
                new XAttribute("name", v.Name ?? ""),
                (v.Roles ?? []).Select(r => new XElement("Role", new XAttribute("name", r?.Name ?? ""))),
                (v.Agents ?? []).Select(a => new XElement("Agent", new XAttribute("name", a?.Name ?? "")))))),
            new XElement("Interactions", e.Interactions.Select(i => new XElement("Interaction",
                new XAttribute("from", RoleName(i.From, i.FromId) ?? ""),
                new XAttribute("to", RoleName(i.To, i.ToId) ?? ""),
                new XAttribute("type", i.InteractionType?.Name
                    ?? Store.Types.Find(t => t.Id == (i.InteractionType?.Id ?? i.InteractionTypeId))?.Name ?? ""),
                new XAttribute("cardinality", i.Cardinality),
                new XAttribute("label", i.Label ?? "")))));
        using var stream = new MemoryStream();
        using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
            new XDocument(new XDeclaration("1.0", "utf-8", null), model).Save(writer);
        return stream.ToArray();
    }
}

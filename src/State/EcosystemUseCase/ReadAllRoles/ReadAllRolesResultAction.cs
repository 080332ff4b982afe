/*
 * Carries the fetched roles together with the ecosystem Id they were requested for; the reducer
 * stores Roles on the current ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllRoles;

public class ReadAllRolesResultAction
{
    public string EcosystemId { get; }
    public List<Role> Roles { get; }

    public ReadAllRolesResultAction(string ecosystemId, List<Role> roles)
    {
        EcosystemId = ecosystemId;
        Roles = roles;
    }
}

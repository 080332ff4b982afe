/*
 * Carries a role that its effect posts to ecosystem/role before the reducer adds it.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateRole;

public class CreateRoleAction
{
    public Role Role { get; }

    public CreateRoleAction(Role role)
    {
        Role = role;
    }
}

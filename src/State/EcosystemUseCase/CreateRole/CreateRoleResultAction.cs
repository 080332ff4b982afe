/*
 * Carries the role returned by the server to the reducer that upserts it by Id.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateRole;

public class CreateRoleResultAction
{
    public Role Role { get; }

    public CreateRoleResultAction(Role role)
    {
        Role = role;
    }
}
